/// <summary>
/// Per-frame helpers for a driving scene. SmoothFollow keeps the camera behind and above a target,
/// easing its yaw and height each LateUpdate. TouchTracker follows one finger: its first contact
/// hit-tests the PlayerCar_Script button rects to latch forward, reverse, brake or gear toggle;
/// each Update writes the shared static speed and brake values, and End zeroes them.
/// WheelAlignment_Script places and spins a wheel mesh from its WheelCollider and spawns a slip
/// effect on hard sideways slip.
/// </summary>
[System.Serializable]
[UnityEngine.AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public int wantedRotationAngle;
    public int wantedHeight;
    public float currentRotationAngle;
    public float currentHeight;
    [System.NonSerialized]
    public static int vehicle_index = 0;
    public UnityEngine.Transform[] mVehicles;
    void LateUpdate()
    {
        // Without a target the camera stays where it is.
        if (!target)
            return;
        // Both wanted values are cast to int, so they are truncated: a yaw of 37.8 becomes 37.
        wantedRotationAngle = (int)target.eulerAngles.y;
        wantedHeight = (int)(target.position.y + height);
        currentRotationAngle = transform.eulerAngles.y;
        currentHeight = transform.position.y;
        // The lerp factor is damping times frame time: with rotationDamping 3 and a 0.02 s frame,
        // each frame closes 6% of the gap; LerpAngle takes the short way round, so going from 350
        // to 10 degrees passes through 0.
        currentRotationAngle = UnityEngine.Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * UnityEngine.Time.deltaTime);
        currentHeight = UnityEngine.Mathf.Lerp(currentHeight, wantedHeight, heightDamping * UnityEngine.Time.deltaTime);
        UnityEngine.Quaternion currentRotation = UnityEngine.Quaternion.Euler(0, currentRotationAngle, 0);
        // The camera is put on the target, then pushed back along the eased yaw by distance: with
        // the target at the origin, yaw 0 and distance 10, it lands at z = -10 before its height
        // is replaced.
        transform.position = target.position;
        transform.position = transform.position - (currentRotation * UnityEngine.Vector3.forward * distance);
        UnityEngine.Vector3 pos = transform.position;
        pos.y = currentHeight;
        transform.position = pos;
        transform.LookAt(target);
    }
}

[System.Serializable]
public class TouchTracker
{
    [System.Serializable]
    public enum eDirections
    {
        Right,
        Left,
        Down,
        Up,
    }
    public int fingerId;
    public UnityEngine.Touch touch;
    public bool isDirty;
    public float totalTime;
    public UnityEngine.Touch firstTouch;
    UnityEngine.Transform cube;
    UnityEngine.Camera cameraC;
    public bool gearChanged;
    public UnityEngine.Transform target;

    public bool moveForward;
    public bool moveBackward;
    public bool brake;
    public PlayerCar_Script player;
    public bool Accelerate;
    public bool isSteering;
    public bool steer;
    public bool m = true;
    public bool cs;
    UnityEngine.AudioSource mAudioSource;
    UnityEngine.AudioClip mRevurseAudioClip;
    public float brake_change_factor = 10;
    public float speed_change_factor = 0.2f;
    /// <summary>
    /// Begin latches the buttons the finger started on and Update applies their values at once, so
    /// the first frame already drives the car.
    /// </summary>
    public TouchTracker(UnityEngine.Touch firstTouch, PlayerCar_Script script)
    {

        fingerId = firstTouch.fingerId;
        this.firstTouch = firstTouch;
        player = script;
        Begin(firstTouch);
        Update(firstTouch);
    }

    public virtual void Begin(UnityEngine.Touch touch)
    {
        // Touch y counts up from the bottom; flipping it matches the top-left origin that the
        // button rects use.
        var pos = new UnityEngine.Vector2(touch.position.x, UnityEngine.Screen.height - touch.position.y);
        if (player.btnForwardRect.Contains(pos))
        {
            player.ForwardButtonPressed = true;

            // ForwardButtonPressed was just set, so only isParkingGear decides: true latches
            // forward, false latches reverse.
            if (PlayerCar_Script.isParkingGear && player.ForwardButtonPressed)
            {
                moveForward = true;

            }
            else if (PlayerCar_Script.isParkingGear == false && player.ForwardButtonPressed)
            {
                moveBackward = true;
            }

        }

        if (player.btnBrakeRect.Contains(pos))
        {
            PlayerCar_Script.BrakeButtonPressed = true;
            brake = true;
        }
        // Each new touch on this rect flips the shared gear flag.
        if (player.tglbtnParkingRect.Contains(pos))
        {
            isSteering = true;

            if (!PlayerCar_Script.isParkingGear)
            {
                PlayerCar_Script.isParkingGear = true;
            }
            else
            {

                PlayerCar_Script.isParkingGear = false;
            }

        }
    }

