/*
 * Drives an AI opponent car along a waypoint list by writing throttle, brake, handbrake and steer
 * values into an AxisCarController on every physics step. Start copies the waypoints from the
 * container, places the car above the waypoint at the static SavePoint and schedules LateStart 0.1
 * s later; until then FixedUpdate keeps pinning the car there. Each active step, FixedRaycasts
 * builds an avoidance steer from six rays, Navigation mixes it with the heading to the next
 * waypoint and updates progress, Resetting turns stall time into forward, reverse or brake modes,
 * and ApplyTorques turns those mode flags into pedal values. Trigger callbacks switch brake zones
 * on and off and stop the car at the finish. SavePoint and AI_StatusBar_fillAmount are static, so
 * every AI car reads and writes the same values.
 */
using UnityEngine;

public class AiCarController : MonoBehaviour
{
    private AxisCarController _AxisCarController;
    private Drivetrain drivetrain;

    /// <summary>
    /// Each ray length is both the maximum cast distance and the divisor that turns a hit distance
    /// into a 0..1 fade factor for that ray's steering.
    /// </summary>
    public int wideRayLength;
    public int tightRayLength;
    public int sideRayLength;

    /// <summary>
    /// Sum of the six ray contributions, rebuilt by FixedRaycasts each step. It is zero when no ray
    /// flagged a turn and can go past ±1 before Navigation clamps it.
    /// </summary>
    private float newInputSteer;
    private bool raycasting;
    private LayerMask obstacleLayers;

    /// <summary>
    /// Both counters count FixedUpdate steps, not seconds. resetTime counts steps spent slow or not
    /// moving forward, and resetTimeAI counts steps spent braking while no tight ray reports a stop
    /// target.
    /// </summary>
    public int resetTime;
    private int resetTimeAI;
    /// <summary>
    /// Set by StopAI when a tight-ray hit is closer than 0.7 × AIreversDist, and cleared when
    /// Resetting releases the brake.
    /// </summary>
    private bool AIreversCar;
    public float AIreversDist;

    /// <summary>
    /// Hit-distance thresholds below which StopCollider (StopColDistMilt) or StopAI (StopDistMilt)
    /// switch the car to braking.
    /// </summary>
    public float StopColDistMilt;
    public float StopDistMilt;

    /// <summary>
    /// Mode flags read by ApplyTorques. MoveRearTime and MoveBrakeTime are compared against
    /// resetTime, so they are measured in physics steps.
    /// </summary>
    public bool MoveBrake;
    public bool MoveRear;
    public float MoveRearTime = 5;
    public float MoveBrakeTime = 5;

    /// <summary>
    /// Set by the tight rays. While it is true, Resetting keeps resetTimeAI at zero, so the brake
    /// is not released.
    /// </summary>
    private bool RaycasForStop;


    public bool MoveForvard = true;

    public bool limitSpeed;

    /// <summary>
    /// Taken from AiBrakeZone.targetSpeed when the car enters a zone, and set back to 0 when it
    /// leaves.
    /// </summary>
    private float maxSpeedInBrakeZone;
    public bool inBrakeZone;

    public float maximumSpeed = 100;

    public float maxSpeedInBrakeZoneInStart = 55;

    public Transform[] waypointsCont;
    public int[] waypointsMaxSpeed;
    /// <summary>
    /// Compared with the length of the waypoint's offset in car space after the height has been
    /// flattened, so only horizontal distance counts.
    /// </summary>
    public int nextWaypointPassRadius = 5;
    /// <summary>
    /// A nonzero value replaces the shared SavePoint in Start. Zero leaves the current SavePoint as
    /// it is.
    /// </summary>
    public int STARTWaypoin;
    public int waypointsInt;
    /// <summary>
    /// Respawn index shared by all instances. It moves forward whenever any car passes a waypoint
    /// tagged restartAI_CheckPoint.
    /// </summary>
    public static int SavePoint;
    public AIRandomTraficWaypointsContainer AIRandomTraficWaypointsContainer;

    /// <summary>
    /// True when the avoidance sum is larger than 0.5 in magnitude; Navigation then steers only by
    /// the rays.
    /// </summary>
    public bool ignoreWaypointNow;
    public float ignoreWaypointFloat = 0.5f;
    public Vector3 nextWaypointPosition;
    /// <summary>
    /// The waypoint's sideways offset in car space × 0.2, clamped to ±1. It is positive when the
    /// waypoint lies to the right.
    /// </summary>
    public float navigatorInput;


