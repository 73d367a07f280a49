/*
 * Runs a level's shared ending and its achievements. Init caches the game window and opens the bag
 * window. Any Success or Failed overload ends the level at most once: it turns on the loading
 * background's raycasts, raises saved progress on a win, then waits the delay, opens the result
 * window and runs the callback. GetAchieve saves a flag per level name and index and tells the
 * game window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelBase : MonoBehaviour
{
    public string m_LevelName;
    public int m_StepMax;
    public int m_StepNow;
    public RectTransform m_Trans;
    public CombinationInfo[] m_Combinations;
    /// <summary>
    /// LevelClick sets an entry true here, keyed by the name of the method it is about to run.
    /// </summary>
    public Dictionary<string, bool> m_OperationDic = new Dictionary<string, bool>();
    public Window_Game m_WindowGame;
    public Window_Bag m_WindowBag;
    /// <summary>
    /// Never reset, so after the first Success or Failed every later call on this level returns at
    /// once.
    /// </summary>
    bool m_IsOver;
    public void Init()
    {
        m_WindowGame = WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game);
        m_WindowBag = WindowManager.Instance.OpenWindow<Window_Bag>(WindowName.Window_Bag);
    }
    public void OnOpen()
    {
    }
    public void OnClose()
    {
        SoundManager.Instance.StopEffectLoop();
    }
    public void Success(int a, int b, float delay, Action callback = null) { Over(true, delay, callback); }
    public void Failed(int a, int b, float delay, Action callback = null) { Over(false, delay, callback); }
    public void Success(bool a, int b, float delay, Action callback = null) { Over(true, delay, callback); }
    public void Failed(bool a, int b, float delay, Action callback = null) { Over(false, delay, callback); }
    void Over(bool win, float delay, Action callback)
    {
        // !this is true once the Unity object is destroyed, so a late call on a torn-down level
        // stops here.
        if (m_IsOver || !this)
            return;
        m_IsOver = true;
        // During the delay the loading background catches pointer raycasts; ShowResult turns this
        // off again.
        UIRoot.Instance.m_LoadingBG.raycastTarget = true;
        if (win)
        {
            var levelNow = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLevelNow).ToInt();
            // Saved progress only grows. With KeyLevelNow 5 and m_LevelIndex 2 it stays 5; with
            // m_LevelIndex 7 it becomes 8.
            GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLevelNow, Mathf.Max(levelNow, m_WindowGame.m_LevelIndex + 1).ToString());
        }
        StartCoroutine(ShowResult(win, delay, callback));
    }
    IEnumerator ShowResult(bool win, float delay, Action callback)
    {
        yield return new WaitForSeconds(delay);
        UIRoot.Instance.m_LoadingBG.raycastTarget = false;
        WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).ShowResult(win);
        callback?.Invoke();
    }
    public void GetAchieve(int index)
    {
        // For example, level name L1 and index 2 give the key L1A2.
        var key = $"{m_LevelName}A{index}";
        GameDataManager.SetSerializeData(AppConst.GameGlobalFile, key, true.ToString());
        // The flag is saved even for a destroyed level; only the window notice needs a live
        // object.
        if (this)
            m_WindowGame.GetAchievement(index, key);
    }
}

[Serializable]
public class CombinationInfo
{
    public string[] m_ItemName;
    public bool[] m_Destroy;
    public string m_CombinationItemName;
}
