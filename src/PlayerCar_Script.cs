/*
 * Drives the player's car and its on-screen controls. Each frame, Update turns the front-wheel RPM
 * into a gear and engine pitch, then sets motor, brake and steering values on the two front wheel
 * colliders. In tilt mode those values come from the device accelerometer and touches; otherwise
 * they come from the static fields speed_value, brake_value and xAxis, and from touch trackers
 * kept in a list and a fingerId lookup. Start caches the screen size, loads textures from
 * Resources and turns purchased upgrade counts in PlayerPrefs into torque and mass. OnGUI draws
 * either the HUD or a pause, crash or level-complete dialog, each of which sets Time.timeScale and
 * may reload a scene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlayerCar_Script : MonoBehaviour
{
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    /// <summary>
    /// Indexed by CurrentGear every frame in Update, so it must hold at least one entry and
    /// CurrentGear must stay in range; ShiftGears only ever assigns indices taken from this array.
    /// </summary>
    public float[] GearRatio;
    public int CurrentGear;
    /// <summary>
    /// Replaced in Start by getAccelerationValue, so the initial value here only matters before
    /// Start runs.
    /// </summary>
    private float EngineTorque = 200f;
    public float MaxEngineRPM = 3000f;
    public float MinEngineRPM = 1000f;
    private float EngineRPM;
    public GameObject ComputerCar1;
    public GameObject ComputerCar2;
    public GameObject computerCarPrefab;
    [NonSerialized]
    public static float timer;
    public int carCreationInterval = 5;
    public int carCreatedLastTime;
    [NonSerialized]
    public static int mCurrentLevel;
    /// <summary>
    /// Screen height and width are cached once in Start, and every button and dialog rect is built
    /// from them as fractions of the screen.
    /// </summary>
    private int h;
    private int w;
    private float SpeedUpperLimitFac = 1f;
    private float DeltaSpeed = 0.001f;
    private float DownArrowValue = 1f;
    private float DownArrowVelocity = 57f;
    public float yAxis;
    [NonSerialized]
    public static float xAxis;
    public float maximumAngle = 500f;
    public float wheelTempAngle;
    public float wheelFreeSpeed = 300f;
    public float wheelAngle;
    public float rotAngle;
    private int highest_level_achieved;
    public Vector2 pos;
    public Vector2 pivot;
    public Vector2 deltaPivot = Vector2.zero;
    public Vector2 touchPosition;
    public Vector2 wheelCenter;
    [NonSerialized]
    public static bool IsPaused;
    [NonSerialized]
    public static bool IsCrashed;
    public bool ForwardButtonPressed;
    public bool BackwardButtonPressed;
    public bool is_race;
    private bool doWindow0;
    /// <summary>
    /// Active touch trackers. trackerLookup maps a fingerId to its tracker, and EndTracking sets
    /// the entry to null rather than deleting the key.
    /// </summary>
    public ArrayList trackers = new ArrayList();
    public Hashtable trackerLookup = new Hashtable();
    public Rect tglbtnParkingRect;
    public Rect btnBrakeRect;
    public Rect btnForwardRect;
    public Rect btnBackwardRect;
    private CameraViews CurrentView = CameraViews.Normal;
    public GUIStyle mParkTimerStyle;
    public GUIStyle mLiveScoreStyle;
    public GUIStyle CameraStyle;
    public GUIStyle PauseStyle;
    public GUIStyle ResumeStyle;
    public GUIStyle RestartStyle;
    public GUIStyle MainMenuStyle;
    public GUIStyle LevelsStyle;
    public GUIStyle Vehicles_Style;
    public GUIStyle NextStyle;
    public GUIStyle ScoreStyle;
    public GUIStyle HighestScoreStyle;
    private Rect PauseDialogRect;
    private Rect LevelFailedDialogRect;
    private Rect MainMenuRect;
    private Rect CameraRect;
    private Rect PauseRect;
    private Rect ResumeRect;
    private Rect RestartRect;
    private Rect VehiclesRect;
    public object TimeBarTexture;
    public object ScoreBarTexture;
    public Texture2D PauseDialogTexture;
    public Texture2D LevelFailedDialogTexture;
    public Texture2D LevelCompletedDialogTexture;
    public Texture2D steeringTexture;
    public Texture ParkingToggleBtn;
    public Texture ReverseToggleBtn;
    private GameObject mParkArea;
    private GameObject Middle_Light;
    private GameObject Side_Light;
    private bool IS_Level_Completed;
    private bool IsTimeEnd;
    /// <summary>
    /// Limits the crash interstitial to one showing for each instance of this script.
    /// </summary>
    private bool isDeathAds = true;
    [NonSerialized]
    public static bool isParkingGear = true;
    [NonSerialized]
    private static int max_time_duration = 180;
    [NonSerialized]
    public static bool BrakeButtonPressed;
    public AudioSource mAudioSource;
    private AudioClip mRaceAudioClip;
    private AudioClip mCrashAudioClip;
    public Texture ForwardButtonNormalText;
    public Texture ForwardButtonActiveText;
    public Texture BrakeButtonNormalText;
    public Texture BrakeButtonActiveText;
    [NonSerialized]
    public static float speed_value;
    [NonSerialized]
    public static float brake_value;
    /// <summary>
    /// Frame counter for the light flashing in turnLightOnOff; it runs from 0 to 61 and then wraps.
    /// </summary>
    private int light_index;
    public Font mFont;
    public Font mScoreFont;
    [NonSerialized]
    public static bool IS_Sound_On = true;
    private Rect SoundRect;
    public Texture SoundOnTexture;
    public Texture SoundOffTexture;
    public GUIStyle mSoundStyle;
    /// <summary>
    /// Absolute Time.time after which AIVehicles may spawn the next vehicle.
    /// </summary>
    private float ai_spawn_time;
    private float GetAxisH;
    private float GetAxisV;
    /// <summary>
    /// Low-pass-filtered tilt relative to zeroAc, the accelerometer reading captured as neutral by
    /// ResetAxes.
    /// </summary>
    private Vector3 curAc;
    /// <summary>
    /// Smoothing time for the tilt filter: Update lerps by deltaTime / smooth, so at 60 fps each
    /// frame moves about 3.3% of the way to the new reading.
    /// </summary>
    private float smooth = 0.5f;
    private float sensV = 6;
    private Vector3 zeroAc;
    // Whole second until which a tilt-mode touch holds the brake; kept from frame to frame.
    private int brake_hold_time;
    public int rand;
    public Transform[] AI_Vehicles;
    public int forward_dist = 500;
    public int col_counter;
    [NonSerialized]
    public static int lives_saved_counter;
    [NonSerialized]
    public static int score_counter;
    public AudioClip cylinder_pick_clip;
    public bool IS_Tap_true;
    public Rect tapToPlayRect;
    public GUIStyle tapToPlayStyle;
    /// <summary>
    /// Per-level upgrade steps added to the base mass, speed multiplier, engine torque and brake
    /// torque in the get*Value methods below.
    /// </summary>
    public float grip_change_factor = 250f;
    public float speed_change_factor = 0.08f;
    public float acceleration_change_factor = 30f;
    public float brake_change_factor = 15f;

    /// <summary>
    /// Static fields keep their values across scene loads, so the pause, crash and parking flags,
    /// lives_saved_counter and timeScale are reset here; otherwise a restart would start paused or
    /// frozen.
    /// </summary>
    public virtual void Start()
    {
        h = Screen.height;
        w = Screen.width;
        IS_Tap_true = false;
        // Stores the build index so the level-complete dialog's Next button can load index + 1.
        mCurrentLevel = Application.loadedLevel;
        Time.timeScale = 1f;
        IsPaused = false;
        IsCrashed = false;
        IS_Level_Completed = false;
        IsTimeEnd = false;
        lives_saved_counter = 0;
        isParkingGear = true;
        adjustTimeWithLevels();
        // Engine torque and rigidbody mass are both derived from purchased upgrade counts stored
        // in PlayerPrefs.
        EngineTorque = getAccelerationValue();
        rigidbody.mass = getGripValue();
        CurrentView = CameraViews.Normal;
        CameraStyle.normal.background = Resources.Load<Texture2D>("camera-normal");
        CameraStyle.hover.background = Resources.Load<Texture2D>("camera-hover");
        PauseDialogTexture = Resources.Load<Texture2D>("paused_dialougbox");
        LevelFailedDialogTexture = Resources.Load<Texture2D>("gamover_dialog");
        LevelCompletedDialogTexture = Resources.Load<Texture2D>("level_completed_dialougbox");
        steeringTexture = Resources.Load<Texture2D>("Steering");
        BrakeButtonNormalText = Resources.Load<Texture2D>("brakes-off");
        BrakeButtonActiveText = Resources.Load<Texture2D>("brakes-on");
        ForwardButtonNormalText = Resources.Load<Texture2D>("race-off");
        ForwardButtonActiveText = Resources.Load<Texture2D>("race-on");
        ParkingToggleBtn = Resources.Load<Texture2D>("parking");
        ReverseToggleBtn = Resources.Load<Texture2D>("reverse");
        TimeBarTexture = Resources.Load<Texture2D>("time");
        ScoreBarTexture = Resources.Load("score");
        PauseStyle.normal.background = Resources.Load<Texture2D>("pause-btn-normal");
        PauseStyle.hover.background = Resources.Load<Texture2D>("pause-btn-hover");
        ResumeStyle.normal.background = Resources.Load<Texture2D>("resume-btn-normal");
        ResumeStyle.hover.background = Resources.Load<Texture2D>("resume-btn-hover");
        RestartStyle.normal.background = Resources.Load<Texture2D>("restart-btn-normal");
        RestartStyle.hover.background = Resources.Load<Texture2D>("restart-btn-hover");
        LevelsStyle.normal.background = Resources.Load<Texture2D>("menu-btn-normal");
        LevelsStyle.hover.background = Resources.Load<Texture2D>("menu-btn-hover");
        MainMenuStyle.normal.background = Resources.Load<Texture2D>("menu-btn-normal");
        MainMenuStyle.hover.background = Resources.Load<Texture2D>("menu-btn-hover");
        NextStyle.normal.background = Resources.Load<Texture2D>("next_btn_hover");
        NextStyle.hover.background = Resources.Load<Texture2D>("next_btn_hover");
        cylinder_pick_clip = (AudioClip)Resources.Load("menu_click");
        // Rects are fractions of the cached screen size. Several use w for their height so the
        // buttons keep a fixed aspect ratio across screen shapes.
        btnForwardRect = new Rect(w * 0.86f, h * 0.71f, w * 0.14f, h * 0.26f);
        PauseDialogRect = new Rect(w * 0.15f, h * 0.12f, w * 0.7f, h * 0.8f);
        LevelFailedDialogRect = new Rect(w * 0.15f, h * 0.12f, w * 0.7f, h * 0.8f);
        CameraRect = new Rect(w * 0.024f, h * 0.13f, w * 0.11f, w * 0.08f);
        PauseRect = new Rect(w * 0.024f, h * 0.01f, w * 0.11f, w * 0.06f);
        ResumeRect = new Rect(w * 0.38f, h * 0.29f, w * 0.24f, w * 0.108f);
        RestartRect = new Rect(w * 0.38f, h * 0.49f, w * 0.24f, w * 0.108f);
        MainMenuRect = new Rect(w * 0.38f, h * 0.69f, w * 0.24f, w * 0.108f);
        SoundRect = new Rect(w * 0.03f, h * 0.28f, w * 0.08f, w * 0.08f);
        btnBackwardRect = new Rect(0.64f * w, 0.84f * h, 0.14f * w, 0.1f * h);
        tglbtnParkingRect = new Rect(0.85f * w, 0.44f * h, 0.18f * w, 0.25f * h);
        btnBrakeRect = new Rect(w * 0.67f, h * 0.74f, w * 0.21f, h * 0.21f);
        tapToPlayRect = new Rect(w * 0.35f, h * 0.7f, w * 0.3f, h * 0.12f);
        tapToPlayStyle.normal.background = (Texture2D)Resources.Load("tap_to_play");
        mParkTimerStyle.fontSize = 40;
        mParkTimerStyle.fontStyle = FontStyle.Bold;
        mParkTimerStyle.font = mScoreFont;
        mParkTimerStyle.normal.textColor = Color.yellow;
        mParkTimerStyle.alignment = TextAnchor.MiddleRight;
        mLiveScoreStyle.fontSize = 40;
        mLiveScoreStyle.font = mScoreFont;
        mLiveScoreStyle.fontStyle = FontStyle.Bold;
        mLiveScoreStyle.normal.textColor = Color.yellow;
        mLiveScoreStyle.alignment = TextAnchor.MiddleRight;
        ScoreStyle.fontSize = 30;
        ScoreStyle.fontStyle = FontStyle.Bold;
        ScoreStyle.font = mScoreFont;
        ScoreStyle.normal.textColor = Color.yellow;
        ScoreStyle.alignment = TextAnchor.MiddleCenter;
        HighestScoreStyle.fontSize = 30;
        HighestScoreStyle.fontStyle = FontStyle.Bold;
        HighestScoreStyle.font = mScoreFont;
        HighestScoreStyle.normal.textColor = Color.yellow;
        HighestScoreStyle.alignment = TextAnchor.MiddleCenter;
        // Parents the scene camera to the car. setCameraView finds it as a child named "Main
        // Camera", and this parenting also lets it ride along while SmoothFollow is disabled.
        GameObject.Find("Main Camera").transform.parent = transform;
        Middle_Light = transform.FindChild("Middle_Light").gameObject;
        Side_Light = transform.FindChild("Side_Light").gameObject;
        SoundOffTexture = (Texture)Resources.Load("soundoff");
        SoundOnTexture = (Texture)Resources.Load("soundon");
        mSoundStyle.normal.background = (Texture2D)Resources.Load("soundoff");
        mSoundStyle.hover.background = (Texture2D)Resources.Load("soundon");
        mCrashAudioClip = Resources.Load("crash") as AudioClip;
        // Moves the centre of mass to the object's origin height while keeping its x and z.
        rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x, 0, rigidbody.centerOfMass.z);
        // The first AI vehicle can appear five seconds after the level starts.
        ai_spawn_time = Time.time + 5;
        // In tilt mode, the device's orientation at level start becomes the neutral steering
        // position.
        if (MainMenu.Race_Mode.Equals("Tilt"))
            ResetAxes();
    }

    /// <summary>
    /// Only scene index 1 sets a new deadline. On any other scene the static timer keeps whatever
    /// value it already had.
    /// </summary>
    public static void adjustTimeWithLevels()
    {
        int mCurrLevel = Application.loadedLevel;
        if (mCurrLevel == 1)
            timer = Time.time + max_time_duration;
    }

    /// <summary>
    /// Samples the current accelerometer value as the zero point and clears the smoothed value, so
    /// steering starts from neutral.
    /// </summary>
    public virtual void ResetAxes()
    {
        zeroAc = Input.acceleration;
        curAc = new Vector3();
    }

    public virtual void Update()
    {
        if (!IS_Level_Completed)
            turnLightOnOff();
        AIVehicles();
        // Drag grows with speed: at 25 units per second it is 0.5, which limits top speed without
        // a hard cap.
        rigidbody.drag = rigidbody.velocity.magnitude / 50;
        // Engine RPM is the average front-wheel RPM times the current ratio. For example, wheels
        // at 500 and 700 rpm in a 4.0 gear give 2400.
        EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
        ShiftGears();
        // Pitch is 1 plus the fraction of max RPM, capped at 2 below. At 2400 of 3000 rpm this
        // gives 1.8, and anything at or above max RPM gives 2.
        audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1.0f;
        if (audio.pitch > 2.0f)
        {
            audio.pitch = 2.0f;
        }
        // Tilt control takes over only after MiniMap.patient_focus_time has passed. Before that,
        // the else branch runs, which also forces the brakes on.
        if (MainMenu.Race_Mode.Equals("Tilt") && MiniMap.patient_focus_time < Time.time)
        {
            speed_value = getSpeedValue();
            curAc = Vector3.Lerp(curAc, Input.acceleration - zeroAc, Time.deltaTime / smooth);
            // Sideways tilt is scaled by 6 and clamped to ±6, so the steer angle set below stays
            // within ±48 degrees.
            GetAxisV = Mathf.Clamp(curAc.x * sensV, -6f, 6f);
            // Forward drive torque is divided by the gear ratio. With the base values, 200 / 4.0 *
            // 0.6 gives 30 on each wheel. Without any touch this forward torque stays applied.
            FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * speed_value;
            FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * speed_value;
            foreach (Touch touch in Input.touches)
            {
                // Any touch marks the player as started, which hides the tap-to-play button in
                // OnGUI.
                IS_Tap_true = true;
                if (touch.phase == TouchPhase.Began)
                {
                    FrontLeftWheel.brakeTorque = getBrakeValue();
                    FrontRightWheel.brakeTorque = getBrakeValue();
                    // Holds the brake for 2 to 3 seconds of the touch; a touch held longer reverses.
                    brake_hold_time = (int)(Time.time + 3);
                }
                // Lifting the finger releases the brakes, whether or not the reverse stage was
                // reached.
                if (touch.phase == TouchPhase.Ended)
                {
                    FrontLeftWheel.brakeTorque = 0;
                    FrontRightWheel.brakeTorque = 0;
                }
                // Checked on every frame of a held touch. Once the hold time passes, the brakes
                // are released and the torque set above is replaced with the negative of the
                // forward torque, so the car reverses.
                if (brake_hold_time < Time.time)
                {
                    FrontLeftWheel.brakeTorque = 0;
                    FrontRightWheel.brakeTorque = 0;
                    FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * -speed_value;
                    FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * -speed_value;
                }
            }
            FrontLeftWheel.steerAngle = 8 * GetAxisV;
            FrontRightWheel.steerAngle = 8 * GetAxisV;
        }
        else
        {
            // Non-tilt control comes straight from the static speed_value, brake_value and xAxis,
            // which this script reads but does not write in this branch.
            FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * speed_value;
            FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * speed_value;
            FrontLeftWheel.brakeTorque = brake_value;
            FrontRightWheel.brakeTorque = brake_value;
            FrontLeftWheel.steerAngle = 20 * xAxis;
            FrontRightWheel.steerAngle = 20 * xAxis;
            // While the patient focus period runs, a fixed brake torque of 100 overrides
            // brake_value so the car stays put.
            if (Time.time < MiniMap.patient_focus_time)
            {
                FrontLeftWheel.brakeTorque = 100;
                FrontRightWheel.brakeTorque = 100;
            }
            int touchCount = Input.touchCount;
            // Each tracker is cleaned before this frame's touches are fed in. A finger with no
            // tracker gets a new one from BeginTracking.
            foreach (TouchTracker tracker in trackers)
            {
                tracker.Clean();
            }
            foreach (Touch touch in Input.touches)
            {
                TouchTracker tracker = (TouchTracker)trackerLookup[touch.fingerId];
                if (tracker != null)
                    tracker.Update(touch);
                else
                    tracker = BeginTracking(touch);
            }
            // Trackers still not dirty after this frame's touches are gathered first and ended
            // afterwards. Removing them from trackers inside the foreach would break the ArrayList
            // enumeration.
            var list = new ArrayList();
            foreach (TouchTracker tracker in trackers)
            {
                if (!tracker.isDirty)
                {
                    list.Add(tracker);
                }
            }
            foreach (TouchTracker tracker in list)
            {
                EndTracking(tracker);
            }
        }
        // Escape toggles pause but is ignored after a crash, so the crash dialog cannot be
        // replaced by the pause dialog.
        if (Input.GetKeyDown(KeyCode.Escape) && !IsCrashed)
        {
            IS_Level_Completed = false;
            IsPaused = !IsPaused;
        }
    }

    public virtual void AIVehicles()
    {
        // Spawns only when the deadline has passed and there is no steering input. If xAxis is
        // non-zero, the spawn waits.
        if (ai_spawn_time < Time.time && xAxis == 0)
        {
            // Random.Range with integer bounds excludes the upper bound, giving 0 to 4, so
            // AI_Vehicles needs at least five entries.
            rand = UnityEngine.Random.Range(0, 5);
            // Places the vehicle 200 units ahead along the car's facing, then schedules the next
            // spawn 10 seconds later.
            Instantiate(AI_Vehicles[rand], transform.position + transform.forward * 200, Quaternion.identity);
            ai_spawn_time = Time.time + 10;
        }
    }

    /// <summary>
    /// Over 62 frames: frames 0–29 show middle red and side blue, frames 30–60 swap the colours,
    /// and at 61 the counter resets without recolouring.
    /// </summary>
    public virtual void turnLightOnOff()
    {
        if (light_index < 30)
        {
            Middle_Light.transform.renderer.material.color = Color.red;
            Side_Light.transform.renderer.material.color = Color.blue;
            light_index++;
        }
        else if (light_index >= 30 && light_index <= 60)
        {
            Side_Light.transform.renderer.material.color = Color.red;
            Middle_Light.transform.renderer.material.color = Color.blue;
            light_index++;
        }
        else
            light_index = 0;
        // Looks up the object by name on every call and spins it at 20 degrees per second.
        GameObject.Find("hospital_selector").transform.Rotate(Vector3.up * Time.deltaTime * 20);
    }

    /// <summary>
    /// Stores the given value under the HighestScore key without comparing it to the stored one.
    /// </summary>
    public virtual void UpdateHighestScore(int highest_score)
    {
        PlayerPrefs.SetInt("HighestScore", highest_score);
    }

    public virtual int getHighestScore()
    {
        return PlayerPrefs.GetInt("HighestScore", 0);
    }

    public virtual void OnCollisionEnter(Collision col)
    {
        // Contacts with the car's own wheel colliders and the road are skipped by collider name.
        foreach (ContactPoint contact in col.contacts)
        {
            if (!contact.otherCollider.name.Equals("FR_WC") && !contact.otherCollider.name.Equals("FL_WC") && !contact.otherCollider.name.Equals("BR_WC") && !contact.otherCollider.name.Equals("BL_WC") && !contact.otherCollider.name.Equals("RoadCollider"))
            {
                // Touching an object tagged with MiniMap.incident_cylinder clears
                // HealthBar.IS_Cylinder_Time_Set.
                if (contact.otherCollider.gameObject.tag.Equals(MiniMap.incident_cylinder))
                    HealthBar.IS_Cylinder_Time_Set = false;
            }
        }
    }

    /// <summary>
    /// OnGUI can run several times per frame, once for each GUI event, so everything here must
    /// tolerate repeated calls. A pause, crash, level completion, patient focus or hospital arrival
    /// hides the HUD and disables the touch-steering component.
    /// </summary>
    public virtual void OnGUI()
    {
        if (IsCrashed || IsPaused || IS_Level_Completed || MiniMap.patient_focus_time > Time.time || MiniMap.IS_HOSPITAL_REACH)
        {
            transform.GetComponent<tuchsteering>().enabled = false;
            // Pause takes precedence over the crash dialog, but the level-complete dialog is drawn
            // on top of either whenever its flag is set.
            if (IsPaused)
                showPauseDialog();
            else if (IsCrashed)
            {
                // The interstitial is shown only on the first GUI pass after a crash, because the
                // flag is cleared right away.
                if (isDeathAds)
                {
                    Chartboost.CBBinding.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
                    Chartboost.CBBinding.showInterstitial("Default");
                    isDeathAds = false;
                }
                showCrashDialog();
            }
            if (IS_Level_Completed)
                showLevelCompletedDialog();
            if (MiniMap.patient_focus_time > Time.time)
            {
                // The sound toggle stays usable during the patient focus period. The texture is
                // drawn over the styled toggle to show the current state.
                IS_Sound_On = GUI.Toggle(SoundRect, IS_Sound_On, string.Empty, mSoundStyle);
                if (IS_Sound_On)
                    GUI.DrawTexture(SoundRect, SoundOnTexture);
                else
                    GUI.DrawTexture(SoundRect, SoundOffTexture);
            }
        }
        else
        {
            // Shown until the first touch sets IS_Tap_true. Clicking it has no effect of its own;
            // the touch handling in Update does the rest.
            if (MainMenu.Race_Mode.Equals("Tilt") && !IS_Tap_true)
            {
                if (GUI.Button(tapToPlayRect, string.Empty, tapToPlayStyle))
                {
                }
            }
            IS_Sound_On = GUI.Toggle(SoundRect, IS_Sound_On, string.Empty, mSoundStyle);
            if (IS_Sound_On)
                GUI.DrawTexture(SoundRect, SoundOnTexture);
            else
                GUI.DrawTexture(SoundRect, SoundOffTexture);
            if (MainMenu.Race_Mode.Equals("Steering"))
            {
                // Touch steering is re-enabled on every GUI pass in steering mode, undoing the
                // disable from the blocking branch above.
                transform.GetComponent<tuchsteering>().enabled = true;
                if (ForwardButtonPressed)
                    GUI.DrawTexture(btnForwardRect, ForwardButtonNormalText);
                else
                    GUI.DrawTexture(btnForwardRect, ForwardButtonActiveText);
                if (isParkingGear)
                    GUI.DrawTexture(tglbtnParkingRect, ParkingToggleBtn);
                else
                    GUI.DrawTexture(tglbtnParkingRect, ReverseToggleBtn);
                if (BrakeButtonPressed)
                    GUI.DrawTexture(btnBrakeRect, BrakeButtonActiveText);
                else
                    GUI.DrawTexture(btnBrakeRect, BrakeButtonNormalText);
            }
            // Each press advances the camera through setCameraView's cycle of three views.
            if (GUI.Button(CameraRect, string.Empty, CameraStyle))
                setCameraView();
            if (GUI.Button(PauseRect, string.Empty, PauseStyle))
            {
                // Pausing here only sets the flag. The timeScale change happens when
                // showPauseDialog runs on the next GUI pass.
                IsPaused = true;
                HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
                HZInterstitialAd.show(string.Empty);
            }
            // The score bar rect is rebuilt on each call from the cached screen size.
            Rect ScoreBarRect = new Rect(w * 0.78f, h * 0.31f, w * 0.22f, h * 0.1f);
            GUI.DrawTexture(ScoreBarRect, (Texture)ScoreBarTexture);
            GUI.Box(new Rect(w * 0.87f, h * 0.33f, w * 0.1f, h * 0.05f), " $" + score_counter, mLiveScoreStyle);
        }
    }

    public virtual void showPauseDialog()
    {
        GUI.DrawTexture(PauseDialogRect, PauseDialogTexture);
        // Resume clears the flag, and the check at the end of this method then puts timeScale back
        // to 1 in the same call.
        if (GUI.Button(ResumeRect, string.Empty, ResumeStyle))
            IsPaused = false;
        if (GUI.Button(RestartRect, string.Empty, RestartStyle))
        {
            // score_counter is static and survives the reload, so it is zeroed here. timeScale is
            // also reset because it persists across scene loads.
            score_counter = 0;
            Time.timeScale = 1f;
            Application.LoadLevel(Application.loadedLevelName);
        }
        if (GUI.Button(MainMenuRect, string.Empty, MainMenuStyle))
        {
            Time.timeScale = 1f;
            Application.LoadLevel("MainMenu");
        }
        // This is reapplied on every GUI pass, so the game stays frozen for as long as the dialog
        // is up.
        if (IsPaused)
            Time.timeScale = 0f;
        else
            Time.timeScale = 1f;
    }

    public virtual void showCrashDialog()
    {
        GUI.DrawTexture(LevelFailedDialogRect, LevelFailedDialogTexture);
        print(Screen.width + " :  " + Screen.height);
        // Button rects are built inline on each call rather than cached.
        if (GUI.Button(new Rect(w * 0.38f, h * 0.31f, w * 0.24f, w * 0.108f), string.Empty, RestartStyle))
        {
            Time.timeScale = 1f;
            score_counter = 0;
            Application.LoadLevel(Application.loadedLevelName);
        }
        if (GUI.Button(new Rect(w * 0.38f, h * 0.5f, w * 0.24f, w * 0.107f), string.Empty, MainMenuStyle))
        {
            Time.timeScale = 1f;
            Application.LoadLevel("MainMenu");
        }
        GUI.Label(new Rect(w * 0.37f, h * 0.65f, w * 0.24f, w * 0.108f), " Lives  Saved : " + lives_saved_counter, ScoreStyle);
        // Writes the current lives_saved_counter to PlayerPrefs on every GUI pass while the crash
        // dialog is shown.
        UpdateLivesSaved();
        GUI.Label(new Rect(w * 0.39f, h * 0.73f, w * 0.24f, w * 0.108f), " Max Lives Saved   : " + getMaxLivesSaved(), HighestScoreStyle);
        // Keeps the game frozen while crashed. The Restart and Main Menu buttons restore timeScale
        // before loading.
        if (IsCrashed)
            Time.timeScale = 0f;
        else
            Time.timeScale = 1f;
    }

    public virtual void UpdateLivesSaved()
    {
        PlayerPrefs.SetInt("Lives_Saved", lives_saved_counter);
    }

    public virtual int getMaxLivesSaved()
    {
        return PlayerPrefs.GetInt("Maximum_Lives_Saved", 0);
    }

    public virtual void UpdateMoneyEarned()
    {
        // Adds the current score to the stored total. Each call adds it again, so it must run once
        // per result.
        PlayerPrefs.SetInt("EarnedMoney", PlayerPrefs.GetInt("EarnedMoney", 0) + score_counter);
    }

    public virtual void showLevelCompletedDialog()
    {
        GUI.DrawTexture(LevelFailedDialogRect, LevelCompletedDialogTexture);
        // Loads the next scene by build index, so levels must be in consecutive build order.
        // timeScale stays 0 here, but Start sets it back to 1 in the loaded scene.
        if (GUI.Button(new Rect(w * 0.38f, h * 0.395f, w * 0.24f, h * 0.16f), string.Empty, NextStyle))
            Application.LoadLevel(mCurrentLevel + 1);
        if (GUI.Button(new Rect(w * 0.38f, h * 0.53f, w * 0.24f, h * 0.16f), string.Empty, RestartStyle))
            Application.LoadLevel(Application.loadedLevelName);
        if (GUI.Button(MainMenuRect, string.Empty, MainMenuStyle))
            Application.LoadLevel("MainMenu");
        if (IS_Level_Completed)
            Time.timeScale = 0f;
        else
            Time.timeScale = 1f;
    }

    public virtual void setCameraView()
    {
        // Cycles Normal, then TopView, then FrontView, and back to Normal. Each view is built from
        // the car's current position and rotation at the moment of the press.
        if (CurrentView == CameraViews.Normal)
        {
            transform.FindChild("Main Camera").transform.position = transform.position;
            transform.FindChild("Main Camera").transform.rotation = Quaternion.identity;
            transform.FindChild("Main Camera").transform.rotation = transform.rotation;
            // The top view pitches the camera 90 degrees to look straight down, then moves it 30
            // units up and 2 back. SmoothFollow is turned off so the camera stays where it is
            // placed.
            transform.FindChild("Main Camera").transform.Rotate(new Vector3(90, 0, 0));
            transform.FindChild("Main Camera").transform.position = transform.FindChild("Main Camera").transform.position + transform.up * 30;
            transform.FindChild("Main Camera").transform.position = transform.FindChild("Main Camera").transform.position + transform.forward * -2;
            CurrentView = CameraViews.TopView;
            transform.FindChild("Main Camera").GetComponent<SmoothFollow>().enabled = false;
        }
        else if (CurrentView == CameraViews.TopView)
        {
            transform.FindChild("Main Camera").transform.position = transform.position;
            transform.FindChild("Main Camera").transform.rotation = Quaternion.identity;
            transform.FindChild("Main Camera").transform.rotation = transform.rotation;
            // The front view pitches 20 degrees and sits 3.4 ahead and 4.4 up. SmoothFollow is
            // still disabled from the top view.
            transform.FindChild("Main Camera").transform.Rotate(new Vector3(20, 0, 0));
            transform.FindChild("Main Camera").transform.position = transform.FindChild("Main Camera").transform.position + transform.forward * 3.4f;
            transform.FindChild("Main Camera").transform.position = transform.FindChild("Main Camera").transform.position + transform.up * 4.4f;
            CurrentView = CameraViews.FrontView;
        }
        else if (CurrentView == CameraViews.FrontView)
        {
            CurrentView = CameraViews.Normal;
            // Returning to Normal only re-enables SmoothFollow, which then moves the camera back.
            transform.FindChild("Main Camera").GetComponent<SmoothFollow>().enabled = true;
        }
    }

    public virtual void ShiftGears()
    {
        int NewGear;
        // Upshift: picks the lowest gear index whose ratio brings front-left RPM below max. With
        // ratios {4, 2.5, 1.5}, max 3000 and the wheel at 900 rpm: 3600 fails and 2250 passes,
        // giving gear 1. If no gear qualifies, the current one is kept.
        if (EngineRPM >= MaxEngineRPM)
        {
            NewGear = CurrentGear;
            for (int i = 0; i < GearRatio.Length; i++)
            {
                if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM)
                {
                    NewGear = i;
                    break;
                }
            }
            CurrentGear = NewGear;
        }
        // Downshift: scans from the highest index down for the first ratio that keeps RPM above
        // min. At rest, no product exceeds 1000, so the gear stays put.
        if (EngineRPM <= MinEngineRPM)
        {
            NewGear = CurrentGear;
            for (int j = GearRatio.Length - 1; j >= 0; j--)
            {
                if (FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM)
                {
                    NewGear = j;
                    break;
                }
            }
            CurrentGear = NewGear;
        }
    }

    public virtual int getGripValue()
    {
        // Mass is 100 plus one grip step for each purchase level from 0 to 3; any other count,
        // including 4, gets five steps. With the default factor, count 2 gives 600 and count 4
        // gives 1350.
        int count = PlayerPrefs.GetInt("Purchase_Ferarri_Grip_Count", 0);
        print("grip  count : " + count);
        float gripValue = 100f;
        if (count == 0)
            gripValue = gripValue + 0;
        else if (count == 1)
            gripValue = gripValue + grip_change_factor;
        else if (count == 2)
            gripValue = gripValue + 2 * grip_change_factor;
        else if (count == 3)
            gripValue = gripValue + 3 * grip_change_factor;
        else
            gripValue = gripValue + 5 * grip_change_factor;
        return (int)gripValue;
    }

    public virtual float getSpeedValue()
    {
        int count = PlayerPrefs.GetInt("Purchase_Ferarri_Speed_Count", 0);
        print("speed count : " + count);
        // The multiplier is 0.6 plus 0.08 per level from 0 to 4; any other count gets five steps.
        // For example, count 3 gives 0.84.
        float speedValue = 0.6f;
        if (count == 0)
            speedValue = speedValue + 0;
        else if (count == 1)
            speedValue = speedValue + speed_change_factor;
        else if (count == 2)
            speedValue = speedValue + 2 * speed_change_factor;
        else if (count == 3)
            speedValue = speedValue + 3 * speed_change_factor;
        else if (count == 4)
            speedValue = speedValue + 4 * speed_change_factor;
        else
            speedValue = speedValue + 5 * speed_change_factor;
        return speedValue;
    }

    public virtual int getAccelerationValue()
    {
        int count = PlayerPrefs.GetInt("Purchase_Ferrari_Acceleration_Count", 0);
        // Torque is 200 plus 30 per level from 0 to 4, and any other count gets five steps, so
        // count 2 gives 260. The result is truncated to an int.
        float accelValue = 200f;
        if (count == 0)
            accelValue = accelValue + 0;
        else if (count == 1)
            accelValue = accelValue + acceleration_change_factor;
        else if (count == 2)
            accelValue = accelValue + 2 * acceleration_change_factor;
        else if (count == 3)
            accelValue = accelValue + 3 * acceleration_change_factor;
        else if (count == 4)
            accelValue = accelValue + 4 * acceleration_change_factor;
        else
            accelValue = accelValue + 5 * acceleration_change_factor;
        return (int)accelValue;
    }

    public virtual int getBrakeValue()
    {
        int count = PlayerPrefs.GetInt("Purchase_Ferrari_Brake_Count", 0);
        // Brake torque is 40 plus 15 per level from 0 to 3; any other count, including 4, gets
        // five steps, for 115.
        float brakeValue = 40f;
        if (count == 0)
            brakeValue = brakeValue + 0;
        else if (count == 1)
            brakeValue = brakeValue + 1 * brake_change_factor;
        else if (count == 2)
            brakeValue = brakeValue + 2 * brake_change_factor;
        else if (count == 3)
            brakeValue = brakeValue + 3 * brake_change_factor;
        else
            brakeValue = brakeValue + 5 * brake_change_factor;
        return (int)brakeValue;
    }

    public virtual TouchTracker BeginTracking(Touch touch)
    {
        // The tracker gets a reference to this script and is registered in both collections under
        // its fingerId, so later frames can find it from Update.
        TouchTracker tracker = new TouchTracker(touch, this);
        trackers.Add(tracker);
        trackerLookup[touch.fingerId] = tracker;
        return tracker;
    }

    public virtual void EndTracking(TouchTracker tracker)
    {
        // The lookup entry is set to null rather than removed. Update treats null as "not
        // tracked", so the same fingerId later starts a new tracker.
        tracker.End();
        trackers.Remove(tracker);
        trackerLookup[tracker.fingerId] = null;
    }
}