    private Vector3 fwd;
    private Vector3 fwdUP;

    private Vector3 pivotPos;
    private RaycastHit hit;

    //////////===ПЕРЕМЕННЫЕ ДЛЯ RAYCAST====//////////

    private bool tightTurn;
    private bool wideTurn;
    private bool sideTurn;

    private bool tightTurn1;
    private bool wideTurn1;
    private bool sideTurn1;

    private float newinputSteer1;
    private float newinputSteer2;
    private float newinputSteer3;
    private float newinputSteer4;
    private float newinputSteer5;
    private float newinputSteer6;

    /// <summary>
    /// Scales the steering away from other bots. LateStart sets it to 0.6, and Resetting adds 0.2
    /// each time it ends a stall, up to 1.
    /// </summary>
    private float newinputSteerCar_bot; ///Управление для соперников//

    public bool stopAIInFinish = false;
    public bool AI_Destroy = false;
    public static float AI_StatusBar_fillAmount;
    private bool LateStartAI;

    /// <summary>
    /// Largest squared vertical velocity seen so far. Going over 1800 (about 42.4 units/s up or
    /// down) triggers a respawn.
    /// </summary>
    public float velocity_Y_MAX;

    [Header("CheckPointDistance")]
    public float CheckPointDistance;
    [Header("CheckPointDistance")]
    public float StartCheckPointDistance;
    [Header("CheckPointDistance")]
    public float valueDistance;

    public float deltaStatusBar;
    public float minStatusBar;
    public float maxStatusBar;
    public float StatusBar_fill;

    /// <summary>
    /// Number of stalled steps after which Resetting sets AI_Destroy, which respawns the car on the
    /// next FixedUpdate.
    /// </summary>
    public int destroyTime = 250;

    void Start()
    {
        _AxisCarController = GetComponent<AxisCarController>();
        drivetrain = GetComponent<Drivetrain>();

        // Both arrays are sized from the container, so the container must be assigned before
        // Start. waypointsMaxSpeed is only allocated here.
        waypointsCont = new Transform[AIRandomTraficWaypointsContainer.waypoints.Count];
        waypointsMaxSpeed = new int[AIRandomTraficWaypointsContainer.waypoints.Count];

        for (int i = 0; i < waypointsCont.Length; i++)
        {
            waypointsCont[i] = AIRandomTraficWaypointsContainer.waypoints[i];
        }

        if (STARTWaypoin != 0)
        {
            SavePoint = STARTWaypoin;
        }

        // Spawns 4 units above the save point with that waypoint's rotation and no velocity.
        drivetrain.body.transform.position = waypointsCont[SavePoint].position + new Vector3(0, 4, 0);
        drivetrain.body.transform.rotation = waypointsCont[SavePoint].rotation;
        drivetrain.body.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        drivetrain.body.GetComponent<AerodynamicResistance>().dragForce = 0;
        // The target is the waypoint after the save point, or the save point itself when it is the last.
        waypointsInt = Mathf.Clamp(SavePoint + 1, 0, waypointsCont.Length - 1);

        LateStartAI = false;
        AI_Destroy = false;
        Data.AI_LevelFinished = false;
        stopAIInFinish = false;
        // During this 0.1 s LateStartAI is false, so FixedUpdate takes its outer else branch. That
        // branch keeps the car pinned at the save point with drag 1000.
        Invoke("LateStart", 0.1f);

        gameObject.GetComponentInChildren<ChangeModelForCarsShop>().RandomChangeMesh();
    }

