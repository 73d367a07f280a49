/*
 * Makes a scene object react to clicks and item drops. Depending on its fields, it needs an item
 * selected in the bag, consumes that item unless m_KeepItem is set, hands out m_GetItem and hides
 * itself, and runs the level method named by m_Method through reflection. Several of these
 * components can sit on one object.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class LevelClick : MonoBehaviour, IPointerClickHandler, IDropHandler
{
    public string m_Method;
    public string m_GetItem;
    public string m_NeedItem;
    public bool m_KeepItem;
    public void OnPointerClick(PointerEventData eventData)
    {
        var clicks = gameObject.GetComponents<LevelClick>();
        var bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Unity delivers the click to every LevelClick on the object, so only the first one acts.
        // It picks the first component whose needed item is selected, else the first with no need,
        // else none.
        if (clicks[0] == this)
            (Array.Find(clicks, c => !string.IsNullOrEmpty(c.m_NeedItem) && bag.IsSelect(c.m_NeedItem)) ?? Array.Find(clicks, c => string.IsNullOrEmpty(c.m_NeedItem)))?.Use(false);
    }
    public void OnDrop(PointerEventData eventData) { Use(true); }
    void Use(bool drop)
    {
        var level = WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game).m_LevelNow;
        // A component without a need item reacts only to clicks, never to drops. One with a need
        // item reacts to either, but only while that item is selected.
        if (string.IsNullOrEmpty(m_NeedItem) ? drop : !level.m_WindowBag.IsSelect(m_NeedItem))
            return;
        if (!string.IsNullOrEmpty(m_Method))
            level.m_OperationDic[m_Method] = true;
        if (!string.IsNullOrEmpty(m_NeedItem) && !m_KeepItem)
            level.m_WindowBag.DeleteItem(m_NeedItem);
        if (!string.IsNullOrEmpty(m_GetItem))
        {
            level.m_WindowBag.GetItem(m_GetItem, true, transform.position);
            gameObject.SetActive(false);
        }
        if (!string.IsNullOrEmpty(m_Method))
            level.GetType().GetMethod(m_Method).Invoke(level, null);
    }
}
