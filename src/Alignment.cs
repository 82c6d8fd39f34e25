/// <summary>
/// The side a ship or comm line belongs to: friendly, enemy or neutral.
/// </summary>
public enum Alignment
{
    ALIGN_FRIENDLY,
    ALIGN_ENEMY,
    ALIGN_NEUTRAL
} 
