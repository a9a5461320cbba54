/*
 * Keeps a pool of AI traffic cars alive across scene loads and places them at spawn waypoints near
 * the camera. OnEnable builds a weighted prefab list from the enabled car categories, activates
 * the waypoint container for the static PlayerLocation, lists its spawn waypoints and fills the
 * pool through InitAwake if it is empty. Each FixedUpdate then checks one spawn waypoint and one
 * pool slot in round-robin order, keeping CloneLocation as the set of candidate spawn points and
 * hiding cars that drift too far from the camera. A timed check on a chosen candidate decides
 * whether Spawn moves an inactive car there. Setting RestartWayLocation makes the next step
 * rebuild the containers and lists for the current location.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomSpawn : MonoBehaviour {
    
    /// <summary>
    /// Group number for the next pooled car; it runs from 1 up to MaxGroups - 1 and then wraps.
    /// </summary>
    public static int AiGroupNum;
    /// <summary>
    /// Advanced once per steady-state physics step and wrapped the same way as AiGroupNum.
    /// </summary>
    public static int GlobalAiWorkTimer;
    public AIRandomTraficWaypointsContainer[] WaypointsContainers;
    /// <summary>
    /// Per-location copies of WaypointsContainers at the same indices; each copy is made on first
    /// use, and only the current location's copy is left active.
    /// </summary>
    public AIRandomTraficWaypointsContainer[] InstantiateWaypoints;
    
    AICarContainer AICarContainer;
    public bool Testcars;
    public bool UteEmpty;
    public bool VanSeperate;
    public bool mail_milk_icecream_truck;
    public bool LargeTruck;
    public bool Bus;
    public bool Limo;
    public bool OldCar;
    /// <summary>
    /// Raised by one on each InitAwake call before groups are assigned, so the first call makes it
    /// 3.
    /// </summary>
    int MaxGroups = 2;

    [Range(0, 120)]
    [SerializeField]
    public int timeAddClone = 10;
    [Range(0, 200)]
    [SerializeField]
    public int maxclone = 25;
    [Range(0, 1200)]
    [SerializeField]
    public int distanceDestroy = 230;
    [Range(0, 1000)]
    [SerializeField]
    public int distanceAddClone = 80;
    [Range(25, 150)]
    [SerializeField]
    public int MinDistance = 50;

    /// <summary>
    /// Counts qualifying physics steps. A candidate is picked at timeAddClone and checked at
    /// timeAddClone + 2, after which the count goes back to 0.
    /// </summary>
    int timer;
    /// <summary>
    /// Set at the start of Spawn and cleared at its end and on dropped attempts; the timer only
    /// advances while this is false.
    /// </summary>
    public bool spawning;
    Transform location;
    /// <summary>
    /// Number of cars placed by Spawn. Spawn raises it; it drops when a car is hidden for distance
    /// and by the amount in AI_EnablerCar.clonedestroy.
    /// </summary>
    public int intclone;
    public GameObject[] AI_Cars_prefab;
    /// <summary>
    /// Fixed-size pool of maxclone cars. An entry can be null after a destroy until FixedUpdate
    /// refills that slot.
    /// </summary>
    public GameObject[] Clone;
    public Transform[] SpawnWaypointInLevel;
    public Transform Camera;
    LayerMask layerMaskAI;
    int randomPick;
    /// <summary>
    /// iWay and iClone are round-robin cursors, so each FixedUpdate visits one spawn waypoint and
    /// one pool slot.
    /// </summary>
    int iWay;
    int iClone;
    /// <summary>
    /// Group of the last car destroyed for distance; the replacement created in its empty slot
    /// reuses it.
    /// </summary>
    int AiGroupiClone;

    /// <summary>
    /// One-based index into WaypointsContainers and InstantiateWaypoints; while it is 0,
    /// FixedUpdate destroys the pooled cars.
    /// </summary>
    public static int PlayerLocation = 1;

    int i_prefab;
    int all_prefab;

    public void OnEnable() {

        // The array is replaced only when the counts differ, so copies made by an earlier enable
        // are kept.
        if (InstantiateWaypoints == null || InstantiateWaypoints.Length != WaypointsContainers.Length)
        {
            InstantiateWaypoints = new AIRandomTraficWaypointsContainer[WaypointsContainers.Length];
        }
        AICarContainer = FindObjectOfType(typeof(AICarContainer)) as AICarContainer;
        Camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        layerMaskAI = LayerMask.GetMask("Default");
        // all_prefab must use the same weights as the copy loops below, which write through
        // i_prefab.
        all_prefab = 0;
        i_prefab = 0;
        if (Testcars) {
            all_prefab = AICarContainer.TestcarsContainer.Length;
        }
        // Each UteEmpty prefab takes three slots. With two Testcars and one UteEmpty prefab the
        // array holds 5 entries, and a random pick lands on the ute 3 times in 5.
        if (UteEmpty) {
            all_prefab = all_prefab + AICarContainer.UteEmptyContainer.Length * 3;
        }
        if (VanSeperate) {
            all_prefab = all_prefab + AICarContainer.VanSeperateContainer.Length;
        }
        if (mail_milk_icecream_truck) {
            all_prefab = all_prefab + AICarContainer.mail_milk_icecream_truckContainer.Length;
        }
        if (LargeTruck) {
            all_prefab = all_prefab + AICarContainer.LargeTruckContainer.Length;
        }
        if (Bus) {
            all_prefab = all_prefab + AICarContainer.BusContainer.Length;
        }
        if (Limo) {
            all_prefab = all_prefab + AICarContainer.LimoContainer.Length;
        }
        if (OldCar) {
            all_prefab = all_prefab + AICarContainer.OldCarContainer.Length;
        }
        AI_Cars_prefab = new GameObject[all_prefab];

        if (Testcars) {
            for (int i = 0; i < AICarContainer.TestcarsContainer.Length; i++) {
                AI_Cars_prefab[i_prefab] = AICarContainer.TestcarsContainer[i];
                i_prefab++;
            }
        }
        if (UteEmpty) {
            for (int i = 0; i < AICarContainer.UteEmptyContainer.Length; i++) {
                AI_Cars_prefab[i_prefab] = AICarContainer.UteEmptyContainer[i];
                i_prefab++;
                AI_Cars_prefab[i_prefab] = AICarContainer.UteEmptyContainer[i];
                i_prefab++;
                AI_Cars_prefab[i_prefab] = AICarContainer.UteEmptyContainer[i];
                i_prefab++;
            }
            
        }
        if (VanSeperate) {
            for (int i = 0; i < AICarContainer.VanSeperateContainer.Length; i++) {
                AI_Cars_prefab[i_prefab] = AICarContainer.VanSeperateContainer[i];
                i_prefab++;
            }
        }
        if (mail_milk_icecream_truck) {
            for (int i = 0; i < AICarContainer.mail_milk_icecream_truckContainer.Length; i++) {
                AI_Cars_prefab[i_prefab] = AICarContainer.mail_milk_icecream_truckContainer[i];
                i_prefab++;
            }
        }
        if (LargeTruck) {
            for (int i = 0; i < AICarContainer.LargeTruckContainer.Length; i++) {
                AI_Cars_prefab[i_prefab] = AICarContainer.LargeTruckContainer[i];
                i_prefab++;
            }
        }
        if (Bus) {
            for (int i = 0; i < AICarContainer.BusContainer.Length; i++) {
                AI_Cars_prefab[i_prefab] = AICarContainer.BusContainer[i];
                i_prefab++;
            }
        }
        if (Limo) {
            for (int i = 0; i < AICarContainer.LimoContainer.Length; i++) {
                AI_Cars_prefab[i_prefab] = AICarContainer.LimoContainer[i];
                i_prefab++;
            }
        }
        if (OldCar) {
            for (int i = 0; i < AICarContainer.OldCarContainer.Length; i++) {
                AI_Cars_prefab[i_prefab] = AICarContainer.OldCarContainer[i];
                i_prefab++;
            }
        }
        // Every location's copy is hidden first so only the current one stays active.
        for (int i = 0; i < InstantiateWaypoints.Length; i++)
        {
            if (InstantiateWaypoints[i] != null)
            {
                InstantiateWaypoints[i].gameObject.SetActive(false);
            }
        };
        // Location 1 uses index 0. The copy is built and initialised before
        // NewSpawnWaypointInLevel reads its waypoints.
        if (PlayerLocation-1<WaypointsContainers.Length)
        {
            if (WaypointsContainers[PlayerLocation - 1] != null)
            {
                if (InstantiateWaypoints[PlayerLocation - 1] == null)
                {
                    // Cars use this copy, not the WaypointsContainers entry, and it is kept across
                    // scene loads.
                    InstantiateWaypoints[PlayerLocation - 1] = Instantiate(WaypointsContainers[PlayerLocation - 1]);
                    DontDestroyOnLoad(InstantiateWaypoints[PlayerLocation - 1].gameObject);
                };
                InstantiateWaypoints[PlayerLocation - 1].gameObject.SetActive(true);
                InstantiateWaypoints[PlayerLocation - 1].InitAwake();
            }
            NewSpawnWaypointInLevel();
        };
        // Must run after AI_Cars_prefab is filled, because the pool is instantiated from it. At
        // least one car type has to be enabled. An earlier enable's pool is kept.
        if (Clone == null || Clone.Length == 0)
        {
            InitAwake();
        }
    }

    /// <summary>
    /// Creates maxclone cars from random prefabs at a far-off position, keeps them across scene
    /// loads and resets the spawn counters and night cap.
    /// </summary>
    public void InitAwake()
    {
        RestartWayLocation = false;
        AiGroupNum = 0;
        MaxGroups = MaxGroups + 1;
        intclone = 0;
        iWay = 0;
        iClone = 0;
        Clone = new GameObject[maxclone];
        for (int i = 0; i < maxclone; i++)
        {
            Clone[i] = Instantiate(AI_Cars_prefab[Random.Range(0, AI_Cars_prefab.Length)], new Vector3(-99999, -99999, -99999), Quaternion.identity);
            DontDestroyOnLoad(Clone[i]);
            AiGroupNum = AiGroupNum + 1;
            // With MaxGroups at 3 the count runs 1, 2, then 3 wraps to 1, so cars get groups 1, 2,
            // 1, 2 and so on.
            if (AiGroupNum == MaxGroups)
            {
                AiGroupNum = 1;
            };
            Clone[i].GetComponent<AITraficCarController>().AiGroupNum = AiGroupNum;
        }
        // At night only half the pool may be out, using integer division, so a maxclone of 25
        // gives 12.
        if (Data.IsNight)
        {
            nightMaxClone = maxclone / 2;
        }
        else
        {
            nightMaxClone = maxclone;
        };
    }
    public static bool RestartWayLocation;
    public int nightMaxClone;

    /// <summary>
    /// Each physics step does either a full rebuild, when RestartWayLocation is set, or one slice
    /// of the steady work: one spawn waypoint, the spawn timer, one pool slot and the group tick.
    /// </summary>
    void FixedUpdate() {
        // The camera is looked up again when its reference has gone, for example after a scene
        // load.
        if (Camera == null)
        {
            Camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        };
        // Location 0 destroys every pooled car on each step that it holds.
        if (PlayerLocation==0)
        {
            for (int i = 0; i < Clone.Length; i++)
            {
                if (Clone[i] != null)
                {
                    Destroy(Clone[i]);
                }
            }
        }
        // Recomputed every step so the cap follows day and night changes made while running.
        if (Data.IsNight)
        {
            nightMaxClone = maxclone / 2;
        }
        else
        {
            nightMaxClone = maxclone;
        };
        // This path mirrors OnEnable for the new PlayerLocation, except that the copy's InitAwake
        // runs only when the copy is first created. The candidate list is cleared because it holds
        // waypoints of the old container.
        if (RestartWayLocation)
        {
            iWay = 0;
            for (int i = 0; i < InstantiateWaypoints.Length; i++)
            {
                if (InstantiateWaypoints[i] != null)
                {
                    InstantiateWaypoints[i].gameObject.SetActive(false);
                }
            }
            if (PlayerLocation - 1 < WaypointsContainers.Length)
            {
                if (WaypointsContainers[PlayerLocation - 1] != null)
                {
                    if (InstantiateWaypoints[PlayerLocation - 1] == null)
                    {
                        InstantiateWaypoints[PlayerLocation - 1] = Instantiate(WaypointsContainers[PlayerLocation - 1]);
                        DontDestroyOnLoad(InstantiateWaypoints[PlayerLocation - 1].gameObject);
                        InstantiateWaypoints[PlayerLocation - 1].InitAwake();
                    };
                    InstantiateWaypoints[PlayerLocation - 1].gameObject.SetActive(true);
                }
                CloneLocation.Clear();
                NewSpawnWaypointInLevel();
            };
            RestartWayLocation = false;
        }
        else {
            // Wraps the cursor, including after SpawnWaypointInLevel has been rebuilt shorter.
            if (iWay > SpawnWaypointInLevel.Length - 1)
            {
                iWay = 0;
            };
            // With no spawn waypoints the distance stays 0, so nothing is listed.
            float Distance = SpawnWaypointInLevel.Length != 0 ? Vector3.Distance(Camera.position, SpawnWaypointInLevel[iWay].transform.position) : 0;
            // Candidates lie in a ring around the camera. With MinDistance 50 and distanceAddClone
            // 80, a waypoint at 65 is added, one at 90 is removed, and one at 30 is left as it is.
            if (Distance < distanceAddClone && Distance > MinDistance && !CloneLocation.Contains(SpawnWaypointInLevel[iWay]))
            {
                CloneLocation.Add(SpawnWaypointInLevel[iWay]);
            }
            if (Distance > distanceAddClone)
            {
                CloneLocation.Remove(SpawnWaypointInLevel[iWay]);
            }
            iWay++;
            // The timer advances only while a spawn is possible: no spawn in progress, the pool
            // not full, below the night cap and with candidates listed. A new random index is
            // drawn on every such step.
            if (!spawning && intclone != maxclone && intclone < nightMaxClone && CloneLocation.Count != 0)
            {
                timer++;
                randomPick = Random.Range(0, CloneLocation.Count);
            };
            // The timer stays here while the list is empty, so randomPick is bounds-checked.
            if (timer == timeAddClone && randomPick < CloneLocation.Count)
            {
                // Re-rolls once when the draw repeats the previous location; the new draw may
                // still match.
                if (location == CloneLocation[randomPick])
                {
                    randomPick = Random.Range(0, CloneLocation.Count);
                };
                location = CloneLocation[randomPick].transform;
                // The collider is switched on so TrigerCheck can report whether something occupies
                // the spot, and that result is read when the timer reaches timeAddClone + 2.
                location.GetComponent<BoxCollider>().enabled = true;
            };
            if (timer == timeAddClone + 2 && randomPick < CloneLocation.Count)
            {
                DistanceTolocationSpawn = Vector3.Distance(Camera.position, location.transform.position);

                // A car is spawned when nothing triggered the spot and either the spot is 140 to
                // 180 units away or the ray from the camera first hits a collider tagged
                // Buildings. Otherwise the attempt is dropped and the spot's trigger is switched
                // off again.
                if (!location.GetComponent<TrigerCheck>().TrigerActivate)
                {
                    if (DistanceTolocationSpawn > 140 && DistanceTolocationSpawn < 180)
                    {
                        Spawn();
                    }
                    else
                    {
                        RaycastHit hit;
                        if (Physics.Raycast(Camera.position, location.transform.position - Camera.position, out hit, DistanceTolocationSpawn, layerMaskAI.value) && hit.collider.tag == "Buildings")
                        {
                            Spawn();
                        }
                        else
                        {
                            location.GetComponent<BoxCollider>().enabled = false;
                            location.GetComponent<TrigerCheck>().TrigerActivate = false;
                            location.GetComponent<TrigerCheck>().enabled = false;
                            location = null;
                            spawning = false;
                        }
                    }
                }
                else
                {
                    location.GetComponent<BoxCollider>().enabled = false;
                    location.GetComponent<TrigerCheck>().TrigerActivate = false;
                    location.GetComponent<TrigerCheck>().enabled = false;
                    location = null;
                    spawning = false;
                }
                // The timer is reset only here, so the next attempt counts from zero.
                timer = 0;
            };
            // An active car farther than distanceDestroy is hidden and its place is freed. A car
            // flagged Alarm or FinishParkingAI is also destroyed, and its slot gets a fresh random
            // car when the cursor comes back to it.
            if (Clone[iClone] != null)
            {
                if (Clone[iClone].activeSelf)
                {
                    if (Vector3.Distance(Camera.position, Clone[iClone].transform.position) > distanceDestroy)
                    {
                        Clone[iClone].SetActive(false);
                        if (Clone[iClone].GetComponent<AITraficCarController>().Alarm || Clone[iClone].GetComponent<AITraficCarController>().FinishParkingAI)
                        {
                            AiGroupiClone = Clone[iClone].GetComponent<AITraficCarController>().AiGroupNum;
                            Destroy(Clone[iClone]);
                        };
                        intclone--;
                    }
                }
            }
            else
            {
                // Like the cars made in InitAwake, the new car starts far outside the level, and
                // it takes the group stored in AiGroupiClone.
                Clone[iClone] = Instantiate(AI_Cars_prefab[Random.Range(0, AI_Cars_prefab.Length)], new Vector3(-99999, -99999, -99999), Quaternion.identity);
                DontDestroyOnLoad(Clone[iClone]);
                Clone[iClone].GetComponent<AITraficCarController>().AiGroupNum = AiGroupiClone;
            }
            iClone++;
            if (iClone > Clone.Length - 1)
            {
                iClone = 0;
            };
            // With MaxGroups at 3 the tick runs 1, 2, 1, 2, the same range as the groups InitAwake
            // assigns.
            GlobalAiWorkTimer++;
            if (GlobalAiWorkTimer == MaxGroups)
            {
                GlobalAiWorkTimer = 1;
            }
            ;                
            // The static counter is subtracted from intclone and then zeroed, so each removal
            // counts once.
            if (AI_EnablerCar.clonedestroy != 0)
            {
                intclone = intclone - AI_EnablerCar.clonedestroy;
                AI_EnablerCar.clonedestroy = 0;
            }
        }
    }

    /// <summary>
    /// Moves an inactive pooled car onto location and starts it along a random outgoing way, then
    /// releases the location by switching off its collider and TrigerCheck.
    /// </summary>
    void Spawn() {
        spawning = true;
        if (location != null)
        {
            location.GetComponent<RandomWaypoints>().randomWay();
            // The loop keeps the last match, so with slots 3 and 7 inactive, the car in slot 7 is
            // used.
            for (int i = 0; i < Clone.Length; i++)
            {
                if (Clone[i] != null)
                {
                    if (!Clone[i].activeSelf)
                    {
                        numberClone = i;
                    }
                }
            }
            // The car is placed 2.5 units above the waypoint and takes the waypoint's rotation.
            Clone[numberClone].transform.position = new Vector3(location.position.x, location.position.y + 2.5f, location.position.z);
            Clone[numberClone].transform.rotation = location.rotation;
            Clone[numberClone].SetActive(true);
            // The car follows the current location's copy, starting from the way that randomWay
            // just picked.
            Clone[numberClone].GetComponent<AIRandomNavigation>().AIRandomTraficWaypointsContainer = InstantiateWaypoints[PlayerLocation - 1];
            Clone[numberClone].GetComponent<AIRandomNavigation>().waypointsCont[0] = location.GetComponent<RandomWaypoints>().randomWayTransform;
            Clone[numberClone].GetComponent<AIRandomNavigation>().waypointsIntion();
            Clone[numberClone].GetComponent<AITraficCarController>().FrontTriger.TrigerActivate = false;
            intclone++;
        }
        location.GetComponent<BoxCollider>().enabled = false;
        location.GetComponent<TrigerCheck>().TrigerActivate = false;
        location.GetComponent<TrigerCheck>().enabled = false;
        location = null;
        spawning = false;
    }
    int numberClone;
    float DistanceTolocationSpawn;
    public List<Transform> CloneLocation = new List<Transform>();
    public void NewSpawnWaypointInLevel()
    {
        // Spawn_waypointcount should equal the number of waypoints tagged SpawnWaypoint that have
        // a TrigerCheck. More overflows the array; fewer leaves null entries. A location without a
        // container has none.
        SpawnWaypointInLevel = new Transform[InstantiateWaypoints[PlayerLocation - 1] != null ? InstantiateWaypoints[PlayerLocation - 1].Spawn_waypointcount : 0];
        // Write cursor into SpawnWaypointInLevel.
        All_SpawnWaypointInLevel = 0;
        // The container null test is part of the loop condition, so a location without a container
        // runs no iterations.
        for (int i = 0; InstantiateWaypoints[PlayerLocation - 1] != null && i < InstantiateWaypoints[PlayerLocation - 1].waypoints.Count; i++)
        {
            if (InstantiateWaypoints[PlayerLocation - 1].waypoints[i].GetComponent<TrigerCheck>() != null && InstantiateWaypoints[PlayerLocation - 1].waypoints[i].tag == "SpawnWaypoint")
            {
                SpawnWaypointInLevel[All_SpawnWaypointInLevel] = InstantiateWaypoints[PlayerLocation - 1].waypoints[i];
                All_SpawnWaypointInLevel++;
            }
        }
    }
    int All_SpawnWaypointInLevel;

    /// <summary>
    /// The pooled cars and waypoint copies are marked DontDestroyOnLoad, so they outlive this
    /// object unless they are destroyed here.
    /// </summary>
    public void OnDestroy()
    {
        for (int i = 0; i < Clone.Length; i++)
        {
            if (Clone[i] != null)
            {
                Destroy(Clone[i]);
            }
        }
        for (int i = 0; i < InstantiateWaypoints.Length; i++)
        {
            if (InstantiateWaypoints[i] != null)
            {
                Destroy(InstantiateWaypoints[i].gameObject);
            }
        };
    }
}
