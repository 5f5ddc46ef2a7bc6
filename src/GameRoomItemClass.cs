/// <summary>
/// Holds one room participant read from a JSON object. User id, name, robot flag and team are read
/// for everyone, while hero, skin and the three skill ids are read only for human players.
/// Afterwards every value sits behind a plain read-write property, so later code can change it
/// without going back to the JSON.
/// </summary>
public class GameRoomItemClass
{
    private int _userId;
    private string _roleName;
    private int _teamId;
    private int _isRobot;
    private int _heroId;
    private int _heroSkinId;
    private int _skillId1;
    private int _skillId2;
    private int _skillId3;

    public GameRoomItemClass(JsonValue _value)
    {
        _userId = _value.Get("UserId").GetInt();
        _roleName = _value.Get("UserName").GetString();
        _isRobot = _value.Get("IsRobot").GetInt();
        _teamId = _value.Get("TeamId").GetInt();

        // Only an IsRobot value of exactly 1 counts as a robot. A robot gets zero for hero, skin
        // and all three skills, and its hero and skill keys are never read.
        if (_isRobot == 1)
        {
            _heroId = 0;
            _heroSkinId = 0;
            _skillId1 = 0;
            _skillId2 = 0;
            _skillId3 = 0;
        }
        else
        {
            _heroId = _value.Get("HeroId").GetInt();

            // A null or empty-string HeroSkinId falls back to the hero id, so a player with HeroId
            // 12 and no skin gets skin 12. Any other value is read as an int.
            if (_value.Get("HeroSkinId").IsNull() || _value.Get("HeroSkinId").GetString() == string.Empty)
            {
                _heroSkinId = _heroId;
            }
            else
            {
                _heroSkinId = _value.Get("HeroSkinId").GetInt();
            }

            _skillId1 = _value.Get("Skill1Id").GetInt();
            _skillId2 = _value.Get("Skill2Id").GetInt();
            _skillId3 = _value.Get("Skill3Id").GetInt();
        }
    }

    public int UserId { get { return _userId; } set { _userId = value; } }
    public string RoleName { get { return _roleName; } set { _roleName = value; } }
    public int TeamId { get { return _teamId; } set { _teamId = value; } }
    public int IsRobot { get { return _isRobot; } set { _isRobot = value; } }
    public int HeroId { get { return _heroId; } set { _heroId = value; } }
    public int HeroSkinId { get { return _heroSkinId; } set { _heroSkinId = value; } }
    public int SkillId1 { get { return _skillId1; } set { _skillId1 = value; } }
    public int SkillId2 { get { return _skillId2; } set { _skillId2 = value; } }
    public int SkillId3 { get { return _skillId3; } set { _skillId3 = value; } }
}
