/*
 * Plays levels 24 to 30 from saves that both reach the level and have hints unlocked, so Btn_Help
 * opens a hint page with no confirmation step. The local Won and Lost wrap PlayerRun's versions
 * with that save. Hint texts are read from the show inside the Hint script. The level 30 script
 * also drives the ending and the menu shown after the last level.
 */
using System.Linq;
using static PlayerRun;
using Xunit;

public class Levels24To30Tests
{
    // A save that reaches level n with hints unlocked.
    static string Hinted(int n) => SaveWith(AppConst.KeyLevelNow, n.ToString(), AppConst.KeyGetHint, "True");
    /// <summary>
    /// These local methods hide the statically imported ones of the same name, so they call
    /// PlayerRun explicitly; an unqualified call would recurse into itself.
    /// </summary>
    static string Won(int n, string commands) => PlayerRun.Won(n, commands, Hinted(n));
    static void Lost(int n, string commands, int achievement) => PlayerRun.Lost(n, commands, achievement, Hinted(n));

    /// <summary>
    /// Opens the hint, prints it with show and closes it so play can go on; no Btn_CWYes is needed
    /// because Hinted saves KeyGetHint.
    /// </summary>
    const string Hint = "click Btn_Help; show; click Btn_HintClose";
    /// <summary>
    /// The show after the 31 s wait captures the ending text that the level 30 test checks; Won
    /// then appends its own show for the result after Btn_Finish.
    /// </summary>
    const string Level30Win = "click image_GodList; wait 8.5; click image_GodList; wait 0.6; drag L30GodList image_WukongStand; wait 31; show; wait 7; click Btn_Finish; wait 1";

    [Fact]
    public void Level24PhotoToTheGodsThenBottleInTime() => Won(24, "click image_MobilePhone; wait 0.6; click L24MobilePhone; click image_PhotoMonster; wait 1; click image_OpenPhone; click image_GodReturn; wait 0.5; drag L24AnimalPhoto image_PhotoCase; wait 4.3; click image_BottleDrop; wait 0.6; drag L24Bottle go_Tra_Monster; wait 4");

    [Fact]
    public void Level24LikeAngersTheGod() => Lost(24, "click image_OpenPhone; click image_GoodButton; wait 6", 1);

    [Fact]
    public void Level25CustomersFillShopsThenOpenerOpensLock()
    {
        // Each code is a name plus a one-digit suffix: "Rice1" gives "click image_RiceCustomer1;
        // wait 0.6; drag L25RiceCustomer image_SetRiceCustormer; wait 1.5; ", with c[..^1]
        // dropping the digit and c[^1] keeping it. Each piece ends in "; ", so Hint can follow
        // directly.
        var deliveries = string.Concat(new[] { "Rice1", "Flour2", "Rice3", "Flour4", "Rice5", "Flour6" }.Select(c =>
            $"click image_{c[..^1]}Customer{c[^1]}; wait 0.6; drag L25{c[..^1]}Customer image_Set{c[..^1]}Custormer; wait 1.5; "));
        var o = Won(25, "click image_RiceMountain; click image_FlourMountain; wait 0.6; drag L25RiceMountain image_RiceShopEmpty; drag L25FlourMountain image_FlourShopEmpty; wait 0.5; "
            + Hint + "; " + deliveries + Hint + "; click image_GetOpenerHead; click image_GetOpenerTail; wait 1.2; drag L25Opener image_LockBody; wait 5");
        // Each sentence is searched for in the whole output, so the checks only need each hint to
        // have appeared at one of the two Hint shows.
        Assert.Contains("\"Pick up the customers in the bubbles.\"", o);
        Assert.Contains("\"Pick up the opener's head and tail, then open the lock with the opener.\"", o);
    }

    [Fact]
    public void Level25FlourToTheDogLoses() => Lost(25, "click image_FlourMountain; wait 0.6; drag L25FlourMountain image_DogNormal; wait 4", 2);

    [Fact]
    public void Level26TrapMeatAndNoSmokeWin() => Won(26, "click image_Carrot; wait 0.6; drag L26Carrot image_RabbitCrazy; click image_RabbitCage; click image_TrapPole; wait 0.6; drag L26RabbitTrap image_SetTrap; click image_Rake; wait 0.6; drag L26Rake rakeHitPoint; click go_Tra_CloundInSkyLeft; wait 1.1; drag L26RabbitScarf image_ClickWindGod; wait 1; click image_GetMonsterMeat; wait 0.6; drag L26MonsterMeat image_SetMonsterMeat; wait 1.5; drag L26MonsterMeat image_SetMonsterMeat; wait 7");

