/*
 * Drives one AI traffic car on each physics step. Raycasts from half a unit above the wheel
 * colliders produce avoidance steering, a navigator component supplies route steering, and a stall
 * counter decides when to brake, reverse or resume. ApplyTorques then turns this into motor, brake
 * and smoothed steer values for CarControllerPretty.Move. The flags MoveForvard, MoveBrake and
 * MoveRear are shared state that every stage reads and rewrites, so the order inside FixedUpdate
 * matters. Awake chooses the navigator before Start initializes the controller, and a collision
 * switches to an alarm mode that flashes the turn lights and stops driving.
 */
using UnityEngine;

public class AITraficCarController : MonoBehaviour
{
    /// <summary>
    /// FrontTriger.TrigerActivate forces braking in FixedUpdate while not reversing. RearTriger
    /// blocks or ends a reverse, and Resetting enables its object only while the car is not moving
    /// forward.
    /// </summary>
    public TrigerCheck FrontTriger;
    public TrigerCheck RearTriger;

    
    private CarControllerPretty carControllerPretty;
    private Rigidbody rigid;
    public Transform rigidTransform;
    private AIRandomNavigation _Airandomnavigation;
    private AICircleNavigation _AIcirclenavigation;
    /// <summary>
    /// 1 selects AIRandomNavigation and 2 selects AICircleNavigation. 0 means neither was enabled
    /// in Awake, and Navigation then logs an error on every call.
    /// </summary>
    private int AInavigatotype;

    public int wideRayLength;
    public int tightRayLength;
    /// <summary>
    /// Base tight ray length, copied from tightRayLength in Start; ApplyTorques rebuilds
    /// tightRayLength from it by multiplying with WayMaximumSpeed each step.
    /// </summary>
    public int tightRayLengthInStart;
    public int sideRayLength;

    /// <summary>
    /// Sum of the six ray steering contributions, added to navigatorInput in Navigation.
    /// </summary>
    private float newInputSteer;
    private bool raycasting;
    public float raycastLength;
    private LayerMask obstacleLayers;

    public bool MoveForvard = true;

    /// <summary>
    /// Counts stops at a StopCollider. At 2, Resetting uses the short reverse timings; Resetting
    /// clears it when a reverse ends, and ApplyTorques clears it above speed 10.
    /// </summary>
    public int resetTimeAIChange;
    /// <summary>
    /// Consecutive fixed steps the car has been nearly stationary or not moving forward, compared
    /// against MoveRearTime and MoveBrakeTime.
    /// </summary>
    public int resetTime;
    public float ttime;
    private float MoveRearTime;
    private float MoveBrakeTime;
    /// <summary>
    /// Steps spent braking with the tight ray and the front trigger both clear; at 40 the car
    /// resumes forward.
    /// </summary>
    private int resetTimeAI;

    /// <summary>
    /// Set by StopAI when an obstacle is very close; selects the short reverse timings until the
    /// brake is released.
    /// </summary>
    private bool AIreversCar;
    public float AIreversDist;

    private bool StopCar;

    private bool stopColliderSeen;

    /// <summary>
    /// Overwritten on every step in ApplyTorques as maximumSpeedInStart * WayMaximumSpeed, so the
    /// inspector value does not persist.
    /// </summary>
    public float maximumSpeed = 22;
    public bool smoothedSteer = true;
    public int nextWaypointPassRadius = 2;
    public float withray;
    private float DistToSpeed;
    public float StopColDistMilt;
    public float StopDistMilt;

    /// <summary>
    /// Lowered by 0.1 after each reverse cycle down to 0.25, and restored to 0.5 in Start and
    /// whenever speed exceeds 10.
    /// </summary>
    public float ignoreWaypointFloat = 0.5f;
    public Vector3 nextWaypointPosition;
    public Vector3 nextWaypointPositionTurn;
    public Vector3 WaypointPositionTurn;
    /// <summary>
    /// navigatorInput is added to the ray steering in Navigation, and navigatorTurn drives the turn
    /// signals in TurnLights; this class does not write either of them.
    /// </summary>
    public float navigatorInput;
    public float navigatorTurn;

    private float steerInput;
    private float motorInput;
    private float brakeInput;
    private float smoothinput;

    public bool MoveBrake;
    public bool MoveRear;
    private float handbrake;

    /// <summary>
    /// True while the +7 degree tight ray hits anything. While it is false, a held brake can be
    /// released and the StopCollider tag is restored.
    /// </summary>
    private bool RaycasForStop;
    

    public bool limitSpeed;
    public int WayMaximumSpeed;
    public float maximumSpeedInStart;
    private float maximumSpeedInBrakeZone;
    public bool inBrakeZone;

    public Vector3 NavPosition;

