/*
 * Drives the cockpit HUD canvas. Start caches named child objects once, and LateUpdate refreshes
 * every readout each frame from the player's ShipScript and the MissionScript on the object tagged
 * "Mission". setPlayer has to run before the first LateUpdate, which reads playerscript without a
 * check. onCommLineChange, setShowComms and toggleShowDamageReport only store state from outside;
 * LateUpdate then renders it through updateComms, updateCommsMenu and updateDamageReport. Target
 * readouts cover the ship panel, the distance and name text, and screen brackets built from the
 * target's renderer bounds.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Video;

public class hudscript : MonoBehaviour
{
    /// <summary>
    /// The video widgets are always shown or hidden together, by onCommLineChange and at the end of
    /// Start.
    /// </summary>
    GameObject videoobject;
    GameObject videobackground;
    GameObject videotextobject;

    GameObject video_decor_left;
    GameObject video_decor_right;

    VideoPlayer videoplayer;
    TextMeshProUGUI video_text;

    TextMeshProUGUI comm_text;
    TextMeshProUGUI comm_menutext;
    TextMeshProUGUI damagetext;
    TextMeshProUGUI decoytext;
    TextMeshProUGUI timertext;
    TextMeshProUGUI targettext;
    TextMeshProUGUI guntext;
    TextMeshProUGUI missiletext;
    TextMeshProUGUI velocityset_text;
    TextMeshProUGUI velocityactual_text;
    TextMeshProUGUI nextnav_text;

    private ShipScript playerscript;
    private GameObject playerobject;

    GameObject targetshippanel;
    GameObject playershippanel;

    GameObject gunimageobject;
    GameObject missileimageobject;
    UnityEngine.UI.Image gunimage;
    UnityEngine.UI.Image missileimage;

    GameObject targetrectimage;
    GameObject targetrectimageborder;

    GameObject missilereticletopimg;
    GameObject missilereticlebottomimg;
    GameObject missilereticleleftimg;
    GameObject missilereticlerightimg;

    GameObject navlocationimage;

    GameObject autopilotimage;

    /// <summary>
    /// Chosen comm menu state, set by setShowComms and read by updateCommsMenu each frame;
    /// CommOption.NONE hides the menu.
    /// </summary>
    CommOption comm_option;
    WingCommOption wing_comm_option;

    bool show_damage_menu;

    Image energygaugeimage;
    Image afterburnergaugeimage;

    MissionScript mission;
    /// <summary>
    /// Last line passed to onCommLineChange; updateComms reads its caption, speaker and alignment
    /// every frame.
    /// </summary>
    CommLine commline;

    public void onCommLineChange(CommLine newcommline)
    {
        commline = newcommline;
        // The current clip is stopped first, so a line without video does not leave the previous
        // clip playing under hidden widgets.
        videoplayer.Stop();

        if (newcommline.video != null)
        {
            videoobject.SetActive(true);
            video_decor_left.SetActive(true);
            video_decor_right.SetActive(true);
            videobackground.SetActive(true);
            videotextobject.SetActive(true);

            videoplayer.clip = newcommline.video;
            // Rewinding to frame 0 makes a repeated clip start from the beginning, and it plays
            // once since looping is off.
            videoplayer.frame = 0;
            videoplayer.isLooping = false;
            videoplayer.Play();

        }
        else
        {
            videoobject.SetActive(false);
            video_decor_left.SetActive(false);
            video_decor_right.SetActive(false);
            videobackground.SetActive(false);
            videotextobject.SetActive(false);
        }
    }

    public void setShowComms(CommOption newcomm_option, WingCommOption new_wing_comm_option)
    {
        comm_option = newcomm_option;
        wing_comm_option = new_wing_comm_option;
    }

    public void toggleShowDamageReport()
    {
        show_damage_menu = show_damage_menu ? false : true;
    }


    // Use this for initialization
    void Start()
    {
        // Each name is looked up among this canvas's direct children; if one is missing, Find
        // returns null and the .gameObject access throws, stopping Start.
        video_decor_left = transform.Find("videoleftimage").gameObject;
        video_decor_right = transform.Find("videorightimage").gameObject;
        videobackground = transform.Find("videoframe").gameObject;
        videotextobject = transform.Find("videotext").gameObject;
        video_text = videotextobject.GetComponent<TextMeshProUGUI>();

        show_damage_menu = false;

        videoobject = transform.Find("Video Player").gameObject;
        videoplayer = videoobject.GetComponent<VideoPlayer>();


        GameObject damagetextobject = transform.Find("damagetext").gameObject;
        damagetext = damagetextobject.GetComponent<TextMeshProUGUI>();

        GameObject commsmenutextobject = transform.Find("commsmenutext").gameObject;
        comm_menutext = commsmenutextobject.GetComponent<TextMeshProUGUI>();

        GameObject commstextobject = transform.Find("commstext").gameObject;
        comm_text = commstextobject.GetComponent<TextMeshProUGUI>();
        // Cleared so no placeholder text shows before the first comm line.
        comm_text.text = "";

        GameObject missionobject = GameObject.FindGameObjectWithTag("Mission");
        mission = missionobject.GetComponent<MissionScript>();

        GameObject guntextobject = transform.Find("guntext").gameObject;
        guntext = guntextobject.GetComponent<TextMeshProUGUI>();

        GameObject speedsettextobject = transform.Find("speedsettext").gameObject;
        velocityset_text = speedsettextobject.GetComponent<TextMeshProUGUI>();

        GameObject speedacttualtextobject = transform.Find("speedacttualtext").gameObject;
        velocityactual_text = speedacttualtextobject.GetComponent<TextMeshProUGUI>();

        GameObject missiletextobject = transform.Find("missiletext").gameObject;
        missiletext = missiletextobject.GetComponent<TextMeshProUGUI>();

        GameObject decoytextobject = transform.Find("decoytext").gameObject;
        decoytext = decoytextobject.GetComponent<TextMeshProUGUI>();

        GameObject timertextobject = transform.Find("timertext").gameObject;
        timertext = timertextobject.GetComponent<TextMeshProUGUI>();

        GameObject targettextobject = transform.Find("targettext").gameObject;
        targettext = targettextobject.GetComponent<TextMeshProUGUI>();

        GameObject nextnavtextobject = transform.Find("nextnavtext").gameObject;
        nextnav_text = nextnavtextobject.GetComponent<TextMeshProUGUI>();



        targetshippanel = transform.Find("targetshippanel").gameObject;
        playershippanel = transform.Find("playershippanel").gameObject;


        GameObject energygaugeobject = transform.Find("energygaugeimg").gameObject;
        energygaugeimage = energygaugeobject.GetComponent<Image>();


        GameObject afterburngaugeobject = transform.Find("afterburnergaugeimg").gameObject;
        afterburnergaugeimage = afterburngaugeobject.GetComponent<Image>();

        targetrectimage = transform.Find("targetrectimage").gameObject;

        autopilotimage = transform.Find("autopilotimage").gameObject;
        // Hidden until LateUpdate sets it from mission.canAutoPilot().
        autopilotimage.SetActive(false);

        navlocationimage = transform.Find("nav_location_image").gameObject;

        targetrectimageborder = transform.Find("targetrectimageborder").gameObject;


        missilereticletopimg = transform.Find("missilereticletopimg").gameObject;
        missilereticlebottomimg = transform.Find("missilereticlebottomimg").gameObject;
        missilereticleleftimg = transform.Find("missilereticleleftimg").gameObject;
        missilereticlerightimg = transform.Find("missilereticlerightimg").gameObject;


        gunimageobject = transform.Find("GunImage").gameObject;
        gunimage = gunimageobject.GetComponent<Image>();

        missileimageobject = transform.Find("MissileImage").gameObject;
        missileimage = missileimageobject.GetComponent<Image>();



        // Video widgets start hidden until a comm line with a video arrives.
        videoobject.SetActive(false);
        video_decor_left.SetActive(false);
        video_decor_right.SetActive(false);
        videobackground.SetActive(false);
        videotextobject.SetActive(false);
    }

    public void setPlayer(GameObject newplayer)
    {
        playerobject = newplayer;
        playerscript = playerobject.GetComponent<ShipScript>();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        float time;
        float hours;
        float minutes;


        // Clock since level load, split into whole hours, minutes and seconds: 3725.4 s gives
        // hours 1, minutes (int)125.4/60 = 2, seconds 5, shown as "Time: 01:02:05"; D2 pads to two
        // digits but allows more past 99 hours.
        time = Time.timeSinceLevelLoad;
        hours = (int)(time / 3600.0f);
        minutes = (int)(time % 3600.0f) / 60;
        time = time % 60;

        string timestring = "Time: " + ((int)hours).ToString("D2") + ":" + ((int)minutes).ToString("D2") + ":" + ((int)(time)).ToString("D2");
        timertext.SetText(timestring);


        GameObject target = playerscript.getTarget();
        // With no target, every target widget is hidden and the text cleared, so nothing stale
        // stays on screen.
        if (target == null)
        {
            targetshippanel.SetActive(false);
            targetrectimageborder.SetActive(false);
            targetrectimage.SetActive(false);
            missilereticlebottomimg.SetActive(false);
            missilereticletopimg.SetActive(false);
            missilereticleleftimg.SetActive(false);
            missilereticlerightimg.SetActive(false);

            targettext.text = "";
        }
        else
        {
            targetshippanel.SetActive(true);
            shiptargetpanelcript targetpanelscript = targetshippanel.GetComponent<shiptargetpanelcript>();
            // The target must carry a ShipScript, since the panel, name and brackets all read it.
            ShipScript targetshipscript = target.GetComponent<ShipScript>();
            updateShipPanel(targetpanelscript, targetshipscript);

            float dist = Vector3.Distance(playerobject.transform.position, target.transform.position);

            string namestring;
            // A null or empty pilot shows only the ship name; otherwise it reads "pilot :
            // shipname".
            if (targetshipscript.pilot == null || targetshipscript.pilot.Length == 0)
            {
                namestring = targetshipscript.shipname;
            }
            else
            {
                namestring = targetshipscript.pilot + " : " + targetshipscript.shipname;
            }

            // Distance is truncated to whole units, so 152.9 shows as "Dist: 152".
            targettext.text = "Dist: " + ((int)dist).ToString() + "\n" + namestring;

            updateTargetBrackets(target);
        }



        // The player's energy and afterburner values are used directly as the images' fill
        // fractions.
        energygaugeimage.fillAmount = playerscript.getEnergyPercent();
        afterburnergaugeimage.fillAmount = playerscript.getAfterburnerPercentage();

        shiptargetpanelcript playerpanelscript = playershippanel.GetComponent<shiptargetpanelcript>();
        updateShipPanel(playerpanelscript, playerscript);

        updateGunInfo(playerscript.getCurrentGunDisplayInfo());
        updateMissileInfo(playerscript.getCurrentMissileDisplayInfo());
        velocityactual_text.text = "Vel: " + playerscript.getActualVelocity().ToString();
        velocityset_text.text = "Set: " + playerscript.getSetVelocity().ToString();
        decoytext.text = "Decoys: " + playerscript.getNumDecoysRemaining().ToString();

        NextNavInfo navinfo = mission.getNextNavInfo();
        // Nav distance is measured from the player ship, while the nav icon below is placed from
        // the main camera.
        Vector3 vect = playerobject.transform.position - navinfo.navposition;
        int dist2 = (int)vect.magnitude;
        // TextMeshPro rich-text tags colour labels blue and values green.
        nextnav_text.text = "<color=#0000FF>Nav Selected:</color>\n<color=#00FF00>" + navinfo.navname + "</color>\n<color=#0000FF>Distance:</color>\n<color=#00FF00>" + dist2.ToString() + "</color>";

        updateNextNavPositionIcon();

        autopilotimage.SetActive(mission.canAutoPilot());

        // These three render the state stored by the public setters, after all other readouts are
        // done.
        updateDamageReport(playerscript);
        updateCommsMenu();
        updateComms();
    }

    private void updateGunInfo(WeaponDisplayInfo guninfo)
    {
        string guninfostring = guninfo.name;
        // An ammo_remaining of -1 means no ammo line is shown; 12 gives the name followed by "\n
        // Ammo: 12".
        if (guninfo.ammo_remaining != -1)
        {
            guninfostring += "\n Ammo: " + guninfo.ammo_remaining.ToString();
        }
        guntext.text = guninfostring;
        gunimage.sprite = guninfo.icon;
    }

    private void updateMissileInfo(WeaponDisplayInfo missileinfo)
    {
        // Same rule as the gun: -1 shows only the name.
        string missileinfostring = missileinfo.name;
        if (missileinfo.ammo_remaining != -1)
        {
            missileinfostring += "\n Ammo: " + missileinfo.ammo_remaining.ToString();
        }
        missiletext.text = missileinfostring;
        missileimage.sprite = missileinfo.icon;
    }

    private void updateNextNavPositionIcon()
    {
        Vector3 navposition = mission.getNextNavInfo().navposition;

        Vector3 position = navposition - Camera.main.transform.position;

        Vector3 pos = CanvasPositioningExtensions.WorldToCanvasPosition(GetComponent<Canvas>(), navposition);

        // The icon is placed only when the nav point lies in front of the camera's plane (positive
        // dot with forward); otherwise it is hidden.
        if (Vector3.Dot(Camera.main.transform.forward, position) > 0)
        {
            navlocationimage.SetActive(true);
            RectTransform rectTransform = navlocationimage.GetComponent<RectTransform>();
            rectTransform.anchoredPosition = pos;
        }
        else
        {
            navlocationimage.SetActive(false);
        }
    }


    private void updateTargetBrackets(GameObject target)
    {
        Vector3 position = target.transform.position - Camera.main.transform.position;
        position.Normalize();


        // Only the sign of this dot is used, to tell whether the target is in front of the camera.
        float dot = Vector3.Dot(Camera.main.transform.forward, position);

        Canvas canvas = GetComponent<Canvas>();

        Vector3 pos = CanvasPositioningExtensions.WorldToCanvasPosition(canvas, target.transform.position);

        if (dot > 0)
        {
            targetrectimage.SetActive(true);
            targetrectimageborder.SetActive(true);
            missilereticlebottomimg.SetActive(true);
            missilereticletopimg.SetActive(true);
            missilereticleleftimg.SetActive(true);
            missilereticlerightimg.SetActive(true);

            Bounds bounds;
            RectTransform rectTransform;

            rectTransform = targetrectimage.GetComponent<RectTransform>();
            rectTransform.anchoredPosition = pos;

            // Bounds come from the target's first child, so that child must exist and carry a
            // Renderer; the eight corners of its world box follow.
            bounds = target.transform.GetChild(0).GetComponent<Renderer>().bounds;

            Vector3[] positions = new Vector3[8];
            positions[0] = new Vector3(bounds.center.x + bounds.extents.x,
                                                bounds.center.y + bounds.extents.y,
                                                bounds.center.z + bounds.extents.z);
            positions[1] = new Vector3(bounds.center.x + bounds.extents.x,
                            bounds.center.y + bounds.extents.y,
                            bounds.center.z - bounds.extents.z);
            positions[2] = new Vector3(bounds.center.x + bounds.extents.x,
                                                bounds.center.y - bounds.extents.y,
                                                bounds.center.z + bounds.extents.z);
            positions[3] = new Vector3(bounds.center.x + bounds.extents.x,
                            bounds.center.y - bounds.extents.y,
                            bounds.center.z - bounds.extents.z);

            positions[4] = new Vector3(bounds.center.x - bounds.extents.x,
                            bounds.center.y + bounds.extents.y,
                            bounds.center.z + bounds.extents.z);
            positions[5] = new Vector3(bounds.center.x - bounds.extents.x,
                            bounds.center.y + bounds.extents.y,
                            bounds.center.z - bounds.extents.z);

            positions[6] = new Vector3(bounds.center.x - bounds.extents.x,
                            bounds.center.y - bounds.extents.y,
                            bounds.center.z + bounds.extents.z);
            positions[7] = new Vector3(bounds.center.x - bounds.extents.x,
                            bounds.center.y - bounds.extents.y,
                            bounds.center.z - bounds.extents.z);

            // Each corner is projected and the component-wise min and max are kept, giving a
            // canvas box that encloses the whole projected hull.
            Vector3 min = CanvasPositioningExtensions.WorldToCanvasPosition(canvas, positions[0]);
            Vector3 max = CanvasPositioningExtensions.WorldToCanvasPosition(canvas, positions[0]);
            for (int x = 1; x < positions.Length; x++)
            {
                min=Vector3.Min(min, CanvasPositioningExtensions.WorldToCanvasPosition(canvas, positions[x]));
                max=Vector3.Max(max, CanvasPositioningExtensions.WorldToCanvasPosition(canvas, positions[x]));
            }

            // t.position is the (min.x, min.y) corner. For corners projected to x 100..160 and y
            // 40..70, the border goes at (100,40) with size (60,30), and the reticles at bottom
            // (130,40), top (130,70), left (100,55) and right (160,55).
            Rect t = Rect.MinMaxRect(min.x, min.y, max.x, max.y);
            rectTransform = targetrectimageborder.GetComponent<RectTransform>();
            rectTransform.anchoredPosition = t.position;
            rectTransform.sizeDelta = t.size;

            ShipScript targetscript = target.GetComponent<ShipScript>();
            Image image = targetrectimageborder.GetComponent<Image>();
            // Border colour follows the same alignment scheme as the radar pips: grey neutral,
            // light blue friendly capital ship, blue other friendly, red enemy.
            if (targetscript.alignment == Alignment.ALIGN_NEUTRAL)
            {
                image.color = Color.gray;
            }
            if (targetscript.alignment == Alignment.ALIGN_FRIENDLY)
            {
                if (targetscript.isCapShip)
                {
                    Color color = new Color();
                    color.r = 0;
                    color.g = .70196f;
                    color.b = 1f;
                    color.a = 1f;

                    image.color = color;
                }
                else
                {
                    image.color = Color.blue;
                }
            }
            if (targetscript.alignment == Alignment.ALIGN_ENEMY)
            {
                image.color = Color.red;
            }



            rectTransform = missilereticlebottomimg.GetComponent<RectTransform>();
            Vector2 bottompos = t.position;
            bottompos.x += t.width / 2.0f;
            rectTransform.anchoredPosition = bottompos;

            rectTransform = missilereticletopimg.GetComponent<RectTransform>();
            Vector2 toppos = t.position;
            toppos.x += t.width / 2.0f;
            toppos.y += t.height;
            rectTransform.anchoredPosition = toppos;

            rectTransform = missilereticleleftimg.GetComponent<RectTransform>();
            Vector2 leftpos = t.position;
            leftpos.y += t.height / 2.0f;
            rectTransform.anchoredPosition = leftpos;

            rectTransform = missilereticlerightimg.GetComponent<RectTransform>();
            Vector2 rightpos = t.position;
            rightpos.x += t.width;
            rightpos.y += t.height / 2.0f;
            rectTransform.anchoredPosition = rightpos;
        }
        else
        {
            targetrectimage.SetActive(false);
            targetrectimageborder.SetActive(false);
            missilereticlebottomimg.SetActive(false);
            missilereticletopimg.SetActive(false);
            missilereticleleftimg.SetActive(false);
            missilereticlerightimg.SetActive(false);
        }
    }

    private void updateDamageReport(ShipScript targetship)
    {
        if (show_damage_menu)
        {
            // While toggled on, the fixed report text is shown; otherwise the box is emptied each
            // frame.
            damagetext.text = "";
            damagetext.text = "Damage Report\nShields\nEngine\nAfterburner\netc";

        }
        else
        {
            damagetext.text = "";
        }
    }

    private void updateComms()
    {
        // A non-empty caption shows "[speaker] caption" in green; with no caption the text is
        // cleared, but video_text keeps the last speaker label.
        if (commline.caption != null && commline.caption.Length > 0)
        {
            comm_text.text = "<color=#00FF00>[" + commline.speaker + "]" + " " + commline.caption + "</color>";
            video_text.text = "<color=#00FF00>[" + commline.speaker + "]</color>";
        }
        else
        {
            comm_text.text = "";
        }

        {
            // The video frame is tinted by the line's alignment every frame, even while the video
            // widgets are hidden.
            if (commline.alignment == Alignment.ALIGN_ENEMY)
            {
                videobackground.GetComponent<RawImage>().color = Color.red;
            }
            if (commline.alignment == Alignment.ALIGN_FRIENDLY)
            {
                videobackground.GetComponent<RawImage>().color = Color.blue;
            }
            if (commline.alignment == Alignment.ALIGN_NEUTRAL)
            {
                videobackground.GetComponent<RawImage>().color = Color.gray;
            }
        }


    }

    private void updateCommsMenu()
    {

        if (comm_option != CommOption.NONE)
        {
            string commando = "";

            // The menu text is built only while the player has a target, because option 1 names
            // it.
            if (playerscript.target != null)
            {

                // Option 1 depends on comm_option: a taunt shows the target in red, while landing
                // and status requests show it in blue.
                if (comm_option == CommOption.TAUNT)
                {
                    commando = "<color=#00FF00>Target:</color> <color=#FF0000>" + playerscript.target.GetComponent<ShipScript>().getPilotOrShipName() + "</color>\n<color=#00FF00>1)</color>\t";
                    commando += "<color=#FF0000>Taunt</color>\n";

                }

                if (comm_option == CommOption.REQUEST_LANDING)
                {
                    commando = "<color=#00FF00>Target:</color> <color=#0000FF>" + playerscript.target.GetComponent<ShipScript>().getPilotOrShipName() + "</color>\n<color=#00FF00>1)</color>\t";
                    commando += "<color=#0000FF>Request landing</color>\n";
                }

                if (comm_option == CommOption.ASK_STATUS)
                {
                    commando = "<color=#00FF00>Target:</color> <color=#0000FF>" + playerscript.target.GetComponent<ShipScript>().getPilotOrShipName() + "</color>\n<color=#00FF00>1)</color>\t";
                    commando += "<color=#0000FF>Request status</color>\n";
                }

                string wingman1_option = "<color=#00FF00>Alpha Wing:\n2)</color>\t";

                // Option 2 reads "Break and attack" only for BREAK_AND_ATTACK; any other wing
                // option shows "Form on my wing".
                if (wing_comm_option == WingCommOption.BREAK_AND_ATTACK)
                {
                    wingman1_option += "<color=#0000FF>Break and attack</color>\n";
                }
                else
                {
                    wingman1_option += "<color=#0000FF>Form on my wing</color>\n";
                }


                // Options 3 to 5 are fixed text.
                string wingman2_option = "<color=#00FF00>3)</color>\t<color=#0000FF>Attack my target</color>\n<color=#00FF00>4)</color>\t<color=#0000FF>Request Status\n</color><color=#00FF00>5)</color>\t<color=#0000FF>Help me out</color>";

                comm_menutext.text = commando + wingman1_option + wingman2_option;

            }



        }
        else
        {
            comm_menutext.text = "";
        }
    }



    private void updateShipPanel(shiptargetpanelcript panelscript, ShipScript targetshipscript)
    {
        ShipHealthPercentages percentages = targetshipscript.getShipHealthPercentages();
        // The front armour value fills the panel's "top" armour bar, matching updateShip's
        // parameter order.
        panelscript.updateShip(targetshipscript.sprite, percentages.armorleft, percentages.armorright, percentages.armorfront, percentages.armorrear, percentages.shieldfront, percentages.shieldrear, targetshipscript.getCorePercentage());

    }



}
