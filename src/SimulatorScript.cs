using UnityEngine;
using UnityEngine.SceneManagement;


public class SimulatorScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {        
    }

    public void onStartButtonClick() {
        // The scene must be in the build settings or the load fails.
        SceneManager.LoadScene("MissionDemo1");
    }
}