    void LateStart()
    {
        _AxisCarController = GetComponent<AxisCarController>();
        drivetrain = GetComponent<Drivetrain>();

        // Starting inputs. They are overwritten by Navigation and ApplyTorques on the first active
        // step.
        _AxisCarController.AiThrottle = 1;
        _AxisCarController.AiSteer = 1;

        LateStartAI = true;

        // The rays only hit colliders on the Default and STOP layers. Everything else is invisible
        // to avoidance.
        obstacleLayers = LayerMask.GetMask("Default", "STOP");

        ignoreWaypointFloat = 0.5f;
        newinputSteerCar_bot = 0.6f; ///Управление для соперников//

        fwdUP = drivetrain.myTransform.up;

        tightTurn = false;
        wideTurn = false;
        sideTurn = false;

        tightTurn1 = false;
        wideTurn1 = false;
        sideTurn1 = false;

        newinputSteer1 = 0;
        newinputSteer2 = 0;
        newinputSteer3 = 0;
        newinputSteer4 = 0;
        newinputSteer5 = 0;
        newinputSteer6 = 0;
        MoveForvard = true;
        MoveBrake = false;
        MoveRear = false;
    }

    void FixedUpdate()
    {
        // Three paths: normal driving; permanent braking after the finish or level end; and a
        // respawn, taken before LateStart and on the step after AI_Destroy is set.
        if (LateStartAI && AI_Destroy == false)
        {
            if (stopAIInFinish == false && Data.LevelFinished == false)
            {
                // Dead zone that zeroes small leftover steer from the previous step.
                if (Mathf.Abs(_AxisCarController.AiSteer) < 0.08)
                {
                    _AxisCarController.AiSteer = 0;
                }

                // The ray origin sits half a unit above the first powered wheel, so the rays pass
                // over low ground.
                pivotPos = new Vector3(drivetrain.myTransform.localPosition.x, drivetrain.poweredWheels[0].transform.position.y + 0.5f, drivetrain.myTransform.localPosition.z);
                fwd = drivetrain.myTransform.forward;
                fwdUP = drivetrain.myTransform.up;

                // Squared vertical speed, so falls and launches both count.
                if (velocity_Y_MAX < drivetrain.body.velocity.y * drivetrain.body.velocity.y)
                {
                    velocity_Y_MAX = drivetrain.body.velocity.y * drivetrain.body.velocity.y;
                }

                // Setting AI_Destroy sends the next step into the respawn branch, which moves the
                // car back to SavePoint and clears AI_Destroy again.
                if (velocity_Y_MAX > 1800)
                {
                    drivetrain.body.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                    drivetrain.body.GetComponent<AerodynamicResistance>().dragForce = 0;
                    AI_Destroy = true;
                    velocity_Y_MAX = 0;
                }

                // The order matters. Navigation reads the steer and ignore flag built by
                // FixedRaycasts, and ApplyTorques reads the mode flags that Resetting has just
                // set.
                FixedRaycasts();
                Navigation();
                Resetting();
                ApplyTorques();
            }
            else
            {
                // Once finished, the car brakes fully and its control is turned off each step.
                // Nothing shown clears stopAIInFinish back to false.
                MoveForvard = false;
                MoveBrake = true;
                MoveRear = false;
                _AxisCarController.AiBrake = 1;
                _AxisCarController.AiThrottle = 0;
                _AxisCarController.AiSteer = 0;
                _AxisCarController.ActiveControl = false;
            }
        }
        else
        {
            // Respawn: zero velocity, drag 1000, placed 4 units above SavePoint, target set to the
            // next waypoint, and all modes and counters reset.
            AI_Destroy = false;
            drivetrain.body.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            drivetrain.body.GetComponent<AerodynamicResistance>().dragForce = 1000;
            drivetrain.body.transform.position = waypointsCont[SavePoint].position + new Vector3(0, 4, 0);
            drivetrain.body.transform.rotation = waypointsCont[SavePoint].rotation;
            waypointsInt = Mathf.Clamp(SavePoint + 1, 0, waypointsCont.Length - 1);
            MoveForvard = true;
            MoveBrake = false;
            MoveRear = false;
            resetTime = 0;
            resetTimeAI = 0;
        }
    }