    private Vector3 fwd;
    private Vector3 fwdUP;
    private Vector3 pivotPos;
    public bool TrigerBollFront;

    public bool headLightsOn;

    public bool Alarm;

    /// <summary>
    /// Blink counter shared by the alarm flash and both turn signals; each of them toggles
    /// headLightsOn when it reaches 10.
    /// </summary>
    private int time;

    private RaycastHit hit;
    private RaycastHit hitStop;
    private RaycastHit hitBack;

   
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

    private bool Front_light_left_null = true;

    public int AiGroupNum;

    /// <summary>
    /// Scale applied to avoidance steering when a ray hits another Car_bot. It is 0.6 after Start,
    /// rises by 0.2 per reverse cycle up to 1, and is set to 0.4 whenever speed exceeds 10.
    /// </summary>
    private float newinputSteerCar_bot;

    private bool Front_light_isEnabled;

    /// <summary>
    /// Set to 1 once this car has retagged its mesh as StopCollider during the current stop, so the
    /// tag change happens only once per stop.
    /// </summary>
    private int StopColliderNum;

    /// <summary>
    /// Remembers the rear trigger's last activation state, so SetActive runs only when MoveForvard
    /// changes.
    /// </summary>
    private int indexOneChange;

    /// <summary>
    /// A front ray hit opens the window for the ±70 degree side rays; SideRayTime counts its steps
    /// and closes it at 250.
    /// </summary>
    private bool SideRayActive;
    private int SideRayTime;

    public bool FinishParkingAI;//завершил ли свою работу скрипт AI

    /// <summary>
    /// Yelow records whether the shared blink last switched a turn light on (1) or off (2). Yelow1
    /// and Yelow2 become 3 once the left or right light has been switched off outside a turn, so
    /// that call is not repeated every step.
    /// </summary>
    private int Yelow;
    private int Yelow1;
    private int Yelow2;
    private bool Turnleft;
    private bool Turnright;
    private int timeTurn;

    private int random_light_On;
    public void Awake()
    {
        carControllerPretty = GetComponent<CarControllerPretty>();
        rigid = GetComponent<Rigidbody>();
        rigidTransform = GetComponent<Transform>();
        // Rays only detect colliders on the Default and STOP layers.
        obstacleLayers = LayerMask.GetMask(new string[] { "Default", "STOP" });

        // When both navigators are enabled, the random one wins: this block disables
        // AICircleNavigation, so the second check fails. Only AIRandomNavigation gets
        // Initialization called here.
        if (GetComponent<AIRandomNavigation>() != null && GetComponent<AIRandomNavigation>().enabled)
        {
            _Airandomnavigation = GetComponent<AIRandomNavigation>();
            AInavigatotype = 1;

            if (GetComponent<AICircleNavigation>() != null)
            {
                GetComponent<AICircleNavigation>().enabled = false;
            }
            _Airandomnavigation.Initialization();
        }

        if (GetComponent<AICircleNavigation>() != null && GetComponent<AICircleNavigation>().enabled)
        {
            _AIcirclenavigation = GetComponent<AICircleNavigation>();
            AInavigatotype = 2;
            if (GetComponent<AIRandomNavigation>() != null)
            {
                GetComponent<AIRandomNavigation>().enabled = false;
            }
        }
    }

    public void Start()
    {
        carControllerPretty.Initialization();
        carControllerPretty.changingGear = false;
        FrontTriger.TrigerActivate = false;
        RearTriger.TrigerActivate = false;

        ignoreWaypointFloat = 0.5f;
        newinputSteerCar_bot = 0.6f;
        // Must run before ApplyTorques first multiplies tightRayLength by WayMaximumSpeed;
        // otherwise the base length would already be scaled.
        tightRayLengthInStart = tightRayLength;

        fwdUP = rigidTransform.up;

        tightTurn = false;
        wideTurn = false;
        sideTurn = false;
        tightTurn1 = false;
        wideTurn1 = false;
        sideTurn1 = false;


        newinputSteer1 = 0f;
        newinputSteer2 = 0f;
        newinputSteer3 = 0f;
        newinputSteer4 = 0f;
        newinputSteer5 = 0f;
        newinputSteer6 = 0f;

        steerInput = 0f;
        motorInput = 0f;
        brakeInput = 0f;
        handbrake = 0f;
        smoothinput = 0f;
        MoveForvard = true;
        MoveBrake = false;
        MoveRear = false;

        // Front lights are toggled only when both are assigned. CarAlarm and TurnLights check this
        // flag instead of the references.
        Front_light_left_null = true;
        if (carControllerPretty.Front_light_left != null && carControllerPretty.Front_light_right != null)
        {
            Front_light_left_null = false;
        }
    }
    
