using UnityEngine;

public enum ItemType
{
    Normal,
    BagPop,
}

public class ItemInfo
{
    public string m_ItemName;
    public ItemType m_ItemType;
    public Sprite m_Sprite;
    /// <summary>
    /// Column 0 is the item name and also the sprite asset name. Column 1 is the ItemType as an
    /// integer.
    /// </summary>
    public ItemInfo(string[] row)
    {
        m_ItemName = row[0];
        m_ItemType = (ItemType)row[1].ToInt();
        m_Sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, m_ItemName);
    }
}
