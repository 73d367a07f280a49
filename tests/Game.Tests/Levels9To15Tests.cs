/*
 * Plays levels 9 to 15 with one winning and one losing script each through PlayerRun's Won and
 * Lost. Several pairs share most of their steps, so the one differing command shows what decides
 * the level.
 */
using static PlayerRun;
using Xunit;

public class Levels9To15Tests
{
    [Fact]
    public void Level9RoosterCrowsAfterTheSkyTurns() => Won(9, "click image_GirlFood; wait 1; drag L9Food image_NormalTree; wait 8; click image_ClickSkySuccess; wait 5; click image_Chicken; wait 8");

    /// <summary>
    /// The same L9Food dropped on go_Tra_MasterInScene instead of image_NormalTree must lose with
    /// achievement 1.
    /// </summary>
    [Fact]
    public void Level9FoodForMasterBindsAll() => Lost(9, "click image_GirlFood; wait 1; drag L9Food go_Tra_MasterInScene; wait 6", 1);

    /// <summary>
    /// Clicking image_SwitchBt2 before the cushion is the one step this script has that the losing
    /// level 10 script lacks.
    /// </summary>
    [Fact]
    public void Level10ClosedDoorAndCushionSavePigsy() => Won(10, "click image_GetBlackbeetle; wait 1; drag L10Blackbeetle image_Girl1; wait 4; click image_SwitchBt2; click image_Cushion; wait 1; drag L10Cushion go_Tra_BrotherHang; wait 0.5; click image_Shear; wait 1; drag L10Shear image_Rope; wait 4");

    /// <summary>
    /// The winning steps without image_SwitchBt2, and a 6 s final wait, must lose with achievement
    /// 2.
    /// </summary>
    [Fact]
    public void Level10OpenDoorLetsTheWolfBack() => Lost(10, "click image_GetBlackbeetle; wait 1; drag L10Blackbeetle image_Girl1; wait 4; click image_Cushion; wait 1; drag L10Cushion go_Tra_BrotherHang; wait 0.5; click image_Shear; wait 1; drag L10Shear image_Rope; wait 6", 2);

    [Fact]
    public void Level11WaterTurnsWukongBack() => Won(11, "click image_Water; wait 1; drag L11ChangeWater image_HorseStand; wait 1; click image_Clothes; wait 2; drag L11Maid go_Tra_Werewolf1; wait 1.5; click image_Sword; wait 1; drag L11Sword image_Werewolf2; wait 2.5; click go_Tra_Key; wait 1; drag L11Key image_Lock; wait 1; click imageChangeWaterInVat; wait 1; drag L11ChangeWater image_WukongInCageTiger; wait 2");

    [Fact]
    public void Level11SwordKillsWukong() => Lost(11, "click image_Sword; wait 1; drag L11Sword image_WukongInCageTiger; wait 4", 2);

    [Fact]
    public void Level12BottleTippedWhileGoldKingLooksDown() => Won(12, "click image_Bush; wait 1; click getSaw; wait 1; drag L12Saw image_CucurbitMount7; wait 8; click getSevenBoy; wait 1; drag L12SevenBoy image_SilverKingAttack1; wait 4; click image_SwitchButton; wait 0.3; click image_Bottle; wait 8");

    [Fact]
    public void Level12SilverKingSucksUpMaster() => Lost(12, "click image_SilverKingStand; wait 5", 1);

    [Fact]
    public void Level13TokenedPrinceCatchesTheFakeKing() => Won(13, "click image_Bottle; wait 1.5; click imageGetPig; wait 1; drag L13Pig image_Well; wait 7; click image_DieKing; wait 2; click image_Token; wait 1; drag L13Token go_Tra_PrinceStaue; wait 1; drag L13King imgae_FakeKing; wait 6");

    [Fact]
    public void Level13TappedFakeKingBindsAll() => Lost(13, "click imgae_FakeKing; wait 5", 1);

    /// <summary>
    /// Clicking image_Weapon as well as image_Lotus leaves the L14LotusAndWeapon item in the bag,
    /// which is dropped on the Red Boy before the band.
    /// </summary>
    [Fact]
    public void Level14BandSubduesRedBoyOnBlades() => Won(14, "click image_Bamboo; wait 1.5; click image_GetBand; click image_Weapon; wait 0.5; click image_Lotus; wait 1.5; drag L14LotusAndWeapon go_Tra_RedBoyStand; wait 2; drag L14Band imageClickSeatRedBoy; wait 3");

    /// <summary>
    /// With only the lotus clicked the bag holds L14Lotus, and the same band drop must lose with
    /// achievement 1.
    /// </summary>
    [Fact]
    public void Level14BandOnPlainLotusBurnsMaster() => Lost(14, "click image_Bamboo; wait 1.5; click image_GetBand; click image_Lotus; wait 1; drag L14Lotus go_Tra_RedBoyStand; wait 1.5; drag L14Band imageClickSeatRedBoy; wait 5", 1);

    [Fact]
    public void Level15LandGodLetsTheDragonFight() => Won(15, "click image_Apple; wait 1; drag L15Apple image_Tree; wait 2.5; click imageGetLandMan; wait 1; drag L15LandMan mountainLeft; wait 10");

    [Fact]
    public void Level15TappedCrocodileFloods() => Lost(15, "click go_Tra_Crocodile; wait 6", 1);
}