    void FixedUpdate()
    {
        if (gameObject.active)
        {
            if (!Data.PowerUp_StopAICars)
            {
                // Only cars whose AiGroupNum matches RandomSpawn.GlobalAiWorkTimer sense, navigate
                // and recompute inputs this step. The others go straight to the trigger checks and
                // call Move with their previous inputs.
                if (AiGroupNum == RandomSpawn.GlobalAiWorkTimer)
                {
                    // Ray origin: the car's local x and z, at a height half a unit above the wheel
                    // colliders.
                    pivotPos = new Vector3(rigidTransform.localPosition.x, carControllerPretty.m_WheelCollidersLeft.transform.position.y + 0.5f, rigidTransform.localPosition.z);

                    // eulerAngles.x runs from 0 to 360, so this also catches a nose-up pitch such
                    // as 350; the 0.15 component then tilts the rays upward. The sideways
                    // steerInput * 0.5 bends every ray toward the current steering.
                    if (rigidTransform.eulerAngles.x > 12f)
                    {
                        fwd = rigidTransform.TransformDirection(new Vector3(steerInput * 0.5f, 0.15f, 1f));
                    }
                    else
                    {
                        fwd = rigidTransform.TransformDirection(new Vector3(steerInput * 0.5f, 0f, 1f));
                    }

                    fwdUP = rigidTransform.up;

                    // CarAlarm runs first, so an alarm raised by a collision skips the rest of the
                    // driving pipeline in the same step.
                    CarAlarm();
                    if (!Alarm)
                    {
                        // Order matters: FixedRaycasts fills newInputSteer, Navigation folds it
                        // into steerInput, Resetting updates the movement flags, and ApplyTorques
                        // turns flags and steering into inputs.
                        FixedRaycasts();

                        Navigation();

                        Resetting();

                        ApplyTorques();

                        TurnLights();
                    }
                }


                if (!Alarm)
                {
                    // Trigger overrides run for every group on every step and come after the
                    // inputs are computed, so they take precedence over ApplyTorques.
                    if (FrontTriger.TrigerActivate == true && MoveRear == false)
                    {
                        MoveForvard = false;
                        MoveBrake = true;
                        MoveRear = false;
                        brakeInput = 1f;
                        motorInput = 0f;
                    }

                    // A reverse is abandoned once speed exceeds 10 or the rear trigger fires.
                    if (carControllerPretty.speed > 10 || RearTriger.TrigerActivate)
                    {
                        if (MoveRear == true)
                        {
                            MoveForvard = false;
                            MoveBrake = true;
                            MoveRear = false;
                            brakeInput = 1f;
                            motorInput = 0f;
                        }
                    }


                    carControllerPretty.Move(smoothinput, motorInput, brakeInput, handbrake);
                }
                else
                {
                    MoveForvard = true;
                    // Alarm mode sends almost-zero motor and brake inputs with no steering.
                    carControllerPretty.Move(0f, 0.000001f, 0.000001f, 0f);
                }
            }
            else
            {
                // While Data.PowerUp_StopAICars is set, every car is held on full brake and the
                // raycast and navigation pipeline does not run.
                MoveForvard = false;
                MoveBrake = true;
                MoveRear = false;
                brakeInput = 1f;
                motorInput = 0f;
                if (!Alarm)
                {
                    carControllerPretty.Move(smoothinput, motorInput, brakeInput, handbrake);
                }
                else
                {
                    MoveForvard = true;
                    carControllerPretty.Move(0f, 0.000001f, 0.000001f, 0f);
                }
            }
            
        }
    }

    void Navigation()
    {
        // steerInput is computed before the navigator runs, so it uses the navigatorInput left
        // from the previous call. While reversing, both terms are negated.
        if (MoveRear == false)
        {
            steerInput = Mathf.Clamp(navigatorInput + newInputSteer, -1f, 1f);
        }
        else
        {
            steerInput = Mathf.Clamp(-navigatorInput - newInputSteer, -1f, 1f);
        }

        if (AInavigatotype == 1)
        {
            _Airandomnavigation.AIrandomeNavigation();
        }
        else if (AInavigatotype == 2)
        {
            _AIcirclenavigation.AIcircleNavigation();
        }
        else
        {
            Debug.LogError("No AI Navigator");
        }
        
        
    }

