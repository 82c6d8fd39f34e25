/*
 * Each frame, places this camera 15 units from the player's current target, on the side facing the
 * player. It aims the camera at the target using the player's up, so the roll matches; with no
 * target the camera keeps its last pose.
 */
using UnityEngine;

public class TargetCameraScript : MonoBehaviour
{

    public Vector3 offset = new Vector3(-33.0f, 0f, 56.0f);
    private GameObject gamemanager;

    // Use this for initialization
    void Start()
    {
        gamemanager = GameObject.FindGameObjectWithTag("gamemanager");
    }


    // Update is called once per frame
    void LateUpdate()
    {
        GameObject player = gamemanager.GetComponent<GameManagerScript>().getPlayer();
        GameObject target = player.GetComponent<ShipScript>().getTarget();

        if (target != null)
        {
            Vector3 position = target.transform.position;

            Vector3 vector = player.transform.position - target.transform.position;
            vector.Normalize();
            position = position + vector * 15.0f;
            transform.position = position;


            transform.LookAt(target.transform, player.transform.up);
        }
    }
}
