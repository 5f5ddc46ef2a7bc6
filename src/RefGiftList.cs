/// <summary>
/// Gift packs.
/// </summary>
public class RefGiftList : RefListBase<GiftData>
{
}