    /// <summary>
    /// Brakes going forward when a StopCollider is nearer than stopDistance, and clears both stall counters so
    /// waiting here never counts as stuck. Once per stop, the first deformable mesh is tagged
    /// StopCollider for other cars' tag checks, and resetTimeAIChange is counted toward the short
    /// reverse timing.
    /// </summary>
    void StopCollider(RaycastHit hit, float stopDistance)
    {
        if (hit.distance < stopDistance && MoveRear == false)
        {
            MoveForvard = false;
            MoveBrake = true;
            resetTime = 0;
            resetTimeAI = 0;

            // FixedRaycasts sets stopColliderSeen only after StopCollider returns, so the first
            // step of a stop leaves the tag unchanged. The tag is applied on the second
            // consecutive hit, and StopColliderNum limits it to once per stop.
            if (stopColliderSeen == true && StopColliderNum != 1)
            {
                carControllerPretty.deformableMeshFilters[0].tag = "StopCollider";
                StopColliderNum = 1;
                resetTimeAIChange += 1;
            }
        }
    }

    /// <summary>
    /// The braking distance scales with WayMaximumSpeed: distanceFactor = 2 and WayMaximumSpeed = 3 brakes under
    /// 6. The close check under 0.7 * AIreversDist applies even when reversing.
    /// </summary>
    void StopAI(RaycastHit hit, float distanceFactor)
    {
        if (hit.distance < distanceFactor*WayMaximumSpeed && MoveRear == false)
        {
            MoveForvard = false;
            MoveBrake = true;
        }

        // Setting AIreversCar makes Resetting use the 100/170 timings, so a car stuck this close
        // starts reversing after 100 stalled steps instead of 500.
        if (hit.distance< AIreversDist*0.7f)
        {
            MoveForvard = false;
            MoveBrake = true;
            AIreversCar = true;
        }
    }

    void Resetting()
    {
        // The rear trigger is disabled while driving forward and re-enabled otherwise;
        // indexOneChange makes each SetActive happen once per transition.
        if (MoveForvard && indexOneChange == 0)
        {
            RearTriger.gameObject.SetActive(false);
            indexOneChange = 1;
        }

        if (!MoveForvard && indexOneChange == 1)
        {
            RearTriger.gameObject.SetActive(true);
            indexOneChange = 0;
        }

        // A reverse starts when resetTime reaches MoveRearTime and ends at MoveBrakeTime, so it
        // lasts 70 steps in both modes. Only the stall wait differs: 100 steps here instead of
        // 500.
        if (AIreversCar || resetTimeAIChange ==2)
        {
            MoveRearTime = 100;
            MoveBrakeTime = 170;
        }
        else 
        {
            MoveRearTime = 500;
            MoveBrakeTime = 570;
        }

        // Reversing also counts, because backward velocity gives a forward component below 2.
        if (carControllerPretty.speed <= 1f || rigidTransform.InverseTransformDirection(rigid.velocity).z < 2)
        {
            resetTime += 1;
        }
        else
        {
            resetTime = 0;
        }

        
        // An active rear trigger prevents a reverse from starting.
        if (resetTime >= MoveRearTime && StopCar == false && RearTriger.TrigerActivate == false)
        {
            MoveForvard = false;
            MoveBrake = false;
            MoveRear = true;
        }

        // Ends a reverse or any other non-forward state and eases the next recovery.
        // ignoreWaypointFloat steps 0.5, 0.4, 0.3 and is then held at 0.25, while the Car_bot
        // steering scale rises 0.6, 0.8, 1.
        if (resetTime >= MoveBrakeTime || StopCar == true || RearTriger.TrigerActivate == true)
        {
            if (MoveForvard == false)
            {
                MoveForvard = false;
                MoveRear = false;
                MoveBrake = true;
                resetTime = 0;
                resetTimeAIChange = 0;
                
                ignoreWaypointFloat -= 0.1f;
                if (ignoreWaypointFloat <= 0.2f)
                {
                    ignoreWaypointFloat = 0.25f;
                }

                newinputSteerCar_bot = newinputSteerCar_bot + 0.2f;
                if (newinputSteerCar_bot >1)
                {
                    newinputSteerCar_bot = 1f;
                }
            }   

        }

        // A brake is released only after 40 consecutive steps with the tight ray and the front
        // trigger clear; any hit resets the count.
        if (RaycasForStop == false && FrontTriger.TrigerActivate == false && MoveBrake == true)
        {
            resetTimeAI += 1;

            if (resetTimeAI >= 40)
            {
                AIreversCar = false;

                MoveBrake = false;

                StopCar = false;
                MoveForvard = true;
            }
        }
        else
        {
            resetTimeAI = 0;
        }

        // Once the tight ray is clear, the mesh tag returns to Car_bot and the per-stop latch is
        // reset.
        if (RaycasForStop == false && StopColliderNum != 0)
        {
            stopColliderSeen = false;
            StopColliderNum = 0;
            carControllerPretty.deformableMeshFilters[0].tag = "Car_bot";
        }

        if (RearTriger.TrigerActivate == false && MoveRear == false)
        {
            StopCar = false;
        }


    }

