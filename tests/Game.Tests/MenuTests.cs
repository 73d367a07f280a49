using System.IO;
using System.Linq;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Every LevelNameText line, in the order printed.
    /// </summary>
    static string[] Names(PlayerRun r) => r.Out.Split('\n').Where(l => l.Contains("LevelNameText")).Select(l => l.Trim()).ToArray();

    [Fact]
    public void StartOpensMainMenuAtLevel1()
    {
        var r = PlayerRun.Play("show");
        r.NoErrors();
        Assert.Contains("Btn_Start", r.Out);
        Assert.Equal(new[] { "LevelNameText \"Level 1\"" }, Names(r));
    }

    [Fact]
    public void NextPrevBrowseUnlockedLevelsThenMoreGames()
    {
        // Progress 2 shows "Level 3", so the shown number is the index plus one. Prev is refused
        // at Level 1 and Next past More Games, where Start opens the address instead.
        var r = PlayerRun.Play("show\nclick Btn_Prev\nclick Btn_Prev\nshow\nclick Btn_Prev\nclick Btn_Next\nshow\nclick Btn_Next\nclick Btn_Next\nshow\nclick Btn_Next\nclick Btn_Start",
            PlayerRun.SaveWith(AppConst.KeyLevelNow, "2"));
        r.NoErrors();
        Assert.Contains("refused: Btn_Prev", r.Out);
        Assert.Contains("refused: Btn_Next", r.Out);
        Assert.Contains("OpenURL: " + AppConst.MoreGameUrl, r.Out);
        Assert.Equal(new[] { "Level 3", "Level 1", "Level 2", "More Games" }.Select(n => $"LevelNameText \"{n}\""), Names(r));
    }

    [Fact]
    public void SettingsChangeVolumesAndLanguageAndKeepThem()
    {
        var r = PlayerRun.Play("click Btn_Setting\nclick Btn_BGM\nclick Btn_Effect\nclick Btn_Language\nclick Btn_Language\nshow");
        // One tap mutes each sound, saved as "0". The second run reads the same save and must show
        // the same state.
        Assert.Equal(("0", "0"), (r.Saved(AppConst.KeySoundBGM), r.Saved(AppConst.KeySoundEffect)));
        var again = PlayerRun.Play("click Btn_Setting\nshow", r.Save);
        foreach (var run in new[] { r, again })
        {
            run.NoErrors();
            Assert.Contains("BGMMute", run.Out);
            Assert.Contains("EffectMute", run.Out);
            Assert.Equal(new[] { "LevelNameText \"1단계\"" }, Names(run));
        }
    }

    [Fact]
    public void AchievementWithNoneEarnedShowsFloatText()
    {
        var r = PlayerRun.Play("click Btn_Achievement0\nshow");
        r.NoErrors();
        Assert.Contains("FloatText \"Achievement not unlocked yet\"", r.Out);
    }

    [Fact]
    public void LikeMoreGamesShareOpenTheirAddresses()
    {
        var r = PlayerRun.Play("click Btn_Like\nclick Btn_MoreGame\nclick Btn_Share");
        r.NoErrors();
        var share = Path.Combine(r.Save, "share.png");
        Assert.True(File.Exists(share));
        // Tap order is kept. Share writes share.png into the save folder and opens that path.
        Assert.Contains($"OpenURL: {AppConst.LikeUrl}\n> click Btn_MoreGame\nOpenURL: {AppConst.MoreGameUrl}\n> click Btn_Share\nOpenURL: {share}", r.Out);
    }

    [Fact]
    public void NoNetworkAfterLevel2OpensLackNetDialog()
    {
        // Checked at start with progress 2 and no network.
        var r = PlayerRun.Play("show", PlayerRun.SaveWith(AppConst.KeyLevelNow, "2"), "--offline");
        r.NoErrors();
        Assert.Contains("Window_CW", r.Out);
        Assert.Contains("CWContent \"No network connection. Please check your network.\"", r.Out);
    }

    [Fact]
    public void SaveFileIsWrittenAndReadBack()
    {
        var r = PlayerRun.Play("click Btn_Setting\nclick Btn_Language");
        // One Language tap saves "3" and shows Japanese.
        Assert.Equal("3", r.Saved(AppConst.KeyLanguage));
        var again = PlayerRun.Play("show", r.Save);
        again.NoErrors();
        Assert.Equal(new[] { "LevelNameText \"ステージ1\"" }, Names(again));
        // A save cut short: not base64, then base64 of cut JSON. The game starts anew.
        string file = Path.Combine(r.Save, AppConst.GameGlobalFile), full = File.ReadAllText(file);
        // Length−1 breaks the base64. Length/8*4 is a multiple of four (for example 100 gives 48),
        // so it decodes to cut JSON. Either way the game starts from Level 1.
        foreach (int cut in new[] { full.Length - 1, full.Length / 8 * 4 })
        {
            File.WriteAllText(file, full[..cut]);
            Assert.Equal(new[] { "LevelNameText \"Level 1\"" }, Names(PlayerRun.Play("show", r.Save)));
        }
    }

    [Fact]
    public void CommandsWithoutTheirArgumentAreReportedAndPlayGoesOn()
    {
        var r = PlayerRun.Play("click\ndrag Btn_Start\nwait\nwait soon\nshow");
        r.NoErrors();
        // Each bad command is reported and the next one still runs.
        Assert.Contains("missing argument: click\n> drag Btn_Start\nmissing argument: drag\n> wait\nmissing argument: wait\n> wait soon\nnot a number: soon", r.Out);
        Assert.Contains("Btn_Start", r.Out.Split("> show")[1]);
    }
}
