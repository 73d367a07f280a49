/*
 * Shows one hint per level step, a picture plus localized text, and lets the player page through
 * them. On open it takes the running level from the game window and starts at its current step;
 * with no running level it loads the level prefab and starts at hint zero. A hint displays only if
 * its own saved flag or the global KeyGetHint flag is true. Otherwise the window closes and a
 * reward ad or prompt runs, whose callback saves the unlock and refreshes. Game time is paused
 * while a hint shows and resumed on close.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_Hint : WindowBase
{
    public Image m_HintPic;
    public Image[] m_NextPrevs;
    public Image m_WatchADSign;
    public Text m_HintText;
    Window_Game m_WindowGame;
    /// <summary>
    /// Zero-based step whose hint is shown; keys are level name + "H" + index, so name "Lv1" and
    /// index 2 give "Lv1H2".
    /// </summary>
    int m_HintIndex;
    LevelBase m_Level;
    public override void Init()
    {
        base.Init();
        m_WindowGame = WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game);
    }
    public override void OnOpen()
    {
        m_Level = m_WindowGame.m_LevelNow;
        if (m_Level == null)
        {
            var levelPrefab = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "L" + m_WindowGame.m_LevelIndex);
            if (levelPrefab == null)
            {
                // With no prefab, m_Level stays null and RefreshHint is skipped, so the window
                // never runs base.OnOpen.
                return;
            }
            m_Level = levelPrefab.GetComponent<LevelBase>();
            m_HintIndex = 0;
        }
        else
        {
            m_HintIndex = m_Level.m_StepNow;
        }
        RefreshHint();
    }
    public override void OnClose()
    {
        base.OnClose();
        Time.timeScale = 1;
        GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyGuide, true.ToString());
    }
    public void GetHintCallback(string keyName)
    {
        // The first two calls store the count and unlock only the requested hint. The third
        // reaches 3 and unlocks every hint from the current index to the last step. It leaves the
        // stored count at 2, so any later call takes that branch again.
        var adCount = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, m_Level.m_LevelName + "AdCount").ToInt() + 1;
        var save = true.ToString();
        if (adCount < 3)
        {
            GameDataManager.SetSerializeData(AppConst.GameGlobalFile, m_Level.m_LevelName + "AdCount", adCount.ToString());
            GameDataManager.SetSerializeData(AppConst.GameGlobalFile, keyName, save);
        }
        else
        {
            UIRoot.Instance.ShowFloat(LanguageID.GameGetAllHints);
            for (int i = m_HintIndex; i < m_Level.m_StepMax; i++)
            {
                GameDataManager.SetSerializeData(AppConst.GameGlobalFile, string.Format("{0}H{1}", m_Level.m_LevelName, i), save);
            }
        }
        RefreshHint();
    }
    public void RefreshHint()
    {
        var keyName = $"{m_Level.m_LevelName}H{m_HintIndex}";
        var data = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, keyName);
        if (!GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyGetHint).ToBool() && !data.ToBool())
        {
            // OnClose resets time scale before the ad or prompt; their callbacks call RefreshHint
            // again.
            OnClose();
            if (GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyTipAD).ToBool())
            {
                if (AppConst.HideAppraise || GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyAppraise).ToBool())
                {
                    AdManager.Instance.ShowRewardAd(() =>
                    {
                        GetHintCallback(keyName);
                    });
                }
                else
                {
                    WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowAppraise(keyName, () =>
                    {
                        GetHintCallback(keyName);
                    });
                }
            }
            else
            {
                WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowWatchAD(keyName, () =>
                {
                    GetHintCallback(keyName);
                });
            }
            // Returning here skips base.OnOpen, so a locked hint is never displayed.
            return;
        }
        m_HintPic.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, keyName);
        m_HintText.text = LanguageManager.Instance.GetLanguage(keyName);
        // Entry 1 is hidden on the first hint and entry 0 on the last, bounding paging to 0
        // through m_StepMax - 1.
        if (m_HintIndex <= 0)
            m_NextPrevs[1].enabled = false;
        else
            m_NextPrevs[1].enabled = true;
        if (m_HintIndex >= m_Level.m_StepMax - 1)
        {
            m_NextPrevs[0].enabled = m_WatchADSign.enabled = false;
        }
        else
        {
            m_NextPrevs[0].enabled = true;
            if (GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyGetHint).ToBool())
            {
                m_WatchADSign.enabled = false;
            }
            else
            {
                var nextName = $"{m_Level.m_LevelName}H{m_HintIndex + 1}";
                // The ad sign shows only when the following hint is still locked.
                if (GameDataManager.GetSerializeData(AppConst.GameGlobalFile, nextName).ToBool())
                    m_WatchADSign.enabled = false;
                else
                    m_WatchADSign.enabled = true;
            }
        }
        Time.timeScale = 0;
        base.OnOpen();
    }
    public void Btn_NextPrev(int index)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        // Index stays in range only when steps of one are passed, since the end buttons are
        // hidden.
        m_HintIndex += index;
        RefreshHint();
    }
}
