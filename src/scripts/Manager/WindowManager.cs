using System.Collections.Generic;
using UnityEngine;

public class WindowManager
{
    private static WindowManager m_Instance;
    public static WindowManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new WindowManager();
            }
            return m_Instance;
        }
    }

    private Dictionary<WindowName, WindowBase> m_Windows = new Dictionary<WindowName, WindowBase>();

    public void Init()
    {
        m_Windows.Clear();
    }

    public T OpenWindow<T>(WindowName windowName) where T : WindowBase
    {
        if (!m_Windows.TryGetValue(windowName, out var window))
        {
            window = Object.Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, windowName.ToString())).GetComponent<WindowBase>();
            window.transform.SetParent(UIRoot.Instance.m_WindowRoot, false);
            m_Windows.Add(windowName, window);
            window.Init();
        }
        window.OnOpen();
        if (windowName == WindowName.Window_Game)
            UIRoot.Instance.m_LoadingBG.raycastTarget = false;
        return window as T;
    }

    public T GetWindow<T>(WindowName windowName) where T : WindowBase
    {
        m_Windows.TryGetValue(windowName, out var window);
        return window as T;
    }

    public void CloseWindow(WindowName windowName)
    {
        if (m_Windows.TryGetValue(windowName, out var window))
            window.OnClose();
    }
}
