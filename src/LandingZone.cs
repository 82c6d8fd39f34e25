using UnityEngine;
using UnityEngine.SceneManagement;

public class LandingZone : MonoBehaviour {

	// Use this for initialization
    private MissionScript mission;
    private GameObject parentship;
    private bool playerinside;

    void Start () {
        // Requires an object tagged Mission in the scene.
        mission = GameObject.FindGameObjectWithTag("Mission").GetComponent<MissionScript>();
        playerinside = false;
	}
	
	// Update is called once per frame
	void Update () {
        // Check if player is inside landing zone and all waves are complete
        if (mission.isComplete() && playerinside) {
            // Checked every frame, so a player already waiting inside lands as soon as the mission
            // completes.
            SceneManager.LoadScene("LandingCutscene");
        }
	}

    private void OnTriggerEnter(Collider other) {
        // Matches only the object registered through MissionScript.setPlayer.
        GameObject player = mission.getPlayer();
        if (other.gameObject == player) {
            Debug.Log("Player in landing zone");
            playerinside = true;
        }
    }

    private void OnTriggerExit(Collider other) {
        GameObject player = mission.getPlayer();
        if (other.gameObject == player) {
            Debug.Log("Player left landing zone");
            playerinside = false;
        }
    }

}
