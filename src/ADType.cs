/// <summary>
/// Rewarded-video placements.
/// </summary>
public enum ADType
{
    NONE,
    NO_1, NO_2, NO_3, NO_4, NO_5, NO_6, NO_7, NO_8, NO_9, NO_10,
    NO_11, NO_12, NO_13, NO_14, NO_15, NO_16, NO_17, NO_18, NO_19, NO_20,
    NO_23,
}

/// <summary>
/// Interstitial placements.
/// </summary>
public enum IttADType
{
    NO_1,
    NO_2,
}
