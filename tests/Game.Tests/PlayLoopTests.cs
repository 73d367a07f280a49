/*
 * Drives whole play sessions, from the start menu through wins, losses, retries, hints,
 * achievements and ad prompts, and checks both the screens printed by show and the keys left in
 * the save. Shows cuts the output into one block per show so each screen can be checked in order.
 */
using System.Linq;
using Xunit;

public class PlayLoopTests
{
    // What each `show` printed, in order.
    static string[] Shows(PlayerRun run) => run.Out.Split("> show\n").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();

    /// <summary>
    /// Unlike PlayerRun.Level this neither prepends Btn_Start nor makes a save, so a null save
    /// starts a fresh game from an empty folder.
    /// </summary>
    static PlayerRun Play(string commands, string save = null, params string[] options)
    {
        // The player reads one command per line, so the "; " separators become newlines.
        var run = PlayerRun.Play(commands.Replace("; ", "\n"), save, options);
        run.NoErrors();
        return run;
    }

    [Fact]
    public void Level0WinSavesProgressAndNextOpensLevel1()
    {
        var run = Play("click Btn_Start; click go_Tra_Talisman; wait 10; show; click Btn_Next; show");
        var s = Shows(run);
        Assert.Contains("\"Level Cleared!\"", s[0]);
        Assert.Contains("Achievement0 [L0A0]", s[0]);
        Assert.Equal("True", run.Saved("L0A0"));
        // Winning level 0 must move the saved level on to 1.
        Assert.Equal("1", run.Saved(AppConst.KeyLevelNow));
        Assert.Contains("  L1\n", s[1]);
        Assert.DoesNotContain("Window_Result", s[1]);
    }

    [Fact]
    public void Level0LossesOfferRetryAndHome()
    {
        // Two losses in one session, the short-cut one and then a Wukong tap after a retry; each
        // must save its own achievement and neither may save a level.
        var run = Play("click Btn_Start; click image_ShortCut; wait 4; show; click Btn_Retry; show; click image_Wukong; wait 6; show; click Btn_Home; show");
        var s = Shows(run);
        Assert.Contains("\"Level Failed\"", s[0]);
        Assert.DoesNotContain("Btn_Next", s[0]);
        Assert.Contains("image_ShortCut", s[1]);
        Assert.DoesNotContain("Window_Result", s[1]);
        Assert.Contains("\"Level Failed\"", s[2]);
        Assert.Contains("Btn_Start", s[3]);
        // Back on the menu no L0 entry is listed.
        Assert.DoesNotContain("  L0\n", s[3]);
        Assert.Equal("True", run.Saved("L0A2"));
        Assert.Equal("True", run.Saved("L0A1"));
        Assert.Null(run.Saved(AppConst.KeyLevelNow));
    }

    [Fact]
    public void Level1LossWithoutLoopThenWinWithBothItems()
    {
        // Uses PlayerRun.Level, so the run starts from a save at level 1 with Btn_Start prepended.
        var run = PlayerRun.Level(1, "click go_Tra_RobberNormal; wait 5; show; click Btn_Retry; click image_Loop; click image_Wukong; show; wait 2; show; click go_Tra_RobberNormal; wait 10; show");
        var s = Shows(run);
        Assert.Contains("\"Level Failed\"", s[0]);
        Assert.Equal("True", run.Saved("L1A2"));
        Assert.Contains("L1Loop", s[1]);
        Assert.Contains("L1Wukong", s[1]);
        // Two seconds after both items are picked up, the loop must have left the bag and be shown
        // on Wukong.
        Assert.DoesNotContain("L1Loop", s[2]);
        Assert.Contains("image_WukongLoop", s[2]);
        Assert.Contains("\"Level Cleared!\"", s[3]);
        Assert.Equal("True", run.Saved("L1A0"));
        Assert.Equal("2", run.Saved(AppConst.KeyLevelNow));
    }

    [Fact]
    public void Level1WukongThrownAtTheRobberLoses() => PlayerRun.Lost(1, "click image_Wukong; wait 1; click L1Wukong; click go_Tra_RobberNormal; wait 5", 1);

