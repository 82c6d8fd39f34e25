using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;


public class TakeoffTimelineScript : MonoBehaviour {
    PlayableDirector director;

	// Use this for initialization
	void Start () {
        director = GetComponent<PlayableDirector>();
        // Any stop of the director, including reaching the end of the timeline, loads the mission
        // scene.
        director.stopped += OnPlayableDirectorStopped;
    }
	
    void OnPlayableDirectorStopped(PlayableDirector aDirector)
    {
        SceneManager.LoadScene("MissionDemo1");
    }

    // Update is called once per frame
    void Update () {
	
	}

}
