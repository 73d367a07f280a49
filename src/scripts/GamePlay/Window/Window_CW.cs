/*
 * Shows a confirm dialog that stops game time while it is open and restores time scale 1 when it
 * closes. Each Show method picks the one-button or two-button layout, which also clears any
 * earlier callbacks, and then sets the message and callbacks. The buttons close the dialog before
 * running their callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class Window_CW:WindowBase
{
    public Text m_CWContent;
    public GameObject m_BtnNoGo;
    private Action m_YesCallback;
    internal Action m_NoCallback;

    public override void OnOpen()
    {
        base.OnOpen();
        Time.timeScale = 0;

    }
    public override void OnClose()
    {
        Time.timeScale = 1;
        base.OnClose();
    }

    public void Btn_CWYes()
    {
        // Because the dialog closes first, the callback runs with time scale back at 1.
        OnClose();
        if (m_YesCallback != null)
        {
            m_YesCallback.Invoke();
        }
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
    }
    public void Btn_CWNo()
    {
        OnClose();
        if (null != m_NoCallback)
        {
            m_NoCallback.Invoke();
        }
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
    }

    private void OpenCWOk()
    {
        m_BtnNoGo.SetActive(false);
        m_YesCallback = m_NoCallback = null;
    }
    private void OpenCWYesNo()
    {
        m_BtnNoGo.SetActive(true);
        m_YesCallback = m_NoCallback = null;
    }
    /// <summary>
    /// 网络连接暂未成功
    /// </summary>
    public void ShowLackNet(Action callback)
    {
        OpenCWOk();
        m_CWContent.text = LanguageManager.Instance.GetLanguage(LanguageID.TxtLackNet);
        // Both buttons run the same callback.
        m_YesCallback = m_NoCallback = callback;
    }
    /// <summary>
    /// 广告暂未加载成功
    /// </summary>
    public void ShowLackAD()
    {
        OpenCWOk();
        m_CWContent.text = LanguageManager.Instance.GetLanguage(LanguageID.TxtLackAD);
    }
    public void ShowWatchAD(string keyName, Action yesCallback)
    {
        OpenCWYesNo();
        m_CWContent.text = LanguageManager.Instance.GetLanguage(LanguageID.TxtWatchAD);
        m_YesCallback = () =>
        {
            // The ad tip flag is saved before the reward ad is shown.
            GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyTipAD, true.ToString());
            AdManager.Instance.ShowRewardAd(yesCallback);
        };
    }
    public void ShowAppraise(string keyName, Action yesCallback)
    {
        OpenCWYesNo();
        m_CWContent.text = LanguageManager.Instance.GetLanguage(LanguageID.TxtAppraise);
        // The flag is saved as soon as the prompt is shown, and again on confirm.
        GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyAppraise, true.ToString());
        m_YesCallback = () =>
        {
            // Time is paused again, so the callback is delayed by one second of real time rather
            // than game time.
            Time.timeScale = 0f;
           GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyAppraise, true.ToString());
            AdManager.Instance.DelayPause(10);
            Application.OpenURL(AppConst.LikeUrl);
            CoroutineManager.Instance.DelayRealTime(1, yesCallback, null);
        };
    }
}