    void FixedRaycasts()
    {

        // The ±25 degree wide rays and the side rays are skipped while braking, which leaves their
        // last contributions and flags in place. The tight rays always run.
        if (MoveBrake == false)
        {

            Debug.DrawRay(pivotPos, (Quaternion.AngleAxis(25, fwdUP)) * fwd * wideRayLength, Color.white);
            Debug.DrawRay(pivotPos, (Quaternion.AngleAxis(-25, fwdUP)) * fwd * wideRayLength, Color.white);

            // Each hit steers away, with strength falling linearly to 0 at full ray length. With
            // wideRayLength 10, a wall 5 away on this +25 degree ray gives Lerp(-0.7, 0, 0.5) =
            // -0.35, and a Car_bot at that distance gives -0.35 times the Car_bot scale. A
            // StopCollider hit adds no steering.
            if (Physics.Raycast(pivotPos, (Quaternion.AngleAxis(25, fwdUP)) * fwd, out hit, wideRayLength, obstacleLayers))
            {
                if (hit.collider.tag == "StopCollider")
                {
                    newinputSteer1 = 0f;
                }
                else if (hit.collider.tag == "Car_bot")
                {
                    newinputSteer1 = Mathf.Lerp(-0.7f * newinputSteerCar_bot, 0, hit.distance / wideRayLength);
                    wideTurn = SideRayActive = true;
                }
                else
                {
                    newinputSteer1 = Mathf.Lerp(-0.7f, 0, hit.distance / wideRayLength);
                    wideTurn = SideRayActive = true;
                }
            }
            else
            {
                newinputSteer1 = 0f;
                wideTurn = false;
            }


            



            // The −25 degree ray steers with positive values. A Player hit here gives a full 1,
            // and any hit sets wideTurn1.
            if (Physics.Raycast(pivotPos, (Quaternion.AngleAxis(-25, fwdUP)) * fwd, out hit, wideRayLength, obstacleLayers))
            {
                if (hit.collider.tag == "StopCollider")
                {
                    newinputSteer4 = 0f;
                }
                else if (hit.collider.tag == "Car_bot")
                {
                    newinputSteer4 = Mathf.Lerp(0.7f * newinputSteerCar_bot, 0, hit.distance / wideRayLength);
                    wideTurn1 = SideRayActive= true;
                }
                else if (hit.collider.tag == "Player")
                {
                    Debug.DrawRay(pivotPos, (Quaternion.AngleAxis(-25, fwdUP)) * fwd * wideRayLength, Color.green);
                    newinputSteer4 = 1f;
                }
                else
                {
                    
                    newinputSteer4 = Mathf.Lerp(0.7f, 0, hit.distance / wideRayLength);
                }

                wideTurn1 = SideRayActive = true;
            }
            else
            {
                newinputSteer4 = 0f;
                wideTurn1 = false;
            }

            // SideRayTime keeps counting across new hits, so the window closes 250 steps after it
            // opened, and a later hit reopens it. Right after closing, SideRayTime is 0, so the
            // side rays stay off that step unless a side flag is still set.
            if (SideRayActive == true)
            {
                SideRayTime += 1;
                if (SideRayTime >= 250)
                {
                    SideRayTime = 0;
                    SideRayActive = false;
                }
            }
            



            if ((SideRayActive == true && SideRayTime != 0) || (sideTurn == true || sideTurn1 != false))
            {

                // The ±70 degree side rays ignore colliders under this car's own root and steer
                // with up to 1 at zero distance.
                if (Physics.Raycast(pivotPos, (Quaternion.AngleAxis(70, fwdUP)) * fwd * sideRayLength, out hit, sideRayLength, obstacleLayers) && hit.transform.root != transform)
                  {
                      if (hit.collider.tag == "StopCollider")
                      {
                          newinputSteer5 = 0f;
                      }
                      else if (hit.collider.tag == "Car_bot")
                      {
                          newinputSteer5 = Mathf.Lerp(-1f * newinputSteerCar_bot, 0, hit.distance / sideRayLength);
                          sideTurn = true;

                      }
                      else
                      {
                         
                          newinputSteer5 = Mathf.Lerp(-1f, 0, hit.distance / sideRayLength);

                          sideTurn = true;
                      }

                        Debug.DrawRay(pivotPos, (Quaternion.AngleAxis(70, fwdUP)) * fwd * sideRayLength, Color.green);
                }
                else
                 {
                     newinputSteer5 = 0f;
                     sideTurn = false;
                 }

                 if (Physics.Raycast(pivotPos, (Quaternion.AngleAxis(-70, fwdUP)) * fwd * sideRayLength, out hit, sideRayLength, obstacleLayers) && hit.transform.root != transform)
                 {
                     if (hit.collider.tag == "StopCollider")
                     {
                         newinputSteer6 = 0f;
                     }
                     else if (hit.collider.tag == "Car_bot")
                     {
                         newinputSteer6 = Mathf.Lerp(1f * newinputSteerCar_bot, 0, hit.distance / sideRayLength);
                         sideTurn1 = true;

                     }
                     else
                     {
                         newinputSteer6 = Mathf.Lerp(1f , 0, hit.distance / sideRayLength);
                         
                         sideTurn1 = true;
                     }

                    Debug.DrawRay(pivotPos, (Quaternion.AngleAxis(-70, fwdUP)) * fwd * sideRayLength, Color.green);
                }
                 else
                 {
                     newinputSteer6 = 0f;
                     sideTurn1 = false;
                 }
             }


         }
        //************************************************* tightRay

        Debug.DrawRay(pivotPos, (Quaternion.AngleAxis(7, fwdUP)) * fwd * tightRayLength, Color.white);
        Debug.DrawRay(pivotPos, (Quaternion.AngleAxis(-12, fwdUP)) * fwd * tightRayLength, Color.white);

        // The +7 degree tight ray is the only ray that can stop the car. A StopCollider hit brakes
        // through StopCollider, a Car_bot or Player hit brakes through StopAI, and any hit sets
        // RaycasForStop.
        if (Physics.Raycast(pivotPos , (Quaternion.AngleAxis(7, fwdUP)) * fwd, out hit, tightRayLength, obstacleLayers ))
        {
            if (hit.collider.tag == "StopCollider")
            {
                newinputSteer3 = 0f;
                StopCollider(hit, StopColDistMilt);
                stopColliderSeen = true;
                RaycasForStop = true;
            }
            else if (hit.collider.tag == "Car_bot" || hit.collider.tag == "StopCollider")
            {
                newinputSteer3 = Mathf.Lerp(-1f * newinputSteerCar_bot, 0, hit.distance / tightRayLength);
                tightTurn = SideRayActive = RaycasForStop = true;
                StopAI(hit, StopDistMilt);
            }
            else if (hit.collider.tag == "Player")
            {
                StopAI(hit, StopDistMilt);
                RaycasForStop = tightTurn = SideRayActive = true;
                newinputSteer3 = Mathf.Lerp(-1f, 0, hit.distance / tightRayLength);
            }
            else
            {
                newinputSteer3 = Mathf.Lerp(-1f, 0, hit.distance / tightRayLength);
                tightTurn = RaycasForStop = SideRayActive = true;
            }
        }
        else
        {
            RaycasForStop = false;
            newinputSteer3 = 0f;
            tightTurn = false;
        }

        
        // The −12 degree tight ray only steers; it never brakes.
        if (Physics.Raycast(pivotPos, (Quaternion.AngleAxis(-12, fwdUP)) * fwd, out hit,tightRayLength, obstacleLayers))
        {
            if (hit.collider.tag == "StopCollider")
            {
                newinputSteer2 = 0f;
            }
            else if (hit.collider.tag == "Car_bot")
            {
                newinputSteer2 = Mathf.Lerp(1f * newinputSteerCar_bot, 0, hit.distance / tightRayLength);
                tightTurn1 = SideRayActive = true;

            }
            else
            {
                newinputSteer2 = Mathf.Lerp(1f, 0, hit.distance / tightRayLength);
                tightTurn1 = SideRayActive= true;
            }
        }
        else
        {
            newinputSteer2 = 0f;
            tightTurn1 = false;
        }

        if (wideTurn == true || wideTurn1 == true || tightTurn == true || tightTurn1 == true || sideTurn == true || sideTurn1 == true)
        {
            raycasting = true;
        }
        else
        {
            raycasting = false;
        }

        // The sum can exceed ±1; Navigation clamps it together with navigatorInput.
        if (raycasting == true)
        {
            newInputSteer = newinputSteer1 + newinputSteer2 + newinputSteer3 + newinputSteer4 + newinputSteer5 + newinputSteer6;
        }
        else
        {
            newInputSteer = 0f;
        }

    }

