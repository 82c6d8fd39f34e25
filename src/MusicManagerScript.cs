/*
 * Plays background music from one AudioSource and picks the next clip whenever the current one
 * ends. Start finds the object tagged Mission, which Update queries.
 */
using UnityEngine;

public class MusicManagerScript : MonoBehaviour {
    public AudioClip combatmusic;
    public AudioClip playergotkillmusic;
    public AudioClip mission_complete_success;
    public AudioClip no_enemies;
    MissionScript mission;
    AudioSource audiosource;

    void Start() {
        audiosource = GetComponent<AudioSource>();
        playClip(combatmusic);
        mission =  GameObject.FindGameObjectWithTag("Mission").GetComponent<MissionScript>();
    }

    void Update() {
        // When idle, the mission-complete clip comes first, then the no-enemies clip if autopilot
        // is available, else combat music.
        if (!audiosource.isPlaying) {
            if (mission.isComplete()) {
                playClip(mission_complete_success);
                return;
            }
            if (mission.canAutoPilot()) {
                playClip(no_enemies);
                return;
            }
            playClip(combatmusic);
        }
    }

    public void onPlayerKilledEnemy() {
        // Cuts off whatever is playing, and Update resumes choosing once it ends.
        playClip(playergotkillmusic);
    }

    void playClip(AudioClip clip) {
        audiosource.Stop();
        audiosource.clip = clip;
        audiosource.Play();
    }
}
