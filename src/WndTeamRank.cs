/// <summary>
/// One row of the team ranking on a team map.
/// </summary>
public class WndTeamRank : BaseMono
{
}
