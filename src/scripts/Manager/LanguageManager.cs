/*
 * Serves localized text from the GameData_Language table, where column 0 of each row is the text
 * ID and each later column is one language. The chosen column number is saved in the settings
 * file, and when none is saved it comes from the system language. InitLanguage rebuilds the
 * ID-to-text map for one column, and GetLanguage looks IDs up in that map.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager
{
    private static LanguageManager m_Instance;

    private Dictionary<string, string> m_LanguageDic = new Dictionary<string, string>();

    public static LanguageManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // Plain object, not a component, so it needs no GameObject.
                m_Instance = new LanguageManager();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Column index of the language in use.
    /// </summary>
    public int m_LanguageNow { get; private set; } = 0;

    public void Init()
    {
        // The system language only supplies the default, and a saved choice wins.
        int Language = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLanguage,GetNowLanguage().ToString()).ToInt();
        InitLanguage(Language);
    }

    public void ChangeLanguage()
    {
        // Cycles through columns 1 to 7 and never picks 0, which holds the IDs. For example, 2
        // goes to 3 and 7 wraps to 1.
        if (++m_LanguageNow > 7)
            m_LanguageNow = 1;

        GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLanguage, m_LanguageNow.ToString());
        InitLanguage(m_LanguageNow);
    }

    private void InitLanguage(int language)
    {
        m_LanguageDic.Clear();

        GameDatas datas = JsonUtility.FromJson<GameDatas>(AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "GameData_Language").text);

        for (int i = 0; i < datas.Datas.Length; i++)
        {
            // Each row needs at least language + 1 columns and a unique ID, or this throws.
            m_LanguageDic.Add(datas.Datas[i].Data[0], datas.Datas[i].Data[language]);
        }

        m_LanguageNow = language;
    }

    public string GetLanguage(string languageID)
    {
        string content = string.Empty;

        // An unknown ID logs an error and returns an empty string instead of throwing.
        if (!m_LanguageDic.TryGetValue(languageID, out content))
        {
            Debug.LogError(string.Format("ID = {0} Language Not Found", languageID));
            content = string.Empty;
        }
        return content;
    }
    
    public string GetLanguage(LanguageID languageID)
    {
        // The enum's integer value, as text, is the row ID.
        return GetLanguage(((int)languageID).ToString());
    }

    public bool ContainsKey(string languageID)
    {
        return m_LanguageDic.ContainsKey(languageID);
    }

    /// <summary>
    /// Maps any Chinese setting to column 1, English to 2, Japanese to 3 and Korean to 4. Every
    /// other language falls back to English's column 2.
    /// </summary>
    public int GetNowLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                return 1;
            case SystemLanguage.Japanese:
                return 3;
            case SystemLanguage.Korean:
                return 4;
            case SystemLanguage.English:
                return 2;
        }
        return 2;
    }
}
