/// <summary>
/// Sectors of the lottery wheel with their weights out of 1000.
/// </summary>
public class RefLotteryList : RefListBase<LotteryData>
{
}
