/*
 * Bundles a weapon's name, remaining ammo count and icon sprite for display.
 */
using UnityEngine;

public struct WeaponDisplayInfo
{
    public string name;
    public int ammo_remaining;
    public Sprite icon; 
}
