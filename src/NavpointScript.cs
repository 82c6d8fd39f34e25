/*
 * Runs a nav point's enemy waves, taken from its children tagged Wave, one after another. All
 * waves start inactive. activateWaveZero turns the first one on, and Update activates the next
 * once the current wave's script reports complete.
 */
using System.Collections.Generic;
using UnityEngine;

public class NavpointScript : MonoBehaviour {

    public string navpoint_name;
    public float radius;
    private List<GameObject> waves;
    private int currentwave;

    // Start is called before the first frame update
    void Start() {
        waves = new List<GameObject>();
        currentwave = 0;
        foreach (Transform child in transform) {
            GameObject curgame = child.gameObject;
            if (curgame.tag == "Wave") {
                waves.Add(curgame);
            }
        }
        for (int i = 0; i < waves.Count; i++) {
            waves[i].SetActive(false);
        }
    }

    public void deactivateNavPointWaves() {
        for (int i = 0; i < waves.Count; i++) {
            waves[i].SetActive(false);
        }

    }

    public void activateWaveZero(List<GameObject> autopiloters) {
        int firstwave = 0;
        // Autopilot ships are reparented under the first wave; with no waves nothing happens.
        if (firstwave < waves.Count) {
            waves[firstwave].SetActive(true);
            foreach (GameObject x in autopiloters) {
                x.transform.parent = waves[firstwave].transform;
            }
        }
    }

    public bool isComplete() {
        // This is complete only once the last wave is reached and done: with 3 waves, currentwave
        // must be 2.
        return currentwave == waves.Count - 1 && waves[currentwave].GetComponent<WaveScript>().isComplete();
    }

    private void startNextWave() {
        // Stays on the last wave rather than going past the end, so Update keeps checking that
        // wave.
        if (currentwave + 1 >= waves.Count) {
            return;
        }
        currentwave += 1;
        waves[currentwave].SetActive(true);
    }

    // Update is called once per frame
    void Update() {
        WaveScript curwavescript = waves[currentwave].GetComponent<WaveScript>();

        if (curwavescript.isComplete()) {
            startNextWave();
        }
    }

    private void OnDrawGizmosSelected() {
    }

}
