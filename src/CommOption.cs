/// <summary>
/// Communication options: taunt, status query, landing request, or NONE.
/// </summary>
public enum CommOption
{
    TAUNT,
    ASK_STATUS,
    REQUEST_LANDING,
    NONE
}
