/*
 * Runs callbacks after one frame, after scaled or real seconds, or a set number of times at an
 * interval, all as coroutines on one component added to GameManager's object. A caller may name a
 * run with a key. Starting another run with the same key stops the older one, and Remove cancels
 * by key. Each coroutine drops its own key when it ends, so the dictionary only tracks runs still
 * pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoroutineManager : MonoBehaviour
{
    private static CoroutineManager m_Instance;
    public static CoroutineManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<CoroutineManager>();
            }
            return m_Instance;
        }
    }
    /// <summary>
    /// Maps caller keys to running coroutines. Runs started without a key are not tracked and can
    /// only be stopped by RemoveAll.
    /// </summary>
    private Dictionary<string, Coroutine> m_CoroutineDic = new Dictionary<string, Coroutine>();

    public void Remove(string key)
    {
        Coroutine routine;

        if (m_CoroutineDic.TryGetValue(key, out routine))
        {
            StopCoroutine(routine);
            m_CoroutineDic.Remove(key);
        }
    }

    public void RemoveAll()
    {
        // Stops every coroutine on this component, keyed or not.
        StopAllCoroutines();
        m_CoroutineDic.Clear();
    }

    public void Repeat(float interval, int times, Action callBack, Action finishCallBack, string key = null)
    {
        Coroutine routine = StartCoroutine(RepeatCoroutine(interval, times, callBack, finishCallBack, key));
        if (!string.IsNullOrEmpty(key))
        {
            // Remove stops the older run under this key, since the new one is not in the
            // dictionary yet.
            Remove(key);
            m_CoroutineDic.Add(key, routine);

        }
    }
    public void DelayFrame(Action callBack, string key = null)
    {
        Coroutine routine = StartCoroutine(DelayFrameCoroutine(callBack, key));

        if (!string.IsNullOrEmpty(key))
        {
            Remove(key);
            m_CoroutineDic.Add(key, routine);

        }
    }

    /// <summary>
    /// WaitForSeconds follows Time.timeScale, so this delay stalls while AdManager has the game
    /// paused; DelayRealTime does not.
    /// </summary>
    public void DelayTime(float delayTime, Action callBack, string key = null)
    {
        Coroutine routine = StartCoroutine(DelayTimeCoroutine(delayTime, callBack, key));


        if (!string.IsNullOrEmpty(key))
        {
            Remove(key);
            m_CoroutineDic.Add(key, routine);

        }
    }

    public void DelayRealTime(float delayRealTime, Action callBack, string key = null)
    {
        Coroutine routine = StartCoroutine(DelayRealTimeCoroutine(delayRealTime, callBack, key));


        if (!string.IsNullOrEmpty(key))
        {
            Remove(key);
            m_CoroutineDic.Add(key, routine);

        }
    }

    private IEnumerator DelayFrameCoroutine(Action callBack, string key)
    {
        yield return null;
        callBack();
        if (!string.IsNullOrEmpty(key))
        {
            m_CoroutineDic.Remove(key);
        }
    }

    private IEnumerator DelayTimeCoroutine(float delayTime, Action callBack, string key)
    {
        yield return new WaitForSeconds(delayTime);
        callBack();
        if (!string.IsNullOrEmpty(key))
        {
            m_CoroutineDic.Remove(key);
        }
    }

    private IEnumerator DelayRealTimeCoroutine(float delayTime, Action callBack, string key)
    {
        yield return new WaitForSecondsRealtime(delayTime);
        callBack();
        if (!string.IsNullOrEmpty(key))
        {
            m_CoroutineDic.Remove(key);
        }
    }

    /// <summary>
    /// The first callback runs at once, inside StartCoroutine, then one per interval. With interval
    /// 1 and times 3, callBack runs at 0, 1 and 2 seconds and finishCallBack at 3.
    /// </summary>
    private IEnumerator RepeatCoroutine(float interval, int times, Action callBack, Action finishCallBack, string key)
    {
        // One WaitForSeconds is reused for every step.
        WaitForSeconds wait = new WaitForSeconds(interval);
        for (int i = 0; i < times; i++)
        {
            callBack();
            yield return wait;
        }
        if (!string.IsNullOrEmpty(key))
        {
            m_CoroutineDic.Remove(key);
        }
        if (finishCallBack != null)
        {
            finishCallBack();
        }
    }
}
