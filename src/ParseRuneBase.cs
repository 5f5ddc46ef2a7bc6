using System.Globalization;
using System.Text;

/// <summary>
/// Base of the rune parsers: each turns a rune skill (RuneSkillData) into a SkillMain whose
/// sub-skills carry a script of commands (see SubSkillBase). The Parse* helpers append the lines
/// that most recipes share: the start effect, the cast sound, the attack animation and the cast
/// effect.
/// </summary>
public abstract class ParseRuneBase
{
    /// <summary>
    /// The caster of the skill being built; recipes put it in front of their sub-skill ids.
    /// </summary>
    protected string _ownerId;

    public abstract SkillMain GetSkillMain(string ownerId, RuneSkillData runeSkillData);

    /// <summary>
    /// The start effect: the projectile at its offset, free, living as long as its flight.
    /// </summary>
    protected virtual void ParseStartFx(StringBuilder strBuilder, RuneSkillData dt)
    {
        strBuilder.Append("PlayStartFx(100, " + ToText(dt.RuneFxData.FxDelay) + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + ToText(dt.FxScale) + ");\n");
    }

    /// <summary>
    /// The cast sound, played with the start effect; nothing when the rune has none.
    /// </summary>
    protected void ParseSound(StringBuilder strBuilder, RuneFxData fxData)
    {
        if (!string.IsNullOrEmpty(fxData.FxSound))
        {
            strBuilder.Append("PlaySound(100, " + ToText(fxData.FxDelay) + ", , , , " + fxData.FxSound + ", 1, 1);\n");
        }
    }

    /// <summary>
    /// The caster's attack animation at the start of the cast; nothing when the rune has none.
    /// </summary>
    protected void ParseAnimation(StringBuilder strBuilder, RuneFxData fxData)
    {
        if (fxData.Animation > 0)
        {
            strBuilder.Append("PlayAnimation(100, 0, , , , " + fxData.Animation + ");\n");
        }
    }

    /// <summary>
    /// For one shot of a volley (shotIndex from 1): only the first shot plays the animation, so a
    /// volley swings once.
    /// </summary>
    protected void ParseAnimation(StringBuilder strBuilder, RuneFxData fxData, int shotIndex)
    {
        if (shotIndex == 1)
        {
            ParseAnimation(strBuilder, fxData);
        }
    }

    /// <summary>
    /// The cast effect on the caster's hand for half a second; nothing when the rune has none.
    /// </summary>
    protected void ParseCastFx(StringBuilder strBuilder, RuneSkillData dt)
    {
        if (!string.IsNullOrEmpty(dt.RuneFxData.CastFx))
        {
            strBuilder.Append("PlayFxAtAtkPos(100, 0, , , , " + dt.RuneFxData.CastFx + ", " + dt.RuneFxData.Position + ", 1, 0.5, 0);\n");
        }
    }

    private static string ToText(float value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
}
