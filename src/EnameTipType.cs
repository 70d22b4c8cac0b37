/// <summary>
/// Kinds of tip the main screen shows; home: no free tile for a new house.
/// </summary>
public enum EnameTipType
{
    home = 1
}
