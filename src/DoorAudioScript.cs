using UnityEngine;

public class DoorAudioScript : MonoBehaviour {

    private AudioSource audio;

    // Start is called before the first frame update
    void Start() {
        audio = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Plays for any collider entering the trigger, not just the player.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        audio.Play();
    }
}
