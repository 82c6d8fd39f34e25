using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lines one ship can say on the comms: friendly fire, ejecting and dying.
/// </summary>
public class Comms : MonoBehaviour
{
    public List<CommLine> friendlyfire_lines = new List<CommLine>();
    public List<CommLine> eject_lines = new List<CommLine>();
    public List<CommLine> dead_lines = new List<CommLine>();

    public CommLine getFriendlyFireLine()
    {
        return getLine(friendlyfire_lines);
    }

    public CommLine getEjectLine()
    {
        return getLine(eject_lines);
    }

    public CommLine getDeadLine()
    {
        return getLine(dead_lines);
    }

    /// <summary>
    /// A random line of the list, or an empty line when the ship has none.
    /// </summary>
    CommLine getLine(List<CommLine> lines)
    {
        if (lines.Count == 0)
        {
            return new CommLine();
        }
        return lines[Random.Range(0, lines.Count)];
    }
}
