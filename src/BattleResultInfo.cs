/// <summary>
/// One player's match result as the result windows read it: the final place and the kills.
/// </summary>
public class BattleResultInfo
{
    public int battleRank;
    public int battleKillNum;

    public BattleResultInfo(int rank, PlayerPrivateData ppData)
    {
        battleRank = rank;
        battleKillNum = ppData.ScoreArray[0];
    }
}
