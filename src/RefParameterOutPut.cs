/// <summary>
/// Skill ids the skill code handles by name (case labels, so constants).
/// </summary>
public static class RefParameterOutPut
{
    public const int SKILL_ID_1001 = 1001;
    public const int SKILL_ID_1002 = 1002;
    public const int SKILL_ID_1003 = 1003;
    public const int SKILL_ID_2001 = 2001;
    public const int SKILL_ID_2003 = 2003;
    public const int SKILL_ID_2102 = 2102;
    public const int SKILL_ID_2103 = 2103;
    public const int SKILL_ID_3002 = 3002;
    public const int SKILL_ID_3101 = 3101;
    public const int SKILL_ID_3102 = 3102;
    public const int SKILL_ID_3103 = 3103;
    public const int SKILL_ID_4003 = 4003;
    public const int SKILL_ID_4007 = 4007;
    public const int SKILL_ID_4008 = 4008;
    public const int SKILL_ID_4101 = 4101;
    public const int SKILL_ID_6004 = 6004;
    public const int SKILL_ID_6007 = 6007;
    public const int SKILL_ID_6103 = 6103;
    public const int SKILL_ID_6107 = 6107;
    public const int SKILL_ID_6108 = 6108;
    public const int SKILL_ID_7001 = 7001;
    public const int SKILL_ID_7002 = 7002;
    public const int SKILL_ID_7003 = 7003;
    public const int SKILL_ID_7004 = 7004;
    public const int SKILL_ID_9001 = 9001;
    /// <summary>
    /// Hero passive of the mechanic: more skill damage the less health is left.
    /// </summary>
    public const int SKILL_ID_80001 = 80001;
}
