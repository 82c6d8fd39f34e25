/*
 * Holds per-side armor and front and rear shield percentages for a ship.
 */
using UnityEngine;

public struct ShipHealthPercentages {
    public float armorfront;
    public float armorrear;
    public float armorleft;
    public float armorright;

    public float shieldfront;
    public float shieldrear;

    /// <summary>
    /// The text covers only the four armor values and leaves out the shields.
    /// </summary>
    override public string ToString() {
        return "afront " + armorfront.ToString() + "arear" + armorrear.ToString()
            + "aleft" + armorleft.ToString() + "aright " + armorright.ToString();
    }
}
