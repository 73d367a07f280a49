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
        Instance = this;
        Application.runInBackground = true;
        Application.targetFrameRate = 60;

        AssetBundleManager.Instance.Init();

        AssetBundleNames[] boolList = (AssetBundleNames[])Enum.GetValues(typeof(AssetBundleNames));

        for (int i = 0; i < boolList.Length; i++)
        {
            AssetBundleManager.Instance.LoadAssetBundleAsync(boolList[i]);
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

        string Temp = true.ToString();
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                GameDataManager.SetSerializeData(AppConst.GameGlobalFile, string.Format("L{0}H{1}", i, j), Temp);
            }
        }

        AdManager.Instance.OnByteDanceSplashClose(string.Empty);
    }
    


    private IEnumerator WaitForLoadAllAssetBundles()
    {
        while (AssetBundleManager.Instance.IsLoadAseetBundle)
        {
            yield return 0;
        }

        Init();
    }
}
