/*
 * Puts the given sprite into the window's achievement image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Achievement : WindowBase
{
    public Image m_AchievementImage;
    public void ShowAchievement(Sprite sprite)
    {
        m_AchievementImage.sprite = sprite;
    }
}