    public virtual void Update(UnityEngine.Touch touch)
    {
        this.touch = touch;
        var pos = new UnityEngine.Vector2(touch.position.x, UnityEngine.Screen.height - touch.position.y);

        isDirty = true;


        // Forward is checked before reverse. A gear flip while moving forward switches to reverse,
        // and the block below applies negative speed in the same call. A flip back to forward only
        // applies speed on the next Update.
        if (moveForward)
        {
            if (PlayerCar_Script.isParkingGear)
            {

                PlayerCar_Script.speed_value = getSpeedValue();

            }
            else
            {
                moveForward = false;
                moveBackward = true;
            }

        }

        if (moveBackward)
        {

            if (PlayerCar_Script.isParkingGear == false)
            {

                PlayerCar_Script.speed_value = -getSpeedValue();
            }
            else
            {
                PlayerCar_Script.isParkingGear = true;
                moveForward = true;
                moveBackward = false;

            }
        }



        if (brake)
        {
            PlayerCar_Script.brake_value = getBrakeValue();
        }
    }

    public virtual void Clean()
    {
        isDirty = false;
    }

    /// <summary>
    /// Clears only what this finger latched and zeroes the matching shared values.
    /// </summary>
    public virtual void End()
    {
        if (moveForward)
        {
            moveForward = false;
            player.ForwardButtonPressed = false;
            PlayerCar_Script.speed_value = 0;

        }
        if (moveBackward)
        {
            moveBackward = false;
            player.ForwardButtonPressed = false;
            PlayerCar_Script.speed_value = 0;

        }
        if (brake == true)
        {
            brake = false;
            PlayerCar_Script.BrakeButtonPressed = false;
            PlayerCar_Script.brake_value = 0;

        }


    }

    /// <summary>
    /// Brake is 40 plus count times brake_change_factor for a stored count of 0 to 5: count 3 with
    /// factor 10 gives 70. Any other count gives 40.
    /// </summary>
    public virtual int getBrakeValue()
    {

        int count = UnityEngine.PlayerPrefs.GetInt("Purchase_Ferrari_Brake_Count", 0);
        float brakevalue = 40;
        if (count == 0)
            brakevalue += 0;
        if (count == 1)
            brakevalue += 1 * brake_change_factor;
        if (count == 2)
            brakevalue += 2 * brake_change_factor;
        if (count == 3)
            brakevalue += 3 * brake_change_factor;
        if (count == 4)
            brakevalue += 4 * brake_change_factor;
        if (count == 5)
            brakevalue += 5 * brake_change_factor;
        return (int)brakevalue;
    }
    /// <summary>
    /// Speed is 1 plus count times speed_change_factor for counts 0 to 5: count 2 with 0.2 gives
    /// 1.4. Any other count gives 1. Update writes it to speed_value, negated in reverse.
    /// </summary>
    public virtual float getSpeedValue()
    {

        int count = UnityEngine.PlayerPrefs.GetInt("Purchase_Ferarri_Speed_Count", 0);
        UnityEngine.MonoBehaviour.print("speed count : " + count);
        float speedValue = 1;
        if (count == 0)
            speedValue += 0;
        if (count == 1)
            speedValue += speed_change_factor;
        if (count == 2)
            speedValue += 2 * speed_change_factor;
        if (count == 3)
            speedValue += 3 * speed_change_factor;
        if (count == 4)
            speedValue += 4 * speed_change_factor;
        else
    if (count == 5)
            speedValue += 5 * speed_change_factor;


        return speedValue;
    }
}




[System.Serializable]
public class WheelAlignment_Script : UnityEngine.MonoBehaviour
{
    public UnityEngine.WheelCollider CorrespondingCollider;

    public UnityEngine.GameObject SlipPrefab;

    private float RotationValue;
    void Update()
    {
        UnityEngine.RaycastHit hit;
        // Find collider world position and rotation

        UnityEngine.Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);

        // The ray goes down from the collider centre by suspension travel plus radius, the
        // farthest the tyre can reach the ground.
        if (UnityEngine.Physics.Raycast(ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, (CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius)))
        {

            // On a hit, the wheel centre sits one radius above the contact point. Otherwise it
            // hangs at full suspension extension.
            transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
        }
        else
        {
            transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
        }

        transform.rotation = CorrespondingCollider.transform.rotation * UnityEngine.Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0);
        // Multiplying rpm by 6 turns revolutions per minute into degrees per second (360/60): 100
        // rpm adds 600 degrees each second.
        RotationValue += CorrespondingCollider.rpm * 6 * UnityEngine.Time.deltaTime;

        UnityEngine.WheelHit CorrespondingGroundHit;
        CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);

        // While sideways slip stays above 2, a new slip object is spawned at the contact point
        // every frame.
        if (UnityEngine.Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 2.0f)
        {
            if (SlipPrefab)
            {
                UnityEngine.Object.Instantiate(SlipPrefab, CorrespondingGroundHit.point, UnityEngine.Quaternion.identity);
            }
        }
    }
}
