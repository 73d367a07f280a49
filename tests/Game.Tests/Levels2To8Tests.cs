/*
 * Plays levels 2 to 8 with one winning and one losing script each, plus the ad-gated hint flow of
 * level 2 and a level 8 run checked key by key rather than through Won. The order of drops and the
 * wait lengths decide the outcome, as the paired level 7 scripts show: the same three boat drags
 * win or lose by order alone.
 */
using static PlayerRun;
using Xunit;

public class Levels2To8Tests
{
    [Fact]
    public void Level2StonesFellTheDragon() => Won(2, "click image_Stone1; wait 1; drag L2Stone1 imageClickDragon; wait 1; click imageClickHorse; wait 1.5; click imageGetStone2; wait 1; drag L2Stone2 imageClickDragon; wait 1.5; click image_DragonFaint; wait 6.5");

    [Fact]
    public void Level2AngryMasterDies() => Lost(2, "click go_Tra_MasterNormalAndAwkward; wait 6.5", 2);

    [Fact]
    public void Level2LockedHintAsksForAdsAndThirdAdUnlocksAll()
    {
        // Starts from the default save for level 2 and without --ads-ready, so confirming the hint
        // prompt only reports that the video is not ready and no hint text is printed.
        var o = Level(2, "click Btn_Help; show; click Btn_CWYes; show").Out;
        Assert.Contains("CWContent \"Watch a video to unlock this hint?\"", o);
        Assert.Contains("CWContent \"The video is not ready yet. Please try again later.\"", o);
        Assert.DoesNotContain("HintText", o);
        // With KeyAppraise saved and ads ready, confirming opens the hint; two Btn_HintNext clicks
        // move through the pages before the last show.
        var ads = Level(2, "click Btn_Help; click Btn_CWYes; show; click Btn_HintNext; click Btn_HintNext; show",
            SaveWith(AppConst.KeyLevelNow, "2", AppConst.KeyAppraise, "True"), "--ads-ready");
        Assert.Contains("HintText \"Pick up the stone and throw it at the dragon.\"", ads.Out);
        Assert.Contains("FloatText \"All hints for this level unlocked\"", ads.Out);
        // The save must record L2H3 as True after this flow.
        Assert.Equal("True", ads.Saved("L2H3"));
    }

    [Fact]
    public void Level3ArmorWinsTheFight() => Won(3, "click image_Grass; wait 1; click image_Mouse; wait 1.5; click Btn_Switch; drag L3GrassAndMouse snakeNormal; wait 2.5; click buddhaBubble; wait 1; click Btn_Switch; drag L3Armorlock runWukongs; wait 1; click image_Enemy; wait 4.5");

    [Fact]
    public void Level3TappedSnakeBites() => Lost(3, "click Btn_Switch; click snakeNormal; wait 2.5", 2);

    [Fact]
    public void Level4CrazyOwlChasesTheBear() => Won(4, "click image_Pepper; wait 1; click image_Drink; wait 1.5; drag L4PepperAndDrink clickMaozi2; wait 1; click maoziCrazy0; wait 1; drag L4MaoziCrazy bearinit; wait 7; click pole; wait 2");

    [Fact]
    public void Level4PepperBoilsWukong() => Lost(4, "click image_Pepper; wait 1; drag L4Pepper bearinit; wait 4.5", 1);

    [Fact]
    public void Level5RakeThenCageInTime() => Won(5, "click image_Sheep; click image_Landlord; wait 1.5; drag L5Sheep landlordNoImg; wait 1; click masterBride; wait 5.2; click rakeLie1; wait 4.5; drag L5Prison setPrisonImage; wait 3.5");

    /// <summary>
    /// Without the rake, waiting 17.5 s after masterBride must lose with achievement 2.
    /// </summary>
    [Fact]
    public void Level5NoRakeLetsPigsyGo() => Lost(5, "click masterBride; wait 17.5", 2);

    [Fact]
    public void Level6BodhisattvaBeatsTheMonster() => Won(6, "click image_Flute; wait 1; drag L6Flute masterStand; wait 1.2; click iamge_GetYasuo; wait 1; drag L6Yasuo go_Tra_WukongTornado; wait 2.5; click image_Buddha; wait 1; drag L6Buddha mountClick; wait 3.5");

    [Fact]
    public void Level6BeadOnTornadoLosesWukong() => Lost(6, "click image_Bead; wait 1; drag L6Bead go_Tra_WukongTornado; wait 7.5", 2);

    /// <summary>
    /// Putting L7Pig on the boat last is what makes this script win.
    /// </summary>
    [Fact]
    public void Level7PigsyLastCrosses() => Won(7, "click image_Wukong; click image_Horse; click image_Pig; wait 1; drag L7Wukong boat; drag L7Horse boat; drag L7Pig boat; wait 1; click image_Go; wait 7.5");

    /// <summary>
    /// The same three drags with L7Pig first, and an 8.5 s final wait, must lose with achievement
    /// 2.
    /// </summary>
    [Fact]
    public void Level7PigsyFirstSinksTheBoat() => Lost(7, "click image_Pig; click image_Wukong; click image_Horse; wait 1; drag L7Pig boat; drag L7Wukong boat; drag L7Horse boat; wait 1; click image_Go; wait 8.5", 2);

    [Fact]
    public void Level8HolyWaterWinsAndTimerLeavesItAWin()
    {
        // Run through Level instead of Won so the achievements can be checked one by one: after
        // the 40 s wait only L8A0 may be saved, not L8A1.
        var r = Level(8, "click image_BaseballBat; wait 0.6; drag L8BaseballBat rideGod; wait 2; click powerPill; click image_Wukong; click image_Sha; click image_Pig; wait 0.6; drag L8Wukong setBrotherImage; drag L8Pig setBrotherImage; drag L8Sha setBrotherImage; wait 0.5; drag L8PowerPill clickBrother; wait 3.5; click image_HolyWater; wait 0.6; drag L8HolyWater successTree; wait 40; show");
        Assert.Contains("Txt_Result \"Level Cleared!\"", r.Out);
        Assert.Equal("True", r.Saved("L8A0"));
        Assert.Null(r.Saved("L8A1"));
        Assert.Equal("9", r.Saved(AppConst.KeyLevelNow));
    }

    /// <summary>
    /// Doing nothing for 51.5 s must lose with achievement 1.
    /// </summary>
    [Fact]
    public void Level8TimeLimitSendsTheGodOff() => Lost(8, "wait 51.5", 1);
}
