/*
 * Round-trips non-ASCII JSON text through FileManager, checking that the file under
 * Application.persistentDataPath holds the Base64 of its UTF-8 bytes and that reading after
 * deletion gives an empty string.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class FileManagerTests
{
    [Fact]
    public void WritesBase64UnderPersistentDataPathReadsBackAndDeletes()
    {
        string name = "FileManagerTests.txt", text = "{\"关卡\":\"3\"}", path = Path.Combine(Application.persistentDataPath, name);
        Assert.True(FileManager.WriteFile(name, text));
        Assert.Equal(Convert.ToBase64String(Encoding.UTF8.GetBytes(text)), File.ReadAllText(path));
        Assert.Equal(text, FileManager.ReadFile(name));
        FileManager.DeleteFile(name);
        Assert.False(File.Exists(path));
        Assert.Equal("", FileManager.ReadFile(name));
    }
}