    [Fact]
    public void Level26TappingTheSnakeLoses() => Lost(26, "click image_SnakeNormal; wait 3", 1);

    [Fact]
    public void Level27PrincessForTheGuard() => Won(27, "click image_GoldCoin; wait 0.6; drag L27GoldCoin image_Pedlar; wait 1; drag L27Carrot go_Tra_CarrotPoint; wait 4; click image_Key; click go_Tra_RabbitFaint; wait 0.6; drag L27RabbitSoldier image_TrapBoard; wait 1.5; drag L27Key image_SetKey; wait 1; click image_PrincessStand; wait 0.6; drag L27Princess image_RabbitQueueHand; wait 5");

    [Fact]
    public void Level27TappingTheGuardLoses() => Lost(27, "click image_RabbitQueue1; wait 7", 1);

    [Fact]
    public void Level28ThreeSoulsHealTheLandlord()
    {
        var o = Won(28, "click image_Chalk; click image_Fork; click image_TriangularFork; click image_DeathNote; wait 0.6; drag L28Chalk chalkFlyPoint; drag L28Fork go_Tra_MonsterHorse; drag L28TriangularFork go_Tra_MonsterCow; drag L28DeathNote go_Tra_Yama; wait 2; "
            + Hint + "; click image_GetDarkSoul1; click image_GetDarkSoul2; click image_GetDarkSoul3; wait 0.6; " + Hint + "; drag L28DarkSoul1 image_LandlordOnFloor; wait 0.5; drag L28DarkSoul2 image_LandlordBody; drag L28DarkSoul3 image_LandlordBody; wait 0.5; "
            + Hint + "; click image_LandlordStand; wait 0.6; drag L28HealthyLandlord go_Tra_Crowd2; wait 3");
        // Keeps only the HintText lines, trimmed of the show output's indentation, in the order
        // the three Hint shows printed them.
        var hints = o.Split('\n').Where(l => l.Contains("HintText")).Select(l => l.Trim());
        // Assert.Equal compares the sequences in order, so each Hint show must print exactly one
        // HintText line and the page must follow the level's progress.
        Assert.Equal(new[] { "Collect the three dark souls.", "Give one dark soul to the landlord lying on the floor.", "Take the healthy landlord and give him to the crowd." }.Select(h => $"HintText \"{h}\""), hints);
    }

    [Fact]
    public void Level28TridentAtTheCrowdLoses() => Lost(28, "click image_TriangularFork; wait 0.6; drag L28TriangularFork go_Tra_Crowd2; wait 6", 1);

    [Fact]
    public void Level29PayAndBowlWhileTheCameraLooksAway() => Won(29, "click image_Bowl; click image_MobilePhone; wait 0.6; click image_CameraLook; drag L29MobilePhone flyMobbilePoint; wait 2; drag L29Bowl image_SetBowlForTwo2; wait 1; click image_RealBook; wait 2");

    [Fact]
    public void Level29CameraSeesTheBowl() => Lost(29, "click image_Bowl; wait 0.6; click L29Bowl; click image_SetBowl; wait 4", 1);

    [Fact]
    public void Level30IntroLocksInputThenEndingAndSpecialResult()
    {
        var o = Won(30, Level30Win);
        // Some command in Level30Win must be refused while the intro blocks input.
        Assert.Contains("refused: input is blocked", o);
        Assert.Contains("text1_2 \"The journey to the west is complete!\"", o);
        // Slicing from "Level Cleared!" requires Special1 in the result output rather than
        // anywhere earlier.
        Assert.Contains("Special1", o[o.IndexOf("Level Cleared!")..]);
    }

    [Fact]
    public void Level30TappingWuTianLoses() => Lost(30, "wait 8.5; click image_WuTianCatch; wait 5", 1);

    [Fact]
    public void AfterTheLastLevelTheMenuShowsGameFinish()
    {
        // Level is used rather than Won, so the script ends on Btn_Start with no extra show, and
        // only the text after the last Btn_Finish is treated as the menu.
        var o = Level(30, Level30Win + "; click Btn_Next; show; click Btn_Next; show; click Btn_Start", Hinted(30)).Out;
        // The last echoed Btn_Finish marks where the level ends, so menu holds only what was
        // printed after it.
        var menu = o[o.LastIndexOf("> click Btn_Finish")..];
        Assert.Contains("LevelNameText \"Level 31\"", menu);
        // No L30 entry may be listed once the last level is done.
        Assert.DoesNotContain("  L30\n", menu);
        Assert.Contains("LevelNameText \"All levels cleared. More coming soon!\"", menu);
        Assert.Contains("OpenURL: " + AppConst.MoreGameUrl, menu);
    }
}
