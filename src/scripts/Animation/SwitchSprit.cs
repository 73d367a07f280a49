/*
 * Steps through swicthGos on a timer, in one of two modes. switchSprit loops, showing one object
 * at a time, and addSprit switches objects on one by one. Each mode runs its step method through
 * InvokeRepeating, after startTime and then every intervalTime. index and count carry progress
 * between calls. The looping mode ends itself through Stop after repeatCount full passes. Stop
 * hides everything and, if isDisappear is set, shows the indexSave element again.
 */
using UnityEngine;

public class SwitchSprit : MonoBehaviour {
    public int repeatCount;
    public GameObject[] swicthGos;
    public float startTime;
    public float intervalTime;
    private int index = 0;
    private int count = 0;
    public float swicthTime;
    public bool isDisappear = false;
    public int indexSave = 0;
    private void Start()
    {
        // This is when looping ends. For example, 3 objects, startTime 1, intervalTime 0.5 and
        // repeatCount 2 give 1 + 3*0.5*2 = 4 seconds, which is when the seventh call wraps and
        // stops.
        swicthTime = startTime + swicthGos.Length * intervalTime * repeatCount;
    }

    /// <summary>
    /// 打开一个去掉另一个，循环
    /// </summary>
    void swicthMethod()
    {
        if (index > swicthGos.Length-1)
        {
            index = 0;
            count++;
        }
        // On the first call this also hides the last element. After a wrap, it hides the one left
        // showing by the previous pass.
        if (index==0)
        {
            swicthGos[swicthGos.Length-1].SetActive(false);
            swicthGos[index].SetActive(true);
            index++;
        }
        else
        {
            swicthGos[index-1].SetActive(false);
            swicthGos[index].SetActive(true);
            index++;
        }

        // count only rises on a wrap, so Stop runs on call repeatCount*Length+1, right after the
        // first element is shown again.
        if (count == repeatCount)
        {
            count = 0;
            Stop();
        }
    }

    public void allFalse()
    {
        foreach(GameObject go in swicthGos)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// 一边重叠另一边
    /// </summary>
    void addMethod()
    {
        swicthGos[index].SetActive(true);
        index++;

        // The invoke is cancelled once the last element has been switched on, so index never runs
        // past the array.
        if (index > swicthGos.Length-1)
        {
            CancelInvoke("addMethod");
        }
    }

    public void switchSprit()
    {
        InvokeRepeating("swicthMethod", startTime, intervalTime);
    }

    public void addSprit()
    {
        InvokeRepeating("addMethod", startTime, intervalTime);
    }

    public void Stop()
    {
        allFalse();
        if (isDisappear)
        {
            swicthGos[indexSave].SetActive(true);
        }
        CancelInvoke("swicthMethod");
    }
}
