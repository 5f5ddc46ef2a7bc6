/// <summary>
/// Kinds of egg the gift thrower puts on the merge board.
/// </summary>
public enum GiftBoxType
{
    CustomGift,
    VideoGift,
    ShopGift,
    FreeGift,
}
