using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Hands the player to the mission, the main camera and the HUD, and routes the player's input to
/// them.
/// </summary>
public class GameManagerScript : MonoBehaviour
{
    public GameObject player;
    public GameObject hud;
    public GameObject ingamemenu;

    ShipScript playerscript;
    MissionScript mission;
    MainCameraScript maincamera;
    hudscript hudcomponent;
    bool show_comms;

    // Start is called before the first frame update
    void Start()
    {
        playerscript = player.GetComponent<ShipScript>();
        mission = GameObject.FindGameObjectWithTag("Mission").GetComponent<MissionScript>();
        maincamera = Camera.main.GetComponent<MainCameraScript>();
        hudcomponent = hud.GetComponent<hudscript>();

        mission.setPlayer(player);
        maincamera.setPlayer(player);
        hudcomponent.setPlayer(player);
        // The comms menu starts hidden.
        hudcomponent.setShowComms(CommOption.NONE, WingCommOption.BREAK_AND_ATTACK);
    }

    public GameObject getPlayer()
    {
        return player;
    }

    /// <summary>
    /// Input System callbacks fire for started, performed and canceled; a button acts once, on
    /// performed.
    /// </summary>
    bool isPressed(InputAction.CallbackContext obj)
    {
        return !(obj.canceled || obj.phase == InputActionPhase.Started);
    }

    public void onFireEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj)) playerscript.onFireEvent();
    }

    public void onFireMissileEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj)) playerscript.onFireMissileEvent();
    }

    public void onDecoyEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj)) playerscript.onDecoyEvent();
    }

    // Values pass on every phase, so a released control hands on zero.
    public void onSteerEvent(InputAction.CallbackContext obj)
    {
        playerscript.onSteerEvent(obj.ReadValue<Vector2>());
    }

    public void onRollEvent(InputAction.CallbackContext obj)
    {
        playerscript.onRollEvent(obj.ReadValue<float>());
    }

    public void onThrottleEvent(InputAction.CallbackContext obj)
    {
        playerscript.onThrottleEvent(obj.ReadValue<float>());
    }

    // Burns while held: on when pressed, off when released.
    public void onAfterburnerEvent(InputAction.CallbackContext obj)
    {
        if (obj.canceled) playerscript.setAfterBurner(false);
        else if (isPressed(obj)) playerscript.setAfterBurner(true);
    }

    public void onNextGunEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj)) playerscript.nextGun();
    }

    public void onFullGunsEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj)) playerscript.fullGuns();
    }

    public void onNextMissileEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj)) playerscript.nextMissile();
    }

    public void onNextTargetEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj)) playerscript.nextTarget();
    }

    public void onMaxSpeedEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj)) playerscript.setMaxSpeeds();
    }

    public void onFrontViewEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj)) maincamera.setCameraType(CameraEnum.CAMERA_FRONT);
    }

    public void onLeftViewEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj)) maincamera.setCameraType(CameraEnum.CAMERA_LEFT);
    }

    public void onRightViewEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj)) maincamera.setCameraType(CameraEnum.CAMERA_RIGHT);
    }

    public void onRearViewEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj)) maincamera.setCameraType(CameraEnum.CAMERA_REAR);
    }

    public void onChaseViewEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj)) maincamera.setCameraType(CameraEnum.CAMERA_CHASE);
    }

    public void onNextNavEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj)) mission.nextDesiredNavPoint();
    }

    // Autopilot flies the wing to the selected nav only once the current one is cleared.
    public void onAutopilotEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj) && mission.canAutoPilot())
        {
            mission.movePlayerWingToNextNavPoint();
            maincamera.setCameraType(CameraEnum.CAMERA_AUTOPILOT);
        }
    }

    public void onDamageReportEvent(InputAction.CallbackContext obj)
    {
        if (isPressed(obj)) hudcomponent.toggleShowDamageReport();
    }

    /// <summary>
    /// Shows the comms menu for the current target: taunt an enemy, ask a friendly capital ship
    /// for landing, ask any other for status. Pressed again, it hides the menu.
    /// </summary>
    public void onCommsEvent(InputAction.CallbackContext obj)
    {
        if (!isPressed(obj)) return;

        show_comms = !show_comms;
        CommOption option = CommOption.NONE;
        if (show_comms)
        {
            option = CommOption.ASK_STATUS;
            GameObject target = playerscript.getTarget();
            if (target != null)
            {
                ShipScript targetscript = target.GetComponent<ShipScript>();
                if (targetscript.alignment == Alignment.ALIGN_ENEMY)
                {
                    option = CommOption.TAUNT;
                }
                else if (targetscript.alignment == Alignment.ALIGN_FRIENDLY && targetscript.isCapShip)
                {
                    option = CommOption.REQUEST_LANDING;
                }
            }
        }
        hudcomponent.setShowComms(option, WingCommOption.BREAK_AND_ATTACK);
    }

    // The in-game menu's Return sets time running again.
    public void onMenuEvent(InputAction.CallbackContext obj)
    {
        if (!isPressed(obj)) return;

        ingamemenu.SetActive(true);
        Time.timeScale = 0;
    }
}
