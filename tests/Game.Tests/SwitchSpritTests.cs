/*
 * Tests the SwitchSprit component by loading its prefab from the TestData asset bundle, advancing
 * engine time in fixed amounts and checking which of its three objects are active. Make builds a
 * fresh instance with all objects hidden, and Shown encodes the active indices as a string.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class SwitchSpritTests
{
    // A scene copy of TestData/SwitchSprit.json: 3 objects, 0.5 s apart, 2 rounds, then swicthGos[1] stays shown.
    static SwitchSprit Make()
    {
        AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(Path.Combine(AppContext.BaseDirectory, "TestData"));
        EngineHost.Step();
        var s = UnityEngine.Object.Instantiate(request.assetBundle.LoadAsset<GameObject>("SwitchSprit")).GetComponent<SwitchSprit>();
        EngineHost.Step();
        s.allFalse();
        return s;
    }

    /// <summary>
    /// Joins the active indices in order, so objects 0 and 2 active give "02" and none active give
    /// an empty string.
    /// </summary>
    static string Shown(SwitchSprit s) => string.Concat(Enumerable.Range(0, 3).Where(i => s.swicthGos[i].activeSelf));

    [Fact]
    public void SwitchShowsOneAfterAnotherForTheRoundsThenKeepsTheSavedOne()
    {
        SwitchSprit s = Make();
        // 3 s equals 3 objects times 0.5 s times 2 rounds.
        Assert.Equal(3f, s.swicthTime, 3);
        s.switchSprit();
        EngineHost.Run(0.25f);
        Assert.Equal("0", Shown(s));
        EngineHost.Run(0.5f);
        Assert.Equal("1", Shown(s));
        EngineHost.Run(0.5f);
        Assert.Equal("2", Shown(s));
        EngineHost.Run(0.5f);
        Assert.Equal("0", Shown(s));
        // Elapsed time is now 3.25 s, past the 3 s total, so the saved object 1 stays shown.
        EngineHost.Run(1.5f);
        Assert.Equal("1", Shown(s));
        EngineHost.Run(1f);
        Assert.Equal("1", Shown(s));
        UnityEngine.Object.Destroy(s.gameObject);
    }

    [Fact]
    public void AddShowsThemOneByOneAndKeepsThemUntilAllFalse()
    {
        SwitchSprit s = Make();
        s.addSprit();
        EngineHost.Run(0.25f);
        Assert.Equal("0", Shown(s));
        EngineHost.Run(0.5f);
        Assert.Equal("01", Shown(s));
        EngineHost.Run(1.5f);
        Assert.Equal("012", Shown(s));
        s.allFalse();
        Assert.Equal("", Shown(s));
        UnityEngine.Object.Destroy(s.gameObject);
    }
}
