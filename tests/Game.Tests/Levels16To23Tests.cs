/*
 * Plays levels 16 to 23, each in its own player process, through PlayerRun's static helpers, with
 * at least one winning and one losing script per level. Won checks the cleared result, the level's
 * A0 achievement and the advanced level in the save. Lost checks the failed result, that only the
 * named achievement was saved and that the level did not advance. The wait values decide where
 * each step lands against the level's timed events.
 */
using static PlayerRun;
using Xunit;

public class Levels16To23Tests
{
    // Level16 up to the open right door, and up to the third god: the rain starts 0.3 s after the kettle lands.
    const string L16RightDoor = "click image_CloundSkyRight; wait 1.2; click image_GetOpener; wait 0.6; drag L16Opener image_RightDoor; wait 1";
    /// <summary>
    /// Builds on L16RightDoor, so both level 16 scripts share one opening; the winning and losing
    /// tests differ only in what follows the kettle drag.
    /// </summary>
    const string L16Gods = L16RightDoor + "; click image_GetCD; wait 0.6; click image_ClickRadio; wait 1.5; drag L16RadioLoud image_SetRadio; wait 0.5; click image_GetKey; wait 0.6; drag L16Key image_LeftDoor; wait 1; click image_GetFan; wait 0.6; drag L16Fan image_SetFan; wait 0.5; click image_GetKettle; wait 0.6; drag L16Kettle image_SetKettle";

    [Fact]
    public void Level16RadioTakenGivenBackThenLoudWithTheCD()
    {
        // Splitting on "> show" puts the text before the first show in o[0], the first show's
        // output in o[1] and the second's in o[2].
        var o = Level(16, L16RightDoor + "; click image_ClickRadio; wait 1; drag L16Radio image_ReturnRadio; wait 1; show; click image_ClickRadio; wait 1; click image_GetCD; wait 1.5; show").Out.Split("> show");
        Assert.Contains("image_ClickRadio", o[1]);
        // The trailing newline keeps L16RadioLoud from matching, so this checks that the plain
        // radio is not listed once it was given back.
        Assert.DoesNotContain("L16Radio\n", o[1]);
        Assert.Contains("L16RadioLoud", o[2]);
        Assert.DoesNotContain("L16Radio\n", o[2]);
    }

    [Fact]
    public void Level16RainStoppedInTimeShowsTheSpecial() => Assert.Contains("    Special0", Won(16, L16Gods + "; wait 3; click image_ClickStopRain; wait 2"));

    [Fact]
    public void Level16RainNotStoppedDrownsAll() => Lost(16, L16Gods + "; wait 12", 2);

    [Fact]
    public void Level17RattanBasketThroughTheIce() => Won(17, "click image_GetRake; wait 0.6; drag L17Rake image_IceSurface; wait 1.5; click image_GetRattan; wait 0.6; drag L17Rattan image_NormalGod; wait 1; drag L17GoodBasket image_IceSurface; wait 12");

    [Fact]
    public void Level17WukongFallsThroughTheIce() => Lost(17, "click wukongStandMask; wait 6", 2);

    [Fact]
    public void Level18BoyCallsTheImmortal() => Won(18, "click image_GetBadBall; wait 0.6; drag L18BadBall image_WaterVat; wait 1; drag L18GoodBall go_Tra_BoySleep; wait 1; click image_GetPhone; wait 0.6; drag L18Phone image_BoyStand; wait 5; click image_GetGodMaster; wait 0.6; drag L18GodMaster go_Tra_Monster; wait 6");

    [Fact]
    public void Level18DirtyBallHurtsTheBoy() => Lost(18, "click image_GetBadBall; wait 0.6; drag L18BadBall go_Tra_BoySleep; wait 4", 1);