    //Сопернику указывают напрвление движения
    private void Navigation()
    {
        // When reversing, the steer is mirrored, because the car travels backwards.
        if (!MoveRear)
        {
            if (!ignoreWaypointNow)
            {
                // navigatorInput here is still the value from the previous step, since it is only
                // recomputed below.
                _AxisCarController.AiSteer = Mathf.Clamp(navigatorInput + newInputSteer, -1, 1);
            }
            else
            {
                _AxisCarController.AiSteer = Mathf.Clamp(newInputSteer, -1, 1);
            }
        }
        else
        {
            _AxisCarController.AiSteer = Mathf.Clamp(-navigatorInput - newInputSteer, -1, 1);
        }
        if (waypointsCont[waypointsInt] != null)
        {
            // The waypoint is moved into car space at the car's own height, so x is the sideways
            // offset and the height difference is ignored.
            nextWaypointPosition = drivetrain.myTransform.InverseTransformPoint(waypointsCont[waypointsInt].position.x, drivetrain.myTransform.position.y, waypointsCont[waypointsInt].position.z);
            // Example: a waypoint 3 units to the right gives 0.6; 5 or more units saturates at 1.
            navigatorInput = Mathf.Clamp(nextWaypointPosition.x * 0.2f, -1, 1);
        }

        // Tag check before advancing, so SavePoint becomes the tagged waypoint just reached.
        if (nextWaypointPosition.magnitude < nextWaypointPassRadius)
        {
            if (waypointsCont[waypointsInt].gameObject.CompareTag("restartAI_CheckPoint"))
            {
                SavePoint = waypointsInt;
            }

            // Running past the end wraps to Length−2. With 10 waypoints, passing index 9 gives 10,
            // which becomes 8, so the car keeps cycling between the last two.
            waypointsInt++;
            if (waypointsInt >= waypointsCont.Length)
            {
                waypointsInt = waypointsCont.Length - 2;
            }

            // Records the distance to the following waypoint at the moment of advancing; this is
            // the 0% reference for valueDistance.
            if (waypointsInt + 1 < waypointsCont.Length)
            {
                CheckDistance(waypointsCont[waypointsInt + 1]);
            }
            StartCheckPointDistance = CheckPointDistance;
        }
        if (waypointsInt + 1 < waypointsCont.Length)
        {
            CheckDistance(waypointsCont[waypointsInt + 1].transform);
        }

        // The fraction of that distance already covered. Example: start 40, now 10 → 0.75.
        // Mathf.Lerp below clamps it, so values outside 0..1 are pinned to the bar's ends.
        valueDistance = 1 - CheckPointDistance / StartCheckPointDistance;

        //запись значения для статус бара
        minStatusBar = waypointsInt / (float)waypointsCont.Length;
        maxStatusBar = (waypointsInt + 1) / (float)waypointsCont.Length;
        if (waypointsInt == 0)
        {
            deltaStatusBar = 0;
        }
        else
        {
            deltaStatusBar = 1f / waypointsCont.Length;
        }
        // The static value is overwritten by whichever AI car ran last in this step.
        StatusBar_fill = AI_StatusBar_fillAmount = deltaStatusBar + Mathf.Lerp(minStatusBar, maxStatusBar, valueDistance);
    }

    /// <summary>
    /// Straight 3D distance from this object's transform to the given waypoint, height included.
    /// </summary>
    void CheckDistance(Transform value)
    {
        CheckPointDistance = Vector3.Distance(value.position, transform.position);
    }

    //сопернику стоп, при столкновении либо с другим соперником либо со стеной
    private void StopCollider(RaycastHit hit, float stopDistance)
    {
        // Resetting both counters keeps this stop from counting as a stall. Resetting runs after
        // the rays, so resetTime restarts from 0 each step while the stop holds.
        if (hit.distance < stopDistance && !MoveRear)
        {
            MoveForvard = false;
            MoveBrake = true;
            resetTime = 0;
            resetTimeAI = 0;
        }
    }

    private void StopAI(RaycastHit hit, float stopDistance)
    {
        if (hit.distance < stopDistance && !MoveRear)
        {
            MoveForvard = false;
            MoveBrake = true;
        }

        // This check ignores MoveRear, so a very close hit brakes the car even while it is
        // reversing.
        if (hit.distance < AIreversDist * 0.7f)
        {
            MoveForvard = false;
            MoveBrake = true;
            AIreversCar = true;
        }
    }

