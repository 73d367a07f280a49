using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class UIRoot : MonoBehaviour
{
    public static UIRoot Instance { get; private set; }
    public Image m_LoadingBG;
    public RectTransform m_WindowRoot;
    public Text m_FloatText;
    public GameObject m_ClickEffect;
    public float m_UpPos;

    public void Init()
    {
        Instance = this;
    }

    public void ShowFloat(LanguageID languageID)
    {
        m_FloatText.text = LanguageManager.Instance.GetLanguage(languageID);
        m_FloatText.gameObject.SetActive(true);
        CoroutineManager.Instance.DelayRealTime(1.5f, () => m_FloatText.gameObject.SetActive(false), "ShowFloat");
    }

    public void ShowClickEffect()
    {
        m_ClickEffect.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        m_ClickEffect.SetActive(true);
        CoroutineManager.Instance.DelayRealTime(0.5f, () => m_ClickEffect.SetActive(false), "ShowClickEffect");
    }

    public void CaptureShare(Action callback)
    {
        File.WriteAllBytes(MyUtility.SharePath, new byte[0]);
        callback();
    }
}
