/// <summary>
/// Tiers of a gold amount: the value is the tier, each tier is 1000 times the one before, and the
/// lower-cased name is the suffix written after the number ("53.97k"). A has no suffix.
/// </summary>
public enum CurrencyType
{
    A = 1,
    K,
    M,
    B,
    T,
    QA,
    QI,
    SX,
    SP,
    OC,
    NO,
    DC,
}
