/*
 * Starts the game. Awake registers the singleton, begins an async load of each AssetBundleNames
 * bundle and polls each frame until loading ends. Init then builds the UI root and starts the
 * other managers. Init's order matters: settings must be loaded before LanguageManager,
 * SoundManager and AdManager read them, and UIRoot must exist before AdManager can pause. It ends
 * by feeding AdManager a splash-close event so the game window opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    private void Awake()
    {
        // Set first, because the other managers' Instance getters add themselves to this object.
        Instance = this;
        Application.runInBackground = true;
        Application.targetFrameRate = 60;

        AssetBundleManager.Instance.Init();

        AssetBundleNames[] bundleNames = (AssetBundleNames[])Enum.GetValues(typeof(AssetBundleNames));

        for (int i = 0; i < bundleNames.Length; i++)
        {
            AssetBundleManager.Instance.LoadAssetBundleAsync(bundleNames[i]);
        }

        StartCoroutine(WaitForLoadAllAssetBundles());
    }

    public void Init()
    {
        Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "UIRoot")).GetComponent<UIRoot>().Init();
        GameDataManager.Init();
        LanguageManager.Instance.Init();
        WindowManager.Instance.Init();
        SoundManager.Instance.Init();
        AdManager.Instance.Init();

        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // Stores "True" under six keys, L0H0 through L1H2, on every launch.
                GameDataManager.SetSerializeData(AppConst.GameGlobalFile, string.Format("L{0}H{1}", i, j), true.ToString());
            }
        }

        // The event is queued and handled in AdManager's next Update, which opens Window_Game.
        AdManager.Instance.OnByteDanceSplashClose(string.Empty);
    }
    


    private IEnumerator WaitForLoadAllAssetBundles()
    {
        while (AssetBundleManager.Instance.IsLoadAseetBundle)
        {
            // Waits one frame per check.
            yield return 0;
        }

        Init();
    }
}
