/*
 * Opening activates the window and moves it last among its siblings, so the UI draws it on top.
 * Closing deactivates it, and Btn_Close plays a click first.
 */
using UnityEngine;

public class WindowBase : MonoBehaviour
{
    public RectTransform[] m_FullScreenSizeTrans;
    public virtual void Init()
    {
    }
    public virtual void OnOpen()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }
    public virtual void OnClose()
    {
        gameObject.SetActive(false);
    }
    public void Btn_Close()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        OnClose();
    }
}
