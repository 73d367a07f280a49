/*
 * Toggles music and effect volume between 0 and 1 and keeps two mute markers in step: index 0
 * shows while the BGM source is silent, index 1 while the effect source is. The markers refresh on
 * open and after each toggle. The language button switches language and refreshes the game
 * window's level.
 */
using UnityEngine;

public class Window_Setting : WindowBase
{
    public GameObject[] m_MuteSigns;
    public override void OnOpen()
    {
        base.OnOpen();
        RefreshSound();
    }
    void RefreshSound()
    {
        m_MuteSigns[0].SetActive(SoundManager.Instance.m_ASBGM.volume <= 0);
        m_MuteSigns[1].SetActive(SoundManager.Instance.m_ASEffect.volume <= 0);
    }
    public void Btn_BGM()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        SoundManager.Instance.SetVolumeBGM(SoundManager.Instance.m_ASBGM.volume > 0 ? 0 : 1);
        RefreshSound();
    }
    public void Btn_Effect()
    {
        SoundManager.Instance.SetVolumeEffect(SoundManager.Instance.m_ASEffect.volume > 0 ? 0 : 1);
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        RefreshSound();
    }
    public void Btn_Language()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        LanguageManager.Instance.ChangeLanguage();
        WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game).RefreshLevel();
    }
}
