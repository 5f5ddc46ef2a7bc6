/// <summary>
/// One item of RefShopList.
/// </summary>
public class ShopData
{
	public int Id;
	/// <summary>
	/// 1 diamond pack, 2 remove ads.
	/// </summary>
	public int ShopType;
	/// <summary>
	/// Diamonds in the pack.
	/// </summary>
	public int CurrencyCT;
	/// <summary>
	/// Price in real money as shown.
	/// </summary>
	public string Price;
	public int NameId;
}
