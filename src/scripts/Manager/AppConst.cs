/// <summary>
/// Keys below name entries in the GameGlobalFile saved data.
/// </summary>
public static class AppConst
{
    public const string GameGlobalFile = "GameGlobal";

    public const string KeyLevelNow = "LevelNow";
    public const string KeyLanguage = "Language";
    public const string KeySoundBGM = "SoundBGM";
    public const string KeySoundEffect = "SoundEffect";
    public const string KeyGuide = "Guide";
    public const string KeyGetHint = "GetHint";
    public const string KeyTipAD = "TipAD";
    public const string KeyAppraise = "Appraise";
    public const string KeyResultCount = "ResultCount";

    public const bool HideMoreGame = false;
    public const bool HideAppraise = false;

    // Placeholders: the real store addresses and ad ids are not in the repo.
    public const string LikeUrl = "https://example.com/like";
    public const string MoreGameUrl = "https://example.com/moregame";
    public const string ByteDanceAppID = "000000";
    public const string ByteDanceSplashID = "000000001";
    public const string ByteDanceBannerID = "000000002";
    public const string ByteDanceInterID = "000000003";
    public const string ByteDanceRewardVideoID = "000000004";
    public const string UnityAdId = "0000000";
    /// <summary>
    /// Unity Ads placement ids, used only when the ByteDance ad cannot be shown.
    /// </summary>
    public const string UnityInterPlaceId = "video";
    public const string UnityRewardPlaceId = "rewardedVideo";
}
