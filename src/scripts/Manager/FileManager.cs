/*
 * Saves and loads text files in Application.persistentDataPath, storing each text as Base64 of its
 * UTF-8 bytes rather than as plain text. WriteFile and ReadFile are the pair GameDataManager uses.
 * Errors are logged and turned into a false or empty result instead of being thrown.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class FileManager
{
    public static bool WriteFile(string fileName, string txt)
    {
        // The Base64 form is built before the try, and ReadFile must decode it the same way.
        txt = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(txt));
        try
        {
            // File.Create replaces any existing file, so each write stores the whole content.
            using (FileStream fileStream = File.Create(Application.persistentDataPath + "//" + fileName))
            {
                using (StreamWriter sw = new StreamWriter(fileStream, Encoding.UTF8))
                {
                    sw.Write(txt);
                    sw.Flush();
                }
                return true;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
            return false;
        }
    }


    public static string ReadFile(string fileName)
    {
        string filePath = Application.persistentDataPath + "//" + fileName;
        // A missing file, a failed read or content that is not valid Base64 all yield an empty
        // string, so callers cannot tell them apart.
        if (File.Exists(filePath))
        {
            string txt = string.Empty;
            Debug.Log(txt);

            try
            {
                using (FileStream fileStreem = File.Open(filePath, FileMode.Open, FileAccess.Read))
                {
                    using (StreamReader sr = new StreamReader(fileStreem, Encoding.UTF8))
                    {
                        txt = sr.ReadToEnd();
                    }
                    txt = Encoding.UTF8.GetString(System.Convert.FromBase64String(txt));
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return string.Empty;
            }
            return txt;

        }
        else
            return string.Empty;
    }

    public static void DeleteFile(string fileName)
    {
        // Does nothing when the file is absent, and a failed delete is only logged.
        string filePath = Application.persistentDataPath + "/" + fileName;
        if (File.Exists(filePath))
        {
            try
            {
                File.Delete(filePath);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());

            }

        }

    }

}
