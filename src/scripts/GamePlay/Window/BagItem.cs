using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BagItem : MonoBehaviour, IPointerClickHandler, IBeginDragHandler
{
    public Image m_Icon;
    public ItemInfo m_Info { get; private set; }
    Window_Bag m_Bag;
    public void Init(Window_Bag bag)
    {
        m_Bag = bag;
    }
    /// <summary>
    /// Naming the object after the item lets lookups by name find it. Each Refresh registers the
    /// slot as busy; Clear must follow to return it to the free stack.
    /// </summary>
    public void Refresh(ItemInfo info)
    {
        m_Info = info;
        name = info.m_ItemName;
        m_Icon.sprite = info.m_Sprite;
        gameObject.SetActive(true);
        m_Bag.m_BusyItems.Add(this);
    }
    public void Select()
    {
        // A selected item is drawn at 1.2 times its size until UnSelect.
        transform.localScale = Vector3.one * 1.2f;
    }
    public void UnSelect()
    {
        transform.localScale = Vector3.one;
    }
    public void Clear()
    {
        m_Bag.m_BusyItems.Remove(this);
        m_Bag.m_FreeItems.Push(this);
        gameObject.SetActive(false);
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        m_Bag.SelectItem(this);
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        m_Bag.DragStart(this);
    }
}