    [Fact]
    public void Level19ShopChickenAndCloudWithStepHint()
    {
        // Starts from a save with KeyAppraise set and runs with --ads-ready, so confirming
        // Btn_Help with Btn_CWYes opens the hint that the single show in the script prints.
        var o = Won(19, "click image_ClickBasket; wait 0.6; click image_ClickBasket; wait 4; click image_ClickClound; wait 1.2; click image_ClickClound; wait 1.2; click Btn_Help; click Btn_CWYes; show; click Btn_HintClose; click image_getChicken; wait 0.6; click image_ClickClound2; wait 0.6; drag L19Chicken image_ClickCloundFight2; wait 0.5; drag L19Clound image_ClickWukong1; wait 4",
            SaveWith(AppConst.KeyLevelNow, "19", AppConst.KeyAppraise, "True"), "--ads-ready");
        Assert.Contains("HintText \"Pick up the chicken, then tap the cloud once more to take it.\"", o);
    }

    /// <summary>
    /// A null achievement requires that no L19A key was saved at all; the basket tap after 23.1 s
    /// must be refused.
    /// </summary>
    [Fact]
    public void Level19BasketClosesAt23sAndScorpionWins() => Assert.Contains("refused: image_ClickBasket", Lost(19, "wait 23.1; click image_ClickBasket; wait 4", null));

    [Fact]
    public void Level20ThrownWrenchThenBowlAndBall() => Won(20, "click go_Tra_CloundFight; wait 1.2; click go_Tra_Wrench; wait 0.6; drag L20Wrench image_ClickMaster1; wait 1; click image_GetPig; wait 0.6; drag L20Pig image_GoHeaven; wait 1.5; click image_GoldBowl; wait 0.6; drag L20GoldBowl image_SetGoldBowl; wait 0.5; click image_ClickFearFakeWukong; wait 2.2; click image_Ball; wait 0.6; drag L20Ball image_ClickWukongFaint3; wait 3");

    /// <summary>
    /// Dragging L20Wrench a second time, onto image_ClickWukongFaint1, must lose with achievement
    /// 1.
    /// </summary>
    [Fact]
    public void Level20SecondWrenchKillsFaintedWukong() => Lost(20, "wait 3.5; click go_Tra_CloundFight; wait 1.2; click go_Tra_Wrench; click go_Tra_Wrench2; wait 0.6; drag L20Wrench image_ClickMaster1; wait 1; drag L20Wrench image_ClickWukongFaint1; wait 4", 1);

    [Fact]
    public void Level21PearlThenFanPutsOutTheFire() => Won(21, "click image_GetGod; wait 0.6; drag L21God image_Mountain; wait 0.5; click image_GetBead; wait 0.6; drag L21Bead beadFlyPoint; wait 0.5; click image_GetRedBoy; wait 0.6; drag L21RedBoy image_PrincessNormal; wait 2.3; click image_GetFan; wait 0.6; drag L21Fan image_Mountain; wait 4");

    [Fact]
    public void Level21TornadoWithoutPearl() => Lost(21, "click image_GetRedBoy; wait 0.6; drag L21RedBoy image_PrincessNormal; wait 7", 2);

    [Fact]
    public void Level22WukongInTheMelonStopsTheMonster() => Won(22, "click image_GetSpiritStick; wait 0.6; drag L22SpiritStick image_HorseStand; wait 0.5; click image_MyLittlePony; wait 0.6; drag L22MyLittlePony image_GoldCover1; wait 1; click image_WukongStand; click image_GetTimeCloth; wait 0.6; drag L22TimeCloth image_WatermelonSmall; wait 0.5; click image_TimeCloth; wait 0.2; drag L22Wukong image_WatermelonDead; wait 8");

    /// <summary>
    /// With no input at all, 34 s later the level must be lost with achievement 2.
    /// </summary>
    [Fact]
    public void Level22MonsterPathEndsTheLevel() => Lost(22, "wait 34", 2);

    [Fact]
    public void Level23RoosterFeatherBeatsTheCentipede() => Won(23, "click image_GetPig; wait 0.6; drag L23Pig image_Chicken1; wait 3; click image_Feather2; wait 0.6; click go_AngryFire; wait 0.6; drag L23AngryFire image_Cave; wait 3.2; drag L23Feather image_ClickScolopendra1; wait 4");

    [Fact]
    public void Level23RageBurnsWukong() => Lost(23, "click go_AngryFire; wait 0.6; drag L23AngryFire image_WukongInit; wait 4", 1);
}
