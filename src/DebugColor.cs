/// <summary>
/// Eight named colours, with underlying values from 0 (Null) to 7 (Custom_PurplePlus) in the order
/// they are declared.
/// </summary>
public enum DebugColor
{
    Null,
    Red,
    Green,
    Blue,
    Cyan,
    Yellow,
    White,
    Custom_PurplePlus,
}
