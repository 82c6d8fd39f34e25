/// <summary>
/// Patrol states: travelling between points, pausing, or rotating.
/// </summary>
internal enum PatrolMode
{
    PATROL_TRAVEL,
    PATROL_PAUSE,
    PATROL_ROTATE
}
