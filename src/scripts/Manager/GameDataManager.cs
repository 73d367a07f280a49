/*
 * Holds two kinds of data in static dictionaries. One is read-only tables from the gamedatas
 * bundle, keyed by DataFile and by each row's first column. The other is per-file string key/value
 * settings saved through FileManager. The Serialization wrappers exist because JsonUtility cannot
 * serialize a Dictionary or a bare List directly. Init must run after asset bundles load and
 * before any manager reads settings, and each setting change rewrites its whole file.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps a list so JsonUtility, which needs an object at the top level, can store it.
/// </summary>
[System.Serializable]
public class SerializationList<T>
{
    [SerializeField]
    private List<T> target;

    public List<T> ToList() { return target; }

    public SerializationList(List<T> target)
    {
        this.target = target;
    }
}

/// <summary>
/// Flattens a dictionary into parallel keys and values lists for JsonUtility and rebuilds it after
/// reading.
/// </summary>
[System.Serializable]
public class SerializationDictionary<TKey, TValue> :
    ISerializationCallbackReceiver
{
    [SerializeField]
    public List<TKey> keys;
    [SerializeField]
    public List<TValue> values;

    private Dictionary<TKey, TValue> target;
    public Dictionary<TKey, TValue> ToDictionary() { return target; }

    public SerializationDictionary(Dictionary<TKey, TValue> target)
    {
        this.target = target;
    }

    public void OnBeforeSerialize()
    {
        // Keys and Values enumerate in matching order, so index i of both lists is one entry.
        keys = new List<TKey>(target.Keys);
        values = new List<TValue>(target.Values);
    }

    public void OnAfterDeserialize()
    {
        // Pairs are matched by index and cut to the shorter list. A repeated key makes Add throw.
        var count = System.Math.Min(keys.Count, values.Count);
        target = new Dictionary<TKey, TValue>(count);
        for (var i = 0; i < count; ++i)
        {
            target.Add(keys[i], values[i]);
        }
    }
}

[System.Serializable]
public class GameDatas
{
    public GameData[] Datas;
}

[System.Serializable]
public class GameData
{
    public string[] Data;
}

public static class GameDataManager
{
    public static void Init()
    {
        InitDatas();
        InitSerializeData(AppConst.GameGlobalFile);
    }

    public static readonly Dictionary<string, Dictionary<string, string>> m_SerializeDataes = new Dictionary<string, Dictionary<string, string>>();

    public static readonly Dictionary<DataFile, Dictionary<string, string[]>> m_Dataes = new Dictionary<DataFile, Dictionary<string, string[]>>();

    private static void InitDatas()
    {
        string[] dataNames = System.Enum.GetNames(typeof(DataFile));
        // GetNames and GetValues list members in the same order, so index i names and values one
        // DataFile.
        int[] dataValues = (int[])System.Enum.GetValues(typeof(DataFile));

        for (int i = 0; i < dataNames.Length; i++)
        {
            // Each DataFile expects a TextAsset named GameData_ plus its enum name.
            GameDatas datas = JsonUtility.FromJson<GameDatas>(AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, string.Concat("GameData_", dataNames[i])).text);

            Dictionary<string, string[]> data = new Dictionary<string, string[]>();
            for (int j = 0; j < datas.Datas.Length; j++)
            {
                // Column 0 is the row key, and the whole row, key included, is the value. Two rows
                // with the same first column throw.
                data.Add(datas.Datas[j].Data[0], datas.Datas[j].Data);
            }

            m_Dataes.Add((DataFile)dataValues[i], data);
        }
    }

    /// <summary>
    /// 初始化序列化数据
    /// </summary>
    /// <param name="fileName"></param>
    public static void InitSerializeData(string fileName)
    {
        // Already-loaded files are kept, so a second call does not reread the disk.
        if (m_SerializeDataes.ContainsKey(fileName))
        {
            return;
        }

        SerializationDictionary<string, string> data = null;
        try
        {
            data = JsonUtility.FromJson<SerializationDictionary<string, string>>(FileManager.ReadFile(fileName));
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
        }
        // A missing or unparsable file starts as an empty dictionary, so later SetSerializeData
        // calls on this name still work and create the file.
        if (data == null)
        {
            m_SerializeDataes.Add(fileName, new Dictionary<string, string>());
        }
        else
        {
            m_SerializeDataes.Add(fileName, data.ToDictionary());
        }
    }

    /// <summary>
    /// 从序列化文件中读取数据
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="key"></param>
    /// <param name="defaultValue"></param>
    /// <returns></returns>
    public static string GetSerializeData(string fileName, string key, string defaultValue = "")
    {
        Dictionary<string, string> data;
        string value;
        if (m_SerializeDataes.TryGetValue(fileName, out data))
        {
            if (data.TryGetValue(key, out value))
            {
                return value;
            }
        }

        return defaultValue;
    }

    /// <summary>
    /// 加入或修改序列化数据
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public static void SetSerializeData(string fileName, string key, string value)
    {
        Dictionary<string, string> data;
        // Nothing changes, not even in memory, for a file that InitSerializeData has not loaded.
        if (m_SerializeDataes.TryGetValue(fileName, out data))
        {
            if (data.ContainsKey(key))
            {
                data[key] = value;
            }
            else
            {
                data.Add(key, value);
            }
            // The whole dictionary is written back on every change, so GameManager.Init's six
            // writes rewrite the file six times.
            string json = JsonUtility.ToJson(new SerializationDictionary<string, string>(data));
            FileManager.WriteFile(fileName, json);
        }
    }

    public static void RemoveSerializeData(string fileName, string key)
    {
        Dictionary<string, string> data;
        if (m_SerializeDataes.TryGetValue(fileName, out data))
        {
            if (data.ContainsKey(key))
            {
                data.Remove(key);
            }
            // The file is rewritten even when the key was absent.
            string json = JsonUtility.ToJson(new SerializationDictionary<string, string>(data));
            FileManager.WriteFile(fileName, json);
        }
    }

    /// <summary>
    /// 获取游戏数据
    /// </summary>
    /// <param name="fileName">文件名</param>
    /// <param name="key">主键</param>
    /// <returns></returns>
    public static string[] GetData(DataFile fileName, string key)
    {
        Dictionary<string, string[]> data;
        string[] value;
        if (m_Dataes.TryGetValue(fileName, out data))
        {
            if (data.TryGetValue(key, out value))
            {
                return value;
            }
        }

        // A missing table or key gives an empty array rather than null.
        return new string[0];

    }

}
