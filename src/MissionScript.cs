/*
 * Tracks a mission as a list of nav point children, holding both the nav point the player is at
 * and the one chosen as the autopilot destination. Start gathers the nav points and activates the
 * first wave of the first one. The player must be given through setPlayer before autopilot moves
 * it. The mission counts as complete only when every nav point reports complete.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionScript : MonoBehaviour {

    public string mission_name;
    public GameObject landingship;
    private List<GameObject> navpoints;
    private int current_navpoint_index;
    private int next_desired_navpoint_index;

    private GameObject player;

    // Start is called before the first frame update
    void Start() {
        current_navpoint_index = 0;
        navpoints = new List<GameObject>();
        // Only direct children tagged NavPoint are kept, in hierarchy order.
        foreach (Transform child in transform) {
            GameObject curgame = child.gameObject;
            if (curgame.tag == "NavPoint") {
                navpoints.Add(curgame);
            }
        }

        // holding pattern?
        if (navpoints.Count < 2) {
            // With one nav point the destination equals the current index, so canAutoPilot stays
            // false; index 0 is read below, so at least one nav point must exist.
            next_desired_navpoint_index = 0;
        } else {
            next_desired_navpoint_index = 1;
        }

        navpoints[0].GetComponent<NavpointScript>().activateWaveZero(new List<GameObject>());
    }

    public bool isComplete() {
        foreach (GameObject curnav in navpoints) {
            if (!curnav.GetComponent<NavpointScript>().isComplete()) {
                return false;
            }
        }
        return true;
    }

    public void setPlayer(GameObject newplayer) {
        player = newplayer;
    }

    public GameObject getPlayer() {
        return player;
    }

    /// <summary>
    /// Cycles through destinations and wraps to 0: with 3 nav points, 2 becomes 0.
    /// </summary>
    public void nextDesiredNavPoint() {
        next_desired_navpoint_index += 1;
        if (next_desired_navpoint_index >= navpoints.Count) {
            next_desired_navpoint_index = 0;
        }
    }

    public NextNavInfo getNextNavInfo() {
        NextNavInfo retval;
        GameObject nextnavpoint = navpoints[next_desired_navpoint_index];
        retval.navname = nextnavpoint.GetComponent<NavpointScript>().navpoint_name;
        retval.navposition = nextnavpoint.transform.position;
        return retval;
    }

    public void movePlayerWingToNextNavPoint() {
        // The old nav point's waves are shut off first; then the player is reparented under the
        // new nav point's first wave, its target is cleared, and it is moved to that nav point's
        // position.
        navpoints[current_navpoint_index].GetComponent<NavpointScript>().deactivateNavPointWaves();
        player.SetActive(true);
        current_navpoint_index = next_desired_navpoint_index;
        NavpointScript curnav = navpoints[current_navpoint_index].GetComponent<NavpointScript>();
        List<GameObject> autopiloters = new List<GameObject>();
        autopiloters.Add(player);
        player.GetComponent<ShipScript>().target = null;
        curnav.activateWaveZero(autopiloters);
        player.transform.position = navpoints[current_navpoint_index].transform.position;
    }

    public bool canAutoPilot() {
        // Autopilot needs the current nav point finished and a destination that differs from it.
        return navpoints[current_navpoint_index].GetComponent<NavpointScript>().isComplete()
            && !(next_desired_navpoint_index == current_navpoint_index);
    }

    // Update is called once per frame
    void Update() {

    }
}
