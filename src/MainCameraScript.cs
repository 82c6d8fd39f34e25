/*
 * Places the camera each frame from the player ship according to the selected view mode. setPlayer
 * must run before the first LateUpdate, because every mode reads the player and the cockpit views
 * also read the cockpit child found there. setCameraType switches the mode and tells the ship
 * whether to show its cockpit mesh.
 */
using UnityEngine;

public class MainCameraScript : MonoBehaviour {

    CameraEnum cameraenum;
    GameObject player;
    GameObject cockpitlocation;

    // Start is called before the first frame update
    void Start() {
        cameraenum = CameraEnum.CAMERA_FRONT;
    }

    public void setPlayer(GameObject newplayer) {
        player = newplayer;
        // Only direct children are searched, and if several are tagged cockpit the last one found
        // is kept.
        foreach (Transform child in player.transform) {
            if (child.tag == "cockpit") {
                cockpitlocation = child.gameObject;
            }
        }
    }

    public void setCameraType(CameraEnum newcameratype) {
        cameraenum = newcameratype;
        player.GetComponent<ShipScript>().setCockpitMeshEnabled(isShowCockpitMesh());
        // Autopilot places the camera once here; afterwards LateUpdate only turns it toward the
        // ship, so the ship flies past a fixed point.
        if (cameraenum == CameraEnum.CAMERA_AUTOPILOT) {
            startAutopilotCamera();
        }

    }

    private void startAutopilotCamera() {
        transform.position = player.transform.position;
        // The offset scales with the collider bounds' half-diagonal: a half-diagonal of 5 puts the
        // camera 20 units ahead and 10 to the right.
        float playermag = player.GetComponent<Collider>().bounds.extents.magnitude;
        transform.position += player.transform.forward * (playermag * 4);
        transform.position += player.transform.right * (playermag * 2);
        
    }

    // Update is called once per frame
    void LateUpdate() {
        switch (cameraenum) {
            case CameraEnum.CAMERA_FRONT:
                transform.position = cockpitlocation.transform.position;
                transform.rotation = player.transform.rotation;
                break;
            case CameraEnum.CAMERA_LEFT:
                transform.position = cockpitlocation.transform.position;
                transform.rotation = player.transform.rotation;
                // The turn is about world up after copying the ship's rotation, so on a banked
                // ship the side views pivot around the world vertical, not the ship's own up axis.
                transform.Rotate(Vector3.up * -90, Space.World);
                break;
            case CameraEnum.CAMERA_RIGHT:
                transform.position = cockpitlocation.transform.position;
                transform.rotation = player.transform.rotation;
                transform.Rotate(Vector3.up * 90, Space.World);
                break;
            case CameraEnum.CAMERA_REAR:
                transform.position = cockpitlocation.transform.position;
                transform.rotation = player.transform.rotation;
                transform.Rotate(Vector3.up * 180, Space.World);
                break;
            case CameraEnum.CAMERA_CHASE:
                updateChase();
                break;
            case CameraEnum.CAMERA_AUTOPILOT:
                transform.LookAt(player.transform, player.transform.up);
                break;
            default:
                break;
        }

    }

    // Chase camera position is set behind and above the player
    private void updateChase() {
        Vector3 newpos = player.transform.position;

        // Local mesh bounds ignore the ship's scale: with max z 2 and max y 0.5 the camera sits 6
        // units behind and 4 above.
        Bounds b = player.GetComponent<MeshFilter>().mesh.bounds;
        newpos -= player.transform.forward * (b.max.z * 3);
        newpos += player.transform.up * (b.max.y * 8);

        transform.rotation = player.transform.rotation;
        transform.position = newpos;
    }

    /// <summary>
    /// Only the front view shows the cockpit mesh; every other mode hides it.
    /// </summary>
    private bool isShowCockpitMesh() {
        return cameraenum == CameraEnum.CAMERA_FRONT;
    }
}
