using UnityEngine;

public class SpaceBackgroundCameraScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Copies only rotation, so the background turns with the main camera but never moves with
        // it.
        Camera maincamera = Camera.main;
        transform.rotation = maincamera.transform.rotation;
    }
}
