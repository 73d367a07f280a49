/*
 * Shows a level's outcome. It sets the localized Win or Lose text, shows Next on a win or Retry on
 * a loss, hides every special marker, adds one to the saved result count and calls
 * AdManager.ShowInter. Its buttons close the window and act through the game window cached in
 * Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Result : WindowBase
{
    public Text m_ResultText;
    public GameObject m_BtnNext;
    public GameObject m_BtnRetry;
    public GameObject[] m_Specials;
    Window_Game m_WindowGame;
    public override void Init()
    {
        base.Init();
        m_WindowGame = WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game);
    }
    public void ShowResult(bool win)
    {
        m_ResultText.text = LanguageManager.Instance.GetLanguage(win ? "Win" : "Lose");
        m_BtnNext.SetActive(win);
        m_BtnRetry.SetActive(!win);
        for (int i = 0; i < m_Specials.Length; i++)
            m_Specials[i].SetActive(false);
        var count = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyResultCount).ToInt() + 1;
        GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyResultCount, count.ToString());
        AdManager.Instance.ShowInter();
    }
    /// <summary>
    /// Call this after ShowResult, which hides every marker.
    /// </summary>
    public void ShowSpecial(int index)
    {
        m_Specials[index].SetActive(true);
    }
    public void Btn_Next()
    {
        OnClose();
        // At the last level (m_LevelIndex not below m_LevelMax), Next goes back to the main screen
        // instead.
        if (m_WindowGame.m_LevelIndex < m_WindowGame.m_LevelMax)
            m_WindowGame.OpenLevel(m_WindowGame.m_LevelIndex + 1);
        else
            m_WindowGame.BackMain();
    }
    public void Btn_Retry()
    {
        OnClose();
        m_WindowGame.OpenLevel(m_WindowGame.m_LevelIndex);
    }
    public void Btn_Home()
    {
        OnClose();
        m_WindowGame.BackMain();
    }
}
