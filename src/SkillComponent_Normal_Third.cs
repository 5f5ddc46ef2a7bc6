/// <summary>
/// The skills of another client's player: its casts arrive by RPC and play here for the look; the
/// hits are dealt on the owner's client.
/// </summary>
public class SkillComponent_Normal_Third : SkillComponentBase
{
}