    private void ApplyTorques()
    {
        // Steering moves toward steerInput by 0.06 per step, but snaps straight to any target
        // inside ±0.35. Because both checks run in sequence, a large target is approached and held
        // just below it: heading from 0 toward 0.8, smoothinput reaches about 0.78 after 13 steps
        // and stays there.
        if (steerInput > smoothinput)
        {
            smoothinput = smoothinput + 0.06f;
        }
        if (steerInput < smoothinput)
        {
            smoothinput = smoothinput - 0.06f;
        }
        if (steerInput < 0.35f && steerInput > -0.35f)
        {
            smoothinput = steerInput;
        }

        smoothinput = Mathf.Clamp(smoothinput, -1f, 1f);

        float _pitch = rigid.transform.eulerAngles.x;

        // Steering sharper than 0.5, or a pitch between 10 and 20 degrees, puts the car in the
        // brake zone with a speed cap of 18.
        if (Mathf.Abs(steerInput) > 0.5f || (_pitch > 10f && _pitch < 20f))
        {
            inBrakeZone = true;
            maximumSpeedInBrakeZone = 18f;
        }
        else
        {
            inBrakeZone = false;
            maximumSpeedInBrakeZone = 0f;
        }

        // Cruise speed and tight ray length both scale with WayMaximumSpeed. With
        // maximumSpeedInStart 8 and WayMaximumSpeed 3 the cap is 24, and tightRayLengthInStart 4
        // gives a ray of 12.
        maximumSpeed = maximumSpeedInStart*WayMaximumSpeed;
        tightRayLength = tightRayLengthInStart*WayMaximumSpeed;
        
        if (inBrakeZone == false && MoveForvard == true)
        {

            // At or above maximumSpeed, braking grows with steering: steerInput 0.4 gives 0.1, and
            // straight driving gives none.
            if (carControllerPretty.speed >= maximumSpeed)
            {
                brakeInput = Mathf.Lerp(0f, 0.25f , Mathf.Abs(steerInput));
            }
            else
            {
                brakeInput = 0f;
            }
        }
        else
        {
            // In the brake zone, braking ramps from 0 at speed 18 to 1 at speed 36; at 27 it is
            // 0.5.
            brakeInput = Mathf.Lerp(0f, 1f, (carControllerPretty.speed - maximumSpeedInBrakeZone) / maximumSpeedInBrakeZone);
        }

        if (inBrakeZone == false)
        {

            if (carControllerPretty.speed >= 18)
            {
                if (carControllerPretty.changingGear == false && MoveForvard == true)
                {
                    // Above speed 18, throttle eases off for route and avoidance steering:
                    // navigatorInput 0.2 and newInputSteer 0.4 give 0.8 - 0.2 = 0.6.
                    motorInput = Mathf.Clamp(1f - Mathf.Abs(navigatorInput), 0.5f, 1f) - Mathf.Abs(newInputSteer) / 2;
                }
                else
                {
                    motorInput = 0f;
                }
            }
            else
            {

                if (carControllerPretty.changingGear == false && MoveForvard == true)
                {
                    motorInput = 1f;
                }
                else
                {
                    motorInput = 0f;
                }
               

            }


            if (limitSpeed)
            {
                // The factor stays at 1 up to 90% of maximumSpeed, then drops linearly to 0 at
                // maximumSpeed; at 95% it is 0.5.
                motorInput *= Mathf.Clamp01(Mathf.Lerp(10, 0, carControllerPretty.speed / maximumSpeed));
            }

            if (carControllerPretty.speed > 10)
            {
                // Moving freely above speed 10 undoes the recovery adjustments made by Resetting.
                ignoreWaypointFloat = 0.5f;
                newinputSteerCar_bot = 0.4f;
                resetTimeAIChange = 0;
            }
        }
        else
        {
            if (carControllerPretty.changingGear == false && MoveForvard == true)
            {
                // In the brake zone, throttle fades from 1 at rest to 0 at speed 18.
                motorInput = Mathf.Lerp(1f, 0f, carControllerPretty.speed / maximumSpeedInBrakeZone);
            }
            else
            {
                motorInput = 0f;
            }
                
        }

        // Braking or reversing always ends with full brake. While reversing, motorInput is already
        // 0, so brakeInput is the only nonzero drive input passed to Move.
        if (MoveRear == true || MoveBrake == true)
        {
            brakeInput = 1f;
        }

    }