    [Fact]
    public void TapsUnderTheResultWindowAreRefused()
        => Assert.Contains("refused: go_Tra_Talisman is under Window_Result", PlayerRun.Lost(0, "click image_ShortCut; wait 4; click go_Tra_Talisman; wait 10", 2));

    [Fact]
    public void BagSelectsByClickAndUsesByDrag()
    {
        // Clicking a bag item twice selects then deselects it, and clicking the target while it is
        // selected does not use it; only the drag does.
        var run = PlayerRun.Level(1, "click image_Loop; wait 1; click L1Loop; show; click L1Loop; show; click image_WukongHead; wait 1; show; drag L1Loop image_WukongHead; wait 1; show");
        var s = Shows(run);
        Assert.Contains("BagText \"Golden Loop\"", s[0]);
        Assert.Contains("BagText \"\"", s[1]);
        Assert.Contains("L1Loop", s[2]);
        Assert.DoesNotContain("image_WukongLoop", s[2]);
        Assert.DoesNotContain("L1Loop", s[3]);
        Assert.Contains("image_WukongLoop", s[3]);
    }

    [Fact]
    public void HintsShowPagesAndLetPlayGoOn()
    {
        var run = Play("click Btn_Start; click Btn_Help; show; click Btn_HintClose; click go_Tra_Talisman; wait 10; click Btn_Next; click Btn_Help; show; click Btn_HintNext; show; click Btn_HintPrev; show; click Btn_HintClose; click go_Tra_RobberNormal; wait 5; show");
        var s = Shows(run);
        Assert.Contains("\"Tear off the talisman on the mountain to free Wukong.\"", s[0]);
        Assert.Contains("\"Pick up the golden loop.\"", s[1]);
        Assert.Contains("\"Put the golden loop on Wukong's head.\"", s[2]);
        // Btn_HintPrev must return to the first page of level 1's hints.
        Assert.Contains("\"Pick up the golden loop.\"", s[3]);
        // After Btn_HintClose the hint window is gone and the robber tap still loses the level.
        Assert.DoesNotContain("Window_Hint", s[4]);
        Assert.Contains("\"Level Failed\"", s[4]);
    }

    [Fact]
    public void EarnedAchievementOpensItsPicture()
    {
        var s = Shows(Play("click Btn_Start; click go_Tra_Talisman; wait 10; click Btn_Home; click Btn_Achievement0; show"))[0];
        // Searches only from the achievement window onward, so an [L0A0] printed elsewhere on the
        // same screen does not count.
        Assert.Contains("[L0A0]", s.Substring(s.IndexOf("Window_Achievement")));
    }

    [Fact]
    public void ThirdResultAsksForInterstitialAndPlayGoesOn()
    {
        // A saved result count of 2 makes this loss the third result.
        var run = Play("click Btn_Start; click image_ShortCut; wait 4; click Btn_Retry; show", PlayerRun.SaveWith(AppConst.KeyResultCount, "2"));
        var s = Shows(run)[0];
        // The count is stored as text and must become 3; with no ads ready the retry must still
        // reach the level.
        Assert.Equal("3", run.Saved(AppConst.KeyResultCount));
        Assert.Contains("image_ShortCut", s);
        Assert.DoesNotContain("Window_Result", s);
    }

    [Fact]
    public void PauseAfterAnAdFreezesTheGameUntilResume()
    {
        // Result count 2 with --ads-ready lets the third result play an ad; pause then freezes the
        // game so the 3 s wait changes nothing.
        var run = PlayerRun.Level(1, "click go_Tra_RobberNormal; wait 5; click Btn_Retry; click image_Loop; click image_Wukong; pause; wait 3; show; resume; wait 2; show",
            PlayerRun.SaveWith(AppConst.KeyLevelNow, "1", AppConst.KeyResultCount, "2"), "--ads-ready");
        var s = Shows(run);
        // After the ad the saved count must be an empty string, not absent.
        Assert.Equal("", run.Saved(AppConst.KeyResultCount));
        Assert.Contains("L1Wukong", s[0]);
        Assert.DoesNotContain("L1Wukong", s[1]);
        Assert.Contains("image_WukongLoop", s[1]);
    }
}