    private void Resetting()
    {
        // A step counts as stalled if speed is at most 1 km/h or the body's forward velocity
        // component is below 2. Any other step clears the count.
        if (_AxisCarController.veloKmh <= 1 || drivetrain.myTransform.InverseTransformDirection(drivetrain.body.velocity).z < 2)
        {
            resetTime++;
        }
        else
        {
            resetTime = 0;
        }

        if (resetTime >= MoveRearTime)
        {
            MoveForvard = MoveBrake = false;
            MoveRear = true;
        }

        // Ends a reverse or stop once the stall lasts MoveBrakeTime steps or speed reaches 20
        // km/h. With both times at 5, the reverse branch above and this one fire in the same call
        // and the car ends up braking.
        if (resetTime >= MoveBrakeTime || _AxisCarController.veloKmh >= 20)
        {
            if (!MoveForvard)
            {
                MoveForvard = MoveRear = false;
                MoveBrake = true;
                // Each release lowers ignoreWaypointFloat by 0.1, giving 0.5 → 0.4 → 0.3 → 0.2 →
                // 0.25. It also raises the steer scale for other bots by 0.2, capped at 1.
                ignoreWaypointFloat = ignoreWaypointFloat - 0.1f;
                if (ignoreWaypointFloat <= 0.2f)
                {
                    ignoreWaypointFloat = 0.25f;
                }
                newinputSteerCar_bot = newinputSteerCar_bot + 0.2f;
                if (newinputSteerCar_bot > 1) { newinputSteerCar_bot = 1; }
            }
        }

        // After 40 braking steps without a tight-ray stop target, the brake is released and the
        // car drives forward again.
        if (!RaycasForStop && MoveBrake)
        {
            resetTimeAI++;
            if (resetTimeAI >= 40)
            {
                AIreversCar = MoveBrake = false;
                MoveForvard = true;
            }
        }
        else
        {
            resetTimeAI = 0;
        }

        // Only arms AI_Destroy and stops the body. The actual respawn happens in the next
        // FixedUpdate.
        if (resetTime >= destroyTime)
        {
            if (AI_Destroy == false)
            {
                AI_Destroy = true;
                drivetrain.body.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                drivetrain.body.GetComponent<AerodynamicResistance>().dragForce = 0;
            }
        }
    }