    /// <summary>
    /// Final parked state: handbrake on, sound stopped, this script, the car controller and the
    /// navigators it has disabled, and FinishParkingAI set.
    /// </summary>
    public void ParkingAI()
    {
        MoveForvard = false;
        MoveBrake = true;
        MoveRear = false;
        handbrake = 1f;

        carControllerPretty.maxDistanceEnableSource = 1f;
        carControllerPretty.StopSound();

        GetComponent<AITraficCarController>().enabled = false;
        carControllerPretty.enabled = false;
        if (GetComponent<AIRandomNavigation>() != null)
        {
            GetComponent<AIRandomNavigation>().enabled = false;
        }
        if (GetComponent<AICircleNavigation>() != null)
        {
            GetComponent<AICircleNavigation>().enabled = false;
        }

        FinishParkingAI = true;
        
    }



    void CarAlarm()
    {
        if (Alarm)
        {
            // All three movement flags are cleared here; FixedUpdate then sets MoveForvard back to
            // true in its alarm branch.
            MoveBrake = MoveForvard = MoveRear = false;

            time += 1;

            // Both turn lights toggle every 10 steps, giving a 20-step blink cycle.
            if (time == 10)
            {
                headLightsOn = !headLightsOn;
                if (headLightsOn)
                {
                    carControllerPretty.Turn_light_left.SetActive(true);
                    carControllerPretty.Turn_light_right.SetActive(true);
                }
                else
                {
                    carControllerPretty.Turn_light_left.SetActive(false);
                    carControllerPretty.Turn_light_right.SetActive(false);
                }

                time = 0;
            }

            if (Front_light_left_null == false)
            {
                // At night, the front lights are switched off once when the alarm finds them on.
                if (Data.IsNight && Front_light_isEnabled == true)
                {
                    carControllerPretty.Front_light_left.SetActive(false);
                    carControllerPretty.Front_light_right.SetActive(false);
                    Front_light_isEnabled = false;
                }
            }

           
        }
    }

