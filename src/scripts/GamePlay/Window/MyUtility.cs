/*
 * Builds a share.png path in persistent data and passes it to Application.OpenURL.
 */
using System.IO;
using UnityEngine;

public static class MyUtility
{
    public static string SharePath => Path.Combine(Application.persistentDataPath, "share.png");
    public static void Share()
    {
        Application.OpenURL(SharePath);
    }
}
