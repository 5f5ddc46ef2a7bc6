/// <summary>
/// Shared names: currency-flow reasons and PlayerPrefs keys.
/// </summary>
public static class GDConstants
{
    /// <summary>
    /// Reason of the diamonds paid by a normal (ranked) battle.
    /// </summary>
    public const string MethodFlow_NormalBattle = "普通战斗";
    /// <summary>
    /// Normal battles returned from since the last forced interstitial.
    /// </summary>
    public const string PrefsKey_ForceAds_NormalGradeCount = "ForceAds_NormalGradeCount";
}
