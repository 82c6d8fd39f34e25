/// <summary>
/// Wingman commands: break and attack, or form on the issuer's wing.
/// </summary>
public enum WingCommOption
{
    BREAK_AND_ATTACK,
    FORM_ON_MY_WING
}
