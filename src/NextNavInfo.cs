/*
 * Pairs a nav point's name with its position as a single value.
 */
using UnityEngine;

public struct NextNavInfo
{
    public string navname;
    public Vector3 navposition;
}