    //запускаются линейки для избежания столкновения и коррекции траектории соперника
    private void FixedRaycasts()
    {
        // All flags and contributions are cleared first, so nothing carries over from the previous
        // step.
        tightTurn = false;
        wideTurn = false;
        sideTurn = false;

        tightTurn1 = false;
        wideTurn1 = false;
        sideTurn1 = false;

        newinputSteer1 = 0;
        newinputSteer2 = 0;
        newinputSteer3 = 0;
        newinputSteer4 = 0;
        newinputSteer5 = 0;
        newinputSteer6 = 0;

        // White rays show the idle casts. Hits redraw them red, blue or green according to the
        // tag.
        Debug.DrawRay(pivotPos, Quaternion.AngleAxis(+30, fwdUP) * fwd * wideRayLength, Color.white);
        Debug.DrawRay(pivotPos, Quaternion.AngleAxis(-30, fwdUP) * fwd * wideRayLength, Color.white);
        /// ///  ///  ///  ///       ///  ///  ///  RAYCAST +30     ///       /// ///  ///  ///  ///        ///

        if (Physics.Raycast(pivotPos, Quaternion.AngleAxis(+30, fwdUP) * fwd, out hit, wideRayLength, obstacleLayers))
        {
            // The wide and side rays only colour StopCollider hits; they never steer or brake for
            // them.
            if (hit.collider.CompareTag("StopCollider"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(+30, fwdUP) * fwd * wideRayLength, Color.red);
            }
            else if (hit.collider.CompareTag("Car_bot"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(+30, fwdUP) * fwd * wideRayLength, Color.red);
                // Rays at positive angles point to the car's right and push the steer negative,
                // and the mirrored rays push it positive. The push fades to 0 at the ray's end.
                // Example: length 20, hit at 5, scale 0.6 → Lerp(−0.42, 0, 0.25) = −0.315.
                newinputSteer1 = Mathf.Lerp(-0.7f * newinputSteerCar_bot, 0f, hit.distance / wideRayLength);
                wideTurn = true;
            }
            else if (hit.collider.CompareTag("Buildings"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(+30, fwdUP) * fwd * wideRayLength, Color.blue);
                newinputSteer1 = Mathf.Lerp(-0.7f, 0f, hit.distance / wideRayLength);
                wideTurn = true;
            }
            else
            {
                newinputSteer1 = 0;
                wideTurn = false;
            }
        }
        else
        {
            newinputSteer1 = 0;
            wideTurn = false;
        }

        /// ///  ///  ///  ///       ///  ///  ///  RAYCAST -30     ///       /// ///  ///  ///  ///        ///
        if (Physics.Raycast(pivotPos, Quaternion.AngleAxis(-30, fwdUP) * fwd, out hit, wideRayLength, obstacleLayers))
        {

            if (hit.collider.CompareTag("StopCollider"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(-30, fwdUP) * fwd * wideRayLength, Color.red);
            }
            else if (hit.collider.CompareTag("Car_bot"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(-30, fwdUP) * fwd * wideRayLength, Color.red);
                newinputSteer4 = Mathf.Lerp(0.7f * newinputSteerCar_bot, 0f, hit.distance / wideRayLength);
                wideTurn1 = true;
            }
            else if (hit.collider.CompareTag("Player"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(-30, fwdUP) * fwd * wideRayLength, Color.green);
                // Sets +1 without setting wideTurn1, so it only reaches the sum when some other
                // ray flagged a turn.
                newinputSteer4 = 1f;
            }
            else if (hit.collider.CompareTag("Buildings"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(-30, fwdUP) * fwd * wideRayLength, Color.blue);
                newinputSteer4 = Mathf.Lerp(0.7f, 0f, hit.distance / wideRayLength);
                wideTurn1 = true;
            }
            else
            {
                newinputSteer4 = 0;
                wideTurn1 = false;
            }
        }
        else
        {
            newinputSteer4 = 0;
            wideTurn1 = false;
        }
        /// ///  ///  ///  ///       ///  ///  ///  RAYCAST 70     SIDE  ///       /// ///  ///  ///  ///        ///
        Debug.DrawRay(pivotPos, Quaternion.AngleAxis(+70, fwdUP) * fwd * sideRayLength, Color.white);
        Debug.DrawRay(pivotPos, Quaternion.AngleAxis(-70, fwdUP) * fwd * sideRayLength, Color.white);

        // Hits on this car's own hierarchy are skipped on the side rays.
        if (Physics.Raycast(pivotPos, Quaternion.AngleAxis(+70, fwdUP) * fwd * sideRayLength, out hit, sideRayLength, obstacleLayers) && hit.transform.root != transform)
        {
            if (hit.collider.CompareTag("StopCollider"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(+70, fwdUP) * fwd * sideRayLength, Color.red);
            }
            else if (hit.collider.CompareTag("Car_bot"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(+70, fwdUP) * fwd * sideRayLength, Color.red);
                newinputSteer5 = Mathf.Lerp((-1) * newinputSteerCar_bot, 0f, hit.distance / sideRayLength);
                sideTurn = true;
            }
            else if (hit.collider.CompareTag("Buildings"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(+70, fwdUP) * fwd * sideRayLength, Color.blue);
                newinputSteer5 = Mathf.Lerp(-1f, 0, hit.distance / sideRayLength);
                sideTurn = true;
            }
            else
            {
                newinputSteer5 = 0;
                sideTurn = false;
            }

        }
        else
        {
            newinputSteer5 = 0;
            sideTurn = false;
        }

        /// ///  ///  ///  ///       ///  ///  ///  RAYCAST -70     SIDE  ///       /// ///  ///  ///  ///        ///
        if (Physics.Raycast(pivotPos, Quaternion.AngleAxis(-70, fwdUP) * fwd * sideRayLength, out hit, sideRayLength, obstacleLayers) && hit.transform.root != transform)
        {
            if (hit.collider.CompareTag("StopCollider"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(-70, fwdUP) * fwd * sideRayLength, Color.red);
            }
            else if (hit.collider.CompareTag("Car_bot"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(-70, fwdUP) * fwd * sideRayLength, Color.red);
                newinputSteer6 = Mathf.Lerp(1f * newinputSteerCar_bot, 0f, hit.distance / sideRayLength);
                sideTurn1 = true;
            }
            else if (hit.collider.CompareTag("Buildings"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(-70, fwdUP) * fwd * sideRayLength, Color.blue);
                newinputSteer6 = Mathf.Lerp(1f, 0, hit.distance / sideRayLength);
                sideTurn1 = true;
            }
            else
            {
                newinputSteer6 = 0;
                sideTurn1 = false;
            }
        }
        else
        {
            newinputSteer6 = 0;
            sideTurn1 = false;
        }

        /// ///  ///  ///  ///       ///  ///  ///  RAYCAST 15     TIGHT  ///       /// ///  ///  ///  ///        ///
        Debug.DrawRay(pivotPos, Quaternion.AngleAxis(+15, fwdUP) * fwd * tightRayLength, Color.white);
        Debug.DrawRay(pivotPos, Quaternion.AngleAxis(-15, fwdUP) * fwd * tightRayLength, Color.white);
        // The tight ±15° rays are the only ones that can stop or brake the car, through
        // StopCollider and StopAI.
        if (Physics.Raycast(pivotPos, Quaternion.AngleAxis(+15, fwdUP) * fwd, out hit, tightRayLength, obstacleLayers))
        {
            if (hit.collider.CompareTag("StopCollider"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(+15, fwdUP) * fwd * tightRayLength, Color.red);
                StopCollider(hit, StopColDistMilt);
                RaycasForStop = true;
            }
            else if (hit.collider.CompareTag("Car_bot") || hit.collider.CompareTag("StopCollider"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(+15, fwdUP) * fwd * tightRayLength, Color.red);
                newinputSteer3 = Mathf.Lerp(-1f * newinputSteerCar_bot, 0f, hit.distance / tightRayLength);
                tightTurn = RaycasForStop = true;
                StopAI(hit, StopDistMilt);
            }
            else if (hit.collider.CompareTag("Player"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(+15, fwdUP) * fwd * tightRayLength, Color.red);
                StopAI(hit, StopDistMilt);
                RaycasForStop = tightTurn = true;
                // A Player hit on this ray uses a full −1 push, not scaled by
                // newinputSteerCar_bot.
                newinputSteer3 = Mathf.Lerp((-1), 0f, hit.distance / tightRayLength);
            }
            else if (hit.collider.CompareTag("Buildings"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(+15, fwdUP) * fwd * tightRayLength, Color.blue);
                newinputSteer3 = Mathf.Lerp(-1f, 0f, hit.distance / tightRayLength);
                tightTurn = RaycasForStop = true;
            }
            else
            {
                // Only the +15° ray clears RaycasForStop. The −15° ray runs after it and can still
                // set the flag back to true.
                RaycasForStop = false;
                newinputSteer3 = 0;
                tightTurn = false;
            }
        }
        else
        {
            RaycasForStop = false;
            newinputSteer3 = 0;
            tightTurn = false;
        }

        /// ///  ///  ///  ///       ///  ///  ///  RAYCAST -15     TIGHT  ///       /// ///  ///  ///  ///        ///
        if (Physics.Raycast(pivotPos, Quaternion.AngleAxis(-15, fwdUP) * fwd, out hit, tightRayLength, obstacleLayers))
        {
            if (hit.collider.CompareTag("StopCollider"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(-15, fwdUP) * fwd * tightRayLength, Color.red);
                StopCollider(hit, StopColDistMilt);
                RaycasForStop = true;
            }
            else if (hit.collider.CompareTag("Car_bot"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(-15, fwdUP) * fwd * tightRayLength, Color.green);
                newinputSteer2 = Mathf.Lerp(1f * newinputSteerCar_bot, 0f, hit.distance / tightRayLength);
                tightTurn1 = true;
            }
            else if (hit.collider.CompareTag("Buildings"))
            {
                Debug.DrawRay(pivotPos, Quaternion.AngleAxis(-15, fwdUP) * fwd * tightRayLength, Color.blue);
                newinputSteer2 = Mathf.Lerp(1f, 0f, hit.distance / tightRayLength);
                tightTurn1 = true;
            }
            else
            {
                newinputSteer2 = 0;
                tightTurn1 = false;
            }
        }
        else
        {
            newinputSteer2 = 0;
            tightTurn1 = false;
        }

        /// ///  ///  ///  ///       ///  ///  ///  VALUE     TIGHT  ///       /// ///  ///  ///  ///        ///
        if (wideTurn || wideTurn1 || tightTurn || tightTurn1 || sideTurn || sideTurn1)
        {
            raycasting = true;
        }
        else
        {
            raycasting = false;
        }

        if (raycasting)
        {
            newInputSteer = newinputSteer1 + newinputSteer2 + newinputSteer3 + newinputSteer4 + newinputSteer5 + newinputSteer6;
        }
        else
        {
            newInputSteer = 0;
        }

        // Example: −0.315 + −0.4 = −0.715, so the waypoint heading is dropped for this step.
        if (raycasting && Mathf.Abs(newInputSteer) > 0.5f)
        {
            ignoreWaypointNow = true;
        }
        else
        {
            ignoreWaypointNow = false;
        }
    }