    void TurnLights()
    {
        if (!Alarm)
        {
            if (!Front_light_left_null)
            {
                if (Data.IsNight)
                {
                    // Each night step has a 1 in 60 chance of switching the front lights on, so
                    // cars light up at scattered moments rather than together.
                    random_light_On = Random.Range(0, 60);
                    if (random_light_On == 30 && Front_light_isEnabled == false)
                    {
                        carControllerPretty.Front_light_left.SetActive(true);
                        carControllerPretty.Front_light_right.SetActive(true);
                        Front_light_isEnabled = true;
                    }
                }
                else
                {
                    if (Front_light_isEnabled)
                    {
                        carControllerPretty.Front_light_left.SetActive(false);
                        carControllerPretty.Front_light_right.SetActive(false);
                        Front_light_isEnabled = false;
                    }
                }
            }

            // A left signal starts when navigatorTurn is below −0.95 and nextWaypointPositionTurn
            // has a magnitude under 25. It then stays latched until the reset at the end of this
            // method.
            if (navigatorTurn < -0.95f && nextWaypointPositionTurn.magnitude < 25)
            {
                Turnleft = true;
                timeTurn += 1;
            }
            else
            {
                // Outside a left turn, the light is switched off once, and Yelow1 = 3 stops the
                // call from repeating.
                if (Yelow1 != 3 && !Turnleft)
                {
                    carControllerPretty.Turn_light_left.SetActive(false);
                    Yelow1 = 3;
                }
            }

            if (Turnleft)
            {
                timeTurn += 1;
                Turnleft = true;
                time += 1;
                if (time == 10)
                {
                    headLightsOn = !headLightsOn;
                    // Checking Yelow skips writing a state the light already has.
                    if (headLightsOn && Yelow != 1)
                    {
                        carControllerPretty.Turn_light_left.SetActive(true);
                        Yelow1 = 2;
                        Yelow = 1;
                    }
                    else
                    {
                        if (!headLightsOn && Yelow != 2)
                        {
                            carControllerPretty.Turn_light_left.SetActive(false);
                            Yelow1 = 2;
                            Yelow = 2;
                        }
                    }
                    time = 0;
                }
            }

            // Mirrors the left signal, with navigatorTurn above 0.95.
            if (navigatorTurn > 0.95f && nextWaypointPositionTurn.magnitude < 25)
            {
                Turnright = true;
                timeTurn += 1;
            }
            else
            {
                if (Yelow2 != 3 && !Turnright)
                {
                    carControllerPretty.Turn_light_right.SetActive(false);
                    Yelow2 = 3;
                }
            }

            if (Turnright)
            {
                time += 1;
                timeTurn += 1;
                Turnright = true;
                if (time == 10)
                {
                    headLightsOn = !headLightsOn;
                    if (headLightsOn && Yelow != 1)
                    {
                        carControllerPretty.Turn_light_right.SetActive(true);
                        Yelow2 = 2;
                        Yelow = 1;
                    }
                    else
                    {
                        if (!headLightsOn && Yelow != 2)
                        {
                            carControllerPretty.Turn_light_right.SetActive(false);
                            Yelow2 = 2;
                            Yelow = 2;
                        }
                    }
                    time = 0;
                }
            }

            // The latch clears once timeTurn passes 130 or the car exceeds speed 19. While the
            // start condition still holds, timeTurn grows by two per step.
            if (timeTurn > 130 || carControllerPretty.speed > 19)
            {
                timeTurn = 0;
                Turnleft = false;
                Turnright = false;
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Any collision sets Alarm, which nothing in this class clears, and raising drag to 1 lets
        // physics slow the car.
        Alarm = true;
        rigid.drag = 1;
    }
}
