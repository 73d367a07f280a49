/*
 * Runs an inventory panel whose item slots are pooled from a prefab, with selection, dragging and
 * item combination. GetItem takes a slot from AddBagItem and fills it from item data. It then
 * either flies a floating copy of the icon into the slot or shows the icon at once, and in both
 * cases ends in Combination. Dragging hides the slot and moves a pooled floating image with the
 * cursor in Update until the mouse is released. Selecting an item of type BagPop opens a popup
 * keyed by the item's name on the game window.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_Bag:WindowBase
{
    public Text m_BagText;

    public RectTransform m_ContentTrans;
    public GameObject m_BagItemPrefab;
    public BagItem m_SelectedItem { get; private set; }
    /// <summary>
    /// Slots in use; HasItem and DeleteItem search it by item name and ClearBag drains it.
    /// </summary>
    internal List<BagItem> m_BusyItems = new List<BagItem>();
    /// <summary>
    /// Spare slots that AddBagItem reuses before it instantiates the prefab.
    /// </summary>
    internal Stack<BagItem> m_FreeItems = new Stack<BagItem>();
    /// <summary>
    /// Spare floating images; DragEnd and the fly tween's kill callback push them back disabled.
    /// </summary>
    private Stack<Image> m_Floating = new Stack<Image>();

    private Image m_DragFloating;
	/// <summary>
	/// Set true by DragStart and cleared by any left mouse release, even when no item is being
	/// dragged.
	/// </summary>
	public bool m_IsDraged { get; private set; }
	public bool m_IsDragItemNow { get; private set; }
    private Tweener m_OpenTweener;
    private Window_Game m_WidnowGame;
    public override void Init()
    {
        base.Init();
        // The first full-screen rect is shifted by UIRoot's offset before the tween is built, so
        // the shifted spot is where the tween ends.
        m_FullScreenSizeTrans[0].anchoredPosition = new Vector2(0, m_FullScreenSizeTrans[0].anchoredPosition.y + UIRoot.Instance.m_UpPos);
        // From() makes the panel start at anchored y -1000 and ease to its current place with an
        // OutBack overshoot; it is paused and not auto-killed so OnOpen can restart it on every
        // open.
        m_OpenTweener = m_FullScreenSizeTrans[0].DOAnchorPosY(-1000, 0.5f).From().SetEase(Ease.OutBack).SetAutoKill(false).Pause();
        m_WidnowGame = WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game);
    }
    public override void OnOpen()
    {
        base.OnOpen();
        // Every open starts with an empty bag.
        ClearBag();
        m_OpenTweener.Restart();
    }

	private void Update()
	{
        // A release anywhere on screen ends an active drag.
        if (Input.GetMouseButtonUp(0))
        {
	        m_IsDraged = false;
	        if (m_IsDragItemNow)
            {
                DragEnd();
            }
        }
        if (m_IsDragItemNow == false)
        {
            return;
        }
        // The image follows the cursor's world point through the main camera and is then nudged 30
        // units left and 30 up.
        m_DragFloating.rectTransform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        m_DragFloating.rectTransform.anchoredPosition += new Vector2(-30, 30);
	}

	public void DragStart(BagItem item)
    {
	    m_IsDraged = true;
	    // A second drag first ends the previous one, which re-shows its slot and returns its
	    // floating image to the pool.
	    if (m_IsDragItemNow)
        {
            DragEnd();
        }
        if (m_SelectedItem != null) {
            m_SelectedItem.UnSelect();
        }
        m_SelectedItem = item;
        // The slot stays hidden until DragEnd shows it again.
        item.gameObject.SetActive(false);
        m_DragFloating = AddFloating(item.m_Info);
        m_IsDragItemNow = true;
        m_BagText.text = LanguageManager.Instance.GetLanguage(item.m_Info.m_ItemName);
    }
    public void DragEnd()
    {
        if (null == m_SelectedItem || m_IsDragItemNow == false)
        {
            return;
        }
        UIRoot.Instance.ShowClickEffect();
        m_SelectedItem.gameObject.SetActive(true);
        // A drop leaves the dragged item selected and keeps its name in the text.
        m_SelectedItem.Select();
        m_DragFloating.enabled = false;
        m_Floating.Push(m_DragFloating);
        m_DragFloating = null;
        m_IsDragItemNow = false;
    }

    /// <summary>
    /// Handles three cases. With nothing selected, the item is selected. With another item
    /// selected, the old one is unselected first. In both cases a BagPop item opens its popup.
    /// Clicking the selected item again deselects it, closes its popup and clears the text.
    /// Example: clicking A, then A again, leaves no selection.
    /// </summary>
    public void SelectItem(BagItem Item)
    {
        ItemInfo info = Item.m_Info;
        //没有选择背包中的任何一项
        if (null == m_SelectedItem)
        {
            if (info.m_ItemType == ItemType.BagPop)
            {
                OpenBagPop(Item.m_Info);
            }
        }
        else
        {
            m_SelectedItem.UnSelect();
            if (m_SelectedItem != Item)
            {
                if (info.m_ItemType == ItemType.BagPop)
                {
                    OpenBagPop(info);
                }
            }
            else
            {
                if (m_SelectedItem.m_Info.m_ItemType == ItemType.BagPop)
                {
                    m_WidnowGame.ClosePop(m_SelectedItem.m_Info.m_ItemName);
                }
                if (m_WidnowGame.m_PopCloseTrigger.enabled)
                {
                    m_WidnowGame.m_PopCloseTrigger.enabled = false;
                }
                m_SelectedItem = null;
                m_BagText.text = string.Empty;
                return;
            }
        }
        m_SelectedItem = Item;
        m_SelectedItem.Select();
        m_BagText.text = LanguageManager.Instance.GetLanguage(Item.m_Info.m_ItemName);
    }
    public void UnSelectItem()
    {
        // Throws if nothing is selected, so callers must check first.
        m_SelectedItem.UnSelect();
        m_SelectedItem = null;
        m_BagText.text = string.Empty;
    }
    public void GetItem(string itemName, bool isFloat = true, Vector3 itemPos = default)
    {
        BagItem item = AddBagItem();
        // Item data is looked up by name in the Items data file.
        item.Refresh(new ItemInfo(GameDataManager.GetData(DataFile.Items, itemName)));
        if (isFloat)
        {
            // With isFloat, itemPos defaults to Vector3.zero, which Floating reads as "start from
            // the cursor".
            Floating(item, itemPos);
        }
        else
        {
            item.m_Icon.enabled = true;
            Combination(item.m_Info.m_ItemName);
        }
    }
    public void DeleteItem(string ItemName)
    {
        // Only the first slot with a matching name is removed; a name that is not found does
        // nothing.
        BagItem item = m_BusyItems.Find(bagItem => bagItem.m_Info.m_ItemName.Equals(ItemName));
        if (item != null)
        {
            if (item.m_Info.m_ItemType == ItemType.BagPop)
            {
                m_WidnowGame.ClosePop(ItemName);
            }
            // A selected or dragged item is released before its slot is cleared.
            if (m_SelectedItem == item)
            {
                if (m_IsDragItemNow)
                {
                    DragEnd();
                }
                item.UnSelect();
                m_SelectedItem = null;
                m_BagText.text = string.Empty;
            }
            item.Clear();
        }
    }
    public bool HasItem(string itemName)
    {
        BagItem item = m_BusyItems.Find(bagItem => bagItem.m_Info.m_ItemName.Equals(itemName));
        if (null == item)
        {
            return false;
        }
        return true;
    }
    public bool IsSelect(string ItemName)
    {
        if (m_SelectedItem != null && m_SelectedItem.m_Info.m_ItemName.Equals(ItemName))
            return true;
        return false;
    }
    /// <summary>
    /// 背包组合
    /// </summary>
    public void Combination(string itemName)
    {
        // Each recipe lists ingredient names and a parallel m_Destroy array with the same indices.
        if (null == m_WidnowGame.m_LevelNow)
        {
            return;
        }
        for (int i = 0; i < m_WidnowGame.m_LevelNow.m_Combinations.Length; i++)
        {
            for (int j = 0; j < m_WidnowGame.m_LevelNow.m_Combinations[i].m_ItemName.Length; j++)
            {
                if (m_WidnowGame.m_LevelNow.m_Combinations[i].m_ItemName[j].Equals(itemName))
                {
                    bool flag = true;
                    for (int k = 0; k < m_WidnowGame.m_LevelNow.m_Combinations[i].m_ItemName.Length; k++)
                    {
                        flag &= HasItem(m_WidnowGame.m_LevelNow.m_Combinations[i].m_ItemName[k]);
                    }
                    // If an ingredient is missing, the break leaves this recipe and moves on to
                    // the next.
                    if (flag == false)
                    {
                        break;
                    }
                    // Example: with recipe {A,B}, destroy {true,false} and result C, getting B
                    // while A is held deletes A, keeps B and adds C. Adding C runs Combination
                    // again for C.
                    for (int k = 0; k < m_WidnowGame.m_LevelNow.m_Combinations[i].m_ItemName.Length; k++)
                    {
                        if (m_WidnowGame.m_LevelNow.m_Combinations[i].m_Destroy[k])
                        {
                            DeleteItem(m_WidnowGame.m_LevelNow.m_Combinations[i].m_ItemName[k]);
                        }
                    }
                    GetItem(m_WidnowGame.m_LevelNow.m_Combinations[i].m_CombinationItemName, false);
                    SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
                }
            }
        }
    }
    public void ClearBag()
    {
        // The loop ends only if Clear takes the slot out of m_BusyItems.
        while (m_BusyItems.Count > 0)
        {
            m_BusyItems[0].Clear();
        }
        // An active drag is ended first so its floating image returns to the pool.
        if (m_DragFloating)
        {
            DragEnd();
        }
        else if(m_SelectedItem != null)
        {
            m_SelectedItem.UnSelect();
        }
        m_SelectedItem = null;
        m_BagText.text = string.Empty;
    }

    /// <summary>
    /// 播放获得物品浮动
    /// </summary>
    private void Floating(BagItem bagItem, Vector3 itemPos = default)
    {
        // The slot's icon stays hidden until the flying copy arrives.
        bagItem.m_Icon.enabled = false;
        Image floating = AddFloating(bagItem.m_Info);
        RectTransform rectTarget = floating.rectTransform;
        if (itemPos != Vector3.zero)
        {
            floating.rectTransform.position = itemPos;
        }
        else
        {
            floating.rectTransform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        // The layout is rebuilt so that a newly added slot already has its final position when it
        // is read as the tween target.
        LayoutRebuilder.ForceRebuildLayoutImmediate(m_ContentTrans);
        rectTarget.DOMove(bagItem.transform.position, 0.5f).OnComplete(() =>
        {
            Combination(bagItem.m_Info.m_ItemName);
            bagItem.m_Icon.enabled = true;
        }).OnKill(() =>
        {
            floating.enabled = false;
            m_Floating.Push(floating);
        });
    }
    private BagItem AddBagItem()
    {
        BagItem bagItem;
        if (m_FreeItems.Count > 0)
        {
            bagItem = m_FreeItems.Pop();
            // A reused slot is moved to the end of the layout, where a new slot would also go.
            bagItem.GetComponent<RectTransform>().SetAsLastSibling();
        }
        else
        {
            bagItem = Instantiate(m_BagItemPrefab).GetComponent<BagItem>();
            bagItem.Init(this);
            // Passing false keeps the prefab's local layout values under the content.
            bagItem.GetComponent<RectTransform>().SetParent(m_ContentTrans, false);
        }
        return bagItem;
    }
    private Image AddFloating(ItemInfo info)
    {
        Image image;
        if (m_Floating.Count > 0)
        {
            image = m_Floating.Pop();
        }
        else
        {
            image = new GameObject("Floating", typeof(Image)).GetComponent<Image>();
            image.preserveAspect = true;
            // The image does not take pointer raycasts, so clicks and drops reach the UI under the
            // cursor.
            image.raycastTarget = false;
            image.rectTransform.sizeDelta = new Vector2(100, 100);
            image.transform.SetParent(transform, false);
        }
        image.sprite = info.m_Sprite;
        image.enabled = true;
        return image;
    }

    private void OpenBagPop(ItemInfo info)
    {
        m_WidnowGame.OpenPop<PopBase>(info.m_ItemName);
    }
}
