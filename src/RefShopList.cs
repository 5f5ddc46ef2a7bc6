/// <summary>
/// Diamond packs and the remove-ads item of the shop.
/// </summary>
public class RefShopList : RefListBase<ShopData>
{
}
