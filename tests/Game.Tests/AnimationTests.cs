using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class AnimationTests
{
    // A scene copy of TestData/Animations.json; its children: 0 Mover (ChangeTra), 1 Fader (SwitchFade), 2 Typer (TestText), 3 Turner (ChangeTra).
    static Transform Make(int child)
    {
        // The engine step is what lets the asynchronous bundle load finish, so assetBundle is read
        // only after it.
        AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(Path.Combine(AppContext.BaseDirectory, "TestData"));
        EngineHost.Step();
        // Each test gets its own instance of the prefab and destroys that root at the end, so
        // state does not carry over between tests.
        GameObject root = UnityEngine.Object.Instantiate(request.assetBundle.LoadAsset<GameObject>("Animations"));
        return root.transform.GetChild(child);
    }

    [Fact]
    public void ChangeTraMovesOnceRotatesInLoopsAndScalesWithIntervals()
    {
        var c = Make(0).GetComponent<ChangeTra>();
        Transform t = c.transform;
        Assert.Equal(3f, c.maxTime, 3);
        c.ChangeTraMethod();
        // At 0.75 s the move and the rotation are mid-way, so only ranges are checked; the scale
        // is checked exactly.
        EngineHost.Run(0.75f);
        Assert.InRange(t.position.x, 20f, 30f);
        Assert.InRange(t.localEulerAngles.z, 40f, 55f);
        Assert.Equal(2f, t.localScale.x, 2);
        // At 2.25 s in total the move has ended at x = 100, and rotation and scale are back at
        // their rest values.
        EngineHost.Run(1.5f);
        Assert.Equal(100f, t.position.x, 2);
        Assert.Equal(0f, t.localEulerAngles.z, 2);
        Assert.Equal(1f, t.localScale.x, 2);
        UnityEngine.Object.Destroy(t.parent.gameObject);
    }

    [Fact]
    public void ChangeTraRotatesInWorldSpaceOneLoopAfterEachInterval()
    {
        Transform t = Make(3);
        t.GetComponent<ChangeTra>().ChangeTraMethod();
        EngineHost.Run(1f);
        // eulerAngles, not localEulerAngles, because this child rotates in world space: 90 at 1 s,
        // mid-loop at 1.75 s, back to 0 at 2.25 s.
        Assert.Equal(90f, t.eulerAngles.z, 1);
        EngineHost.Run(0.75f);
        Assert.InRange(t.eulerAngles.z, 35f, 55f);
        EngineHost.Run(0.5f);
        Assert.Equal(0f, t.eulerAngles.z, 1);
        UnityEngine.Object.Destroy(t.parent.gameObject);
    }

    [Fact]
    public void SwitchFadeFadesItsImageAfterStartTime()
    {
        var f = Make(1).GetComponent<SwitchFade>();
        f.DoFadeMethod();
        EngineHost.Run(0.4f);
        // At 0.4 s the start time has not been reached, so alpha is still exactly 1.
        Assert.Equal(1f, f.image.color.a);
        EngineHost.Run(0.6f);
        Assert.InRange(f.image.color.a, 0.4f, 0.6f);
        EngineHost.Run(0.6f);
        Assert.Equal(0f, f.image.color.a);
        UnityEngine.Object.Destroy(f.transform.parent.gameObject);
    }

    [Fact]
    public void TestTextTypesNihaoaAfterHalfASecond()
    {
        // Nothing is called here: the typing starts by itself once the prefab is instantiated.
        var text = Make(2).GetComponent<TestText>().testText;
        EngineHost.Run(0.4f);
        Assert.Equal("", text.text);
        EngineHost.Run(0.6f);
        Assert.True(text.text.Length is > 0 and < 6 && "nihaoa".StartsWith(text.text), text.text);
        EngineHost.Run(0.6f);
        Assert.Equal("nihaoa", text.text);
        // The text sits two levels under the instantiated root.
        UnityEngine.Object.Destroy(text.transform.parent.parent.gameObject);
    }
}
