/*
 * Plays music and sound effects through three AudioSources it adds to GameManager's object: a
 * looping music source, a source for one-shot effects and a looping effect source. Clips load
 * lazily from the sounds bundle by SoundName and stay cached. Music and effect volumes are saved
 * as settings and restored in Init, which must run before any play or volume call because it
 * creates the sources. Mute, used by AdManager while an ad pauses the game, silences all three.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SoundManager : MonoBehaviour
{
    private static SoundManager m_Instance;
    /// <summary>
    /// Loaded clips by name. No entry is removed, so each clip is loaded at most once.
    /// </summary>
    private Dictionary<SoundName, AudioClip> m_ACDic = new Dictionary<SoundName, AudioClip>();

    public static SoundManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<SoundManager>();
            }
            return m_Instance;
        }
    }

    public AudioListener m_AudioListener;

    public AudioSource m_ASBGM;
    public AudioSource m_ASEffect;
    public AudioSource m_ASEffectLoop;

    public void Init()
    {
        m_AudioListener = gameObject.AddComponent<AudioListener>();
        m_ASBGM = gameObject.AddComponent<AudioSource>();
        m_ASEffect = gameObject.AddComponent<AudioSource>();
        m_ASEffectLoop = gameObject.AddComponent<AudioSource>();

        m_ASBGM.loop = true;
        m_ASEffectLoop.loop = true;
        m_ASEffect.playOnAwake = false;
        m_ASBGM.playOnAwake = false;
        m_ASEffectLoop.playOnAwake = false;

        // A missing setting defaults to full volume, "1".
        m_ASBGM.volume = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeySoundBGM,"1").ToFloat();

        m_ASEffect.volume = 
        m_ASEffectLoop.volume = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeySoundEffect, "1").ToFloat();
    }

    public void SetVolumeBGM(float value)
    {
        m_ASBGM.volume = value;
        GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeySoundBGM, value.ToString());
    }

    public void SetVolumeEffect(float value)
    {
        // Both effect sources share one volume setting.
        m_ASEffect.volume = m_ASEffectLoop.volume = value;
        GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeySoundEffect, value.ToString());
    }

    public void PlayBGM(SoundName soundName)
    {
        AudioClip clip;
        if (!m_ACDic.TryGetValue(soundName, out clip))
        {
            clip = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, soundName.ToString());
            m_ACDic.Add(soundName, clip);
        }
        // Only the same clip already playing is left alone. Any other case sets the clip and
        // restarts it from the beginning.
        if (m_ASBGM.isPlaying)
        {
            if (m_ASBGM.clip==clip)
            {
                return;
            }
            m_ASBGM.clip = clip;
            m_ASBGM.Play();
        }
        else
        {
            m_ASBGM.clip = clip;
            m_ASBGM.Play();
        }
    }

    public void PlayEffect(SoundName soundName, float volumeScale = 1, bool interrupt = false)
    {
        AudioClip clip;
        if (!m_ACDic.TryGetValue(soundName, out clip))
        {
            clip = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, soundName.ToString());
            m_ACDic.Add(soundName, clip);
        }

        // With interrupt, the clip replaces whatever m_ASEffect was playing. Its volume becomes
        // the loop source's volume times volumeScale, e.g. 0.8 × 0.5 = 0.4, and stays so for later
        // one-shots until SetVolumeEffect. Without interrupt, PlayOneShot layers the clip over
        // anything playing, scaled by volumeScale.
        if (interrupt)
        {
            m_ASEffect.loop = false;
            m_ASEffect.clip = clip;
            m_ASEffect.volume = m_ASEffectLoop.volume * volumeScale;
            m_ASEffect.Play();
        }
        else
            m_ASEffect.PlayOneShot(clip, volumeScale);
    }


    public void PlayEffectDelay(SoundName soundName,float delay = 1 ,float volumeScale = 1)
    {
        AudioClip clip;
        if (!m_ACDic.TryGetValue(soundName, out clip))
        {
            clip = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, soundName.ToString());
            m_ACDic.Add(soundName, clip);
        }

        // DelayTime uses scaled time, so this delay stops while Time.timeScale is 0.
        CoroutineManager.Instance.DelayTime(delay,()=>m_ASEffect.PlayOneShot(clip, volumeScale));
    }


    public void PlayEffect(SoundName soundName,bool loop)
    {
        AudioClip clip;
        if (!m_ACDic.TryGetValue(soundName, out clip))
        {
            clip = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, soundName.ToString());
            m_ACDic.Add(soundName, clip);
        }

        // Replaces and restarts the looping effect, so only one looping effect plays at a time.
        m_ASEffectLoop.clip = clip;
        m_ASEffectLoop.Play();
    }

    public void StopEffectLoop()
    {
        m_ASEffectLoop.Stop();
    }

    public void StopEffect()
    {
        m_ASEffect.Stop();
    }
    public void StopBGM()
    {
        m_ASBGM.Stop();
    }

    public void Mute(bool IsMute)
    {
        // Muting keeps each source's volume and playback position.
        m_ASBGM.mute = m_ASEffect.mute = m_ASEffectLoop.mute = IsMute;
    }
}
