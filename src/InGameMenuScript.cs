using UnityEngine;

public class InGameMenuScript : MonoBehaviour {

    public GameObject keysmenu;
    // Start is called before the first frame update
    void Start() {
        // The keys panel starts hidden, and this script never hides it again once shown.
        keysmenu.SetActive(false);
    }

    // Update is called once per frame
    void Update() {

    }

    public void onReturnButtonClick() {

        gameObject.SetActive(false);
                Time.timeScale = 1; // free up time for game play
    }

    public void onShowKeysButtonClick() {
        keysmenu.SetActive(true);

    }

    public void onQuitButtonClick()  {
        // Application.Quit does nothing in the editor, so the log confirms the click.
        Debug.Log("quit");
        Application.Quit();
    }
}
