/*
 * At start, activates the direct child whose name equals shipname and deactivates every other
 * child.
 */
using UnityEngine;

public class CutsceneShipSwitcher : MonoBehaviour
{
    public static string cutscene_ship;

	public string shipname;

    void Start()
    {
		foreach (Transform ship in transform) {
			if (ship.name == shipname) {
				ship.gameObject.SetActive (true);
			} else {
				ship.gameObject.SetActive (false);
			}
		}
    }

	void Update() {
	}
}