    private void ApplyTorques()
    {
        // Outside a brake zone while moving forward at or above maximumSpeed, brake and handbrake
        // grow with |steer| up to 0.25.
        if (!inBrakeZone && MoveForvard)
        {
            if (_AxisCarController.veloKmh >= maximumSpeed)
            {
                _AxisCarController.AiBrake = _AxisCarController.AiHandbrake = Mathf.Lerp(0, 0.25f, Mathf.Abs(_AxisCarController.AiSteer));
            }
            else
            {
                _AxisCarController.AiBrake = _AxisCarController.AiHandbrake = 0;
            }
        }
        else
        {
            // Brakes in proportion to how far speed is over the zone target. Example: target 40 at
            // 60 km/h → 0.5; below the target the Lerp clamps to 0.
            _AxisCarController.AiBrake = Mathf.Lerp(0, 1, (_AxisCarController.veloKmh - maxSpeedInBrakeZone) / maxSpeedInBrakeZone);
        }

        if (!inBrakeZone)
        {
            if (_AxisCarController.veloKmh >= maximumSpeed)
            {
                if (MoveForvard)
                {
                    // Example: navigatorInput 0.2 and steer 0.4 → clamp(0.8) − 0.2 = 0.6 throttle.
                    _AxisCarController.AiThrottle = Mathf.Clamp((1) - (Mathf.Abs(navigatorInput)), 0.5f, 1) - Mathf.Abs(newInputSteer) / 2;
                    _AxisCarController.AiHandbrake = 0;
                }
                else
                {
                    _AxisCarController.AiThrottle = 0;
                }
            }
            else
            {
                if (MoveForvard)
                {
                    _AxisCarController.AiThrottle = 1;
                    _AxisCarController.AiHandbrake = 0;
                }
                else
                {
                    _AxisCarController.AiThrottle = 0;
                }
            }

            if (limitSpeed)
            {
                // The factor Lerp(10, 0, v/max) stays at 1 up to 90% of maximumSpeed, then drops
                // to 0 at the limit. Example: 95% → 0.5.
                _AxisCarController.AiThrottle = _AxisCarController.AiThrottle * Mathf.Clamp01(Mathf.Lerp(10, 0, (_AxisCarController.veloKmh) / (maximumSpeed)));
            }
        }
        else
        {
            if (MoveForvard)
            {
                // Throttle falls linearly from 1 at standstill to 0 at the zone's target speed.
                _AxisCarController.AiThrottle = Mathf.Lerp(1, 0, _AxisCarController.veloKmh / maxSpeedInBrakeZone);
                _AxisCarController.AiHandbrake = 0;
            }
            else
            {
                _AxisCarController.AiThrottle = 0;
            }
        }

        // Reverse and brake modes override everything above with full brake and handbrake.
        if (MoveRear || MoveBrake)
        {
            _AxisCarController.AiBrake = _AxisCarController.AiHandbrake = 1;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Entering a zone stores its target speed, which ApplyTorques uses for both throttle and
        // braking.
        if (col.gameObject.GetComponent<AiBrakeZone>())
        {
            inBrakeZone = true;
            maxSpeedInBrakeZone = col.gameObject.GetComponent<AiBrakeZone>().targetSpeed;
        }

        if (col.gameObject.GetComponent<CheckPoint>())
        {
            // Entering a finish checkpoint sends FixedUpdate into its permanent braking path.
            if (col.gameObject.GetComponent<CheckPoint>().FinishCheckPoint)
            {
                stopAIInFinish = true;
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        // Leaving a zone restores the normal maximumSpeed logic.
        if (col.gameObject.GetComponent<AiBrakeZone>())
        {
            inBrakeZone = false;
            maxSpeedInBrakeZone = 0;
        }
    }
}
