/*
 * Loads the gamedatas and prefabs asset bundles through AssetBundleManager, then checks that
 * assets come back by name and that LanguageManager has non-empty text for every LanguageID across
 * seven successive language switches.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class GameDataTests
{
    /// <summary>
    /// Both bundle loads must finish within a single EngineHost.Step: the loading flag must be set
    /// right after the requests and cleared after one step.
    /// </summary>
    static void LoadGameDatas()
    {
        AssetBundleManager.Instance.Init();
        AssetBundleManager.Instance.LoadAssetBundleAsync(AssetBundleNames.gamedatas);
        AssetBundleManager.Instance.LoadAssetBundleAsync(AssetBundleNames.prefabs);
        Assert.True(AssetBundleManager.Instance.IsLoadAseetBundle);
        EngineHost.Step();
        Assert.False(AssetBundleManager.Instance.IsLoadAseetBundle);
    }

    [Fact]
    public void BundleGivesAssetsAndNullForMissingOnes()
    {
        LoadGameDatas();
        Assert.Contains("Datas", AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "GameData_Items").text);
        Assert.Null(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "L31"));
    }

    [Fact]
    public void EveryLanguageIdHasTextInEveryLanguage()
    {
        LoadGameDatas();
        LanguageManager.Instance.Init();
        for (int i = 0; i < 7; i++)
        {
            foreach (LanguageID id in Enum.GetValues(typeof(LanguageID)))
                Assert.NotEqual("", LanguageManager.Instance.GetLanguage(id));
            Assert.Contains("[num]", LanguageManager.Instance.GetLanguage(LanguageID.GameLevelName));
            LanguageManager.Instance.ChangeLanguage();
        }
    }
}
