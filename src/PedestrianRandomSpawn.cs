/*
 * Keeps a fixed pool of pedestrians near the main camera on a waypoint path. Start builds the
 * pool, hidden and inactive, and a list of every third waypoint. Each physics step checks one
 * waypoint and one pool member in turn, so the work per step stays the same. Waypoints within a
 * distance band around the camera become spawn candidates, a counter paces spawn attempts, and
 * pool members that drift too far away are deactivated for reuse. SpawnForBus separately creates
 * up to three extra pedestrians beside a given transform and replaces them on each call.
 */
using SWS;
using System.Collections.Generic;
using UnityEngine;

public class PedestrianRandomSpawn : MonoBehaviour
{
    private PathManager pathManager;

    void Awake()
    {
        layerMaskAI = LayerMask.GetMask("Default");
        pathManager = GetComponentInChildren<PathManager>();
        PedestrianForBus = new GameObject[3];
    }

    public List<Transform> CloneLocation = new List<Transform>();

    [SerializeField]
    [Range(0, 120)]
    public int timeAddClone = 10;
    [SerializeField]
    [Range(0, 25)]
    public int maxclone = 25;
    [SerializeField]
    [Range(0, 1200)]
    public int distanceDestroy = 100;
    [SerializeField]
    [Range(0, 1000)]
    public int distanceAddClone = 80;
    [SerializeField]
    [Range(0, 50)]
    public int MinDistance = 40;

    private LayerMask layerMaskAI;
    private bool spawning;
    private int timer;
    public GameObject prefab;
    public int clone;
    
    private int iWay;
    private int iClone;
    private int iWhile;
    private int randomPick;

    private Transform location;
    public GameObject[] Clone;
    public Transform[] WaypointsContainer;
    public GameObject[] PedestrianForBus;
    private  int[] forwardRange = new int[] {-1,1,3};
    private Transform Camera;
    
    void Start()
    {
        // Only every third waypoint is kept: 10 waypoints give a length of 3 holding waypoints 0,
        // 3 and 6, and waypoint 9 is dropped. Fewer than three waypoints leave the array empty.
        WaypointsContainer = new Transform[pathManager.waypoints.Length / 3];
        while (iWhile * 3 < pathManager.waypoints.Length)
        {
            if (iWhile < pathManager.waypoints.Length / 3)
            {
                WaypointsContainer[iWhile] = pathManager.waypoints[iWhile * 3];
            }
            iWhile++;
        }
        iWay = 0;
        iClone = 0;
        Clone = new GameObject[maxclone];
        for (int i = 0; i <= maxclone - 1; i++)
        {
            // Pool members start far away and inactive; each gets the path and has its movement
            // script set up before it is deactivated.
            Clone[i] = Instantiate(prefab, new Vector3(-99999, -99999, -99999), Quaternion.identity);
            Clone[i].GetComponent<navMove>().pathContainer = pathManager;
            Clone[i].GetComponent<navMove>().onStart = true;
            Clone[i].GetComponent<PedestrianCityMoveRaycast>().Start();
            Clone[i].SetActive(false);
        }
    }
    
    void FixedUpdate()
    {
        // Nothing else runs until an object tagged MainCamera exists, and the search repeats every
        // step until one does.
        if (Camera == null)
        { 
            if (GameObject.FindGameObjectWithTag("MainCamera")!=null)
            {
                Camera = GameObject.FindGameObjectWithTag("MainCamera").transform;   
            }
            return;
        }

        float distance = Vector3.Distance(Camera.position, WaypointsContainer[iWay].transform.position);

        // With the defaults, a waypoint 60 units away is added once, one at 90 is removed, and one
        // within 40 is left as it is; a waypoint at exactly 80 changes nothing.
        if (distance < distanceAddClone && distance > MinDistance)
        {
            if (!CloneLocation.Contains(WaypointsContainer[iWay]))
            {
                CloneLocation.Add(WaypointsContainer[iWay]);
            }
        }
        else if (distance > distanceAddClone)
        {
            CloneLocation.Remove(WaypointsContainer[iWay]);
        }

        iWay++;
        if (iWay > WaypointsContainer.Length - 1)
        {
            iWay = 0;
        }

        
        //RANDOM SPAWN
        if (!spawning && clone != maxclone && CloneLocation.Count!= 0)
        {
            // The timer counts only while the pool has a free slot and candidates exist; each
            // counting step also picks a new candidate, so an attempt uses the pick made on the
            // step that reaches the threshold.
            timer++;

            randomPick = Random.Range(0, CloneLocation.Count);

            location = CloneLocation[randomPick].transform;
        }
        
        // The index check covers the list having shrunk since the pick; with timeAddClone at 10,
        // an attempt happens on every tenth counting step.
        if (timer >= timeAddClone && randomPick < CloneLocation.Count)
        {
            timer = 0;

            float spawnDistance = Vector3.Distance(Camera.position, location.transform.position);

            RaycastHit hit;
            // A spawn goes ahead if the first Default-layer hit between camera and candidate is
            // tagged Buildings, or else if the candidate is 150 to 190 units away; otherwise the
            // attempt is dropped and the timer still resets.
            if (Physics.Raycast(Camera.position, CloneLocation[randomPick].transform.position - Camera.position, out hit, spawnDistance, layerMaskAI.value) && hit.collider.tag == "Buildings")
            {
                Spawn();
            }
            else if (spawnDistance > 150 && spawnDistance < 190)
            {
                Spawn();
            }
            else
            {
                location = null;
                spawning = false;
                return;
            }
            location = null;
            spawning = false;
        }

        // One pool member is checked per step, so with 25 members each is revisited every 25
        // steps; members beyond distanceDestroy are deactivated and the active count drops.
        if (Clone[iClone].activeSelf)
        {
            float cloneDistance = Vector3.Distance(Camera.position, Clone[iClone].transform.position);

            if (cloneDistance > distanceDestroy)
            {
                Clone[iClone].SetActive(false);
                clone--;
            }
        }

        iClone++;
        if (iClone > Clone.Length - 1)
        {
            iClone = 0;
        }
    }

    int numberClone = 0;
    
    void Spawn()
    {
        spawning = true;

        if (location != null)
        {
            // The loop keeps overwriting numberClone, so the inactive member with the highest
            // index is the one reused.
            for (int i = 0; i < Clone.Length; i++)
            {
                if (!Clone[i].activeSelf)
                {
                    numberClone = i;
                }
            }
            Clone[numberClone].transform.position = new Vector3(location.position.x, location.position.y, location.position.z);
            Clone[numberClone].SetActive(true);
            clone++;

        }
        location = null;
        spawning = false;
    }
    int BusSpawnCount;
    int BusSpawnClone;
    Vector3 posit;
    Quaternion rotat;

    /// <summary>
    /// First destroys the earlier bus pedestrians; the pool keeps walking. Then 0 to 3 new ones are
    /// spawned, and a roll of 0 still yields one.
    /// </summary>
    public void SpawnForBus(Transform location)
    {
        for (int i = 0; i < PedestrianForBus.Length; i++)
        {
            Destroy(PedestrianForBus[i]);
        }
        BusSpawnCount = Random.Range(0,4);
        BusSpawnClone = 0;

         while (BusSpawnClone < BusSpawnCount)
         {
            // BusSpawnClone also indexes PedestrianForBus and forwardRange, so slots fill from 0
            // upward and get the offsets -1, 1 and 3.
            SpawnPosition(location);            
            BusSpawnClone++;
         }
        if(BusSpawnClone==0)
        {
            SpawnPosition(location);
        }
    }

    private void SpawnPosition(Transform location)
    {
        float Angle = Mathf.Abs(location.transform.eulerAngles.y);
        rotat = Quaternion.identity;

        // Yaw is sorted into four quarter-turn bands, and pedestrians are placed 4 units to one
        // side of the transform and spread by their slot's offset; at yaw 90, slot 1 lands 4 units
        // back on z and 1 unit along x.
        if ((Angle >= 0 && Angle < 45) || Angle >= 325)
        {
            posit = location.transform.position + Vector3.right * 4f + Vector3.forward * forwardRange[BusSpawnClone];
        }
        else if (Angle >= 45 && Angle < 135)
        {
            posit = location.transform.position - Vector3.forward * 4f + Vector3.right * forwardRange[BusSpawnClone];
            // Only this band turns the pedestrians, by 180 degrees; the other bands use no
            // rotation.
            rotat = Quaternion.Euler(0, 180, 0);
        }
        else if (Angle >= 135 && Angle < 225)
        {
            posit = location.transform.position - Vector3.right * 4f + Vector3.forward * forwardRange[BusSpawnClone];
        }
        else if (Angle >= 225 && Angle < 325)
        {
            posit = location.transform.position + Vector3.forward * 4f + Vector3.right * forwardRange[BusSpawnClone];
        }
        posit.y += 0.15f;

        // Each one is set up like a pool member but stays active and is tracked only in
        // PedestrianForBus.
        PedestrianForBus[BusSpawnClone] = Instantiate(prefab, posit, rotat);
        PedestrianForBus[BusSpawnClone].GetComponent<navMove>().pathContainer = pathManager;
        PedestrianForBus[BusSpawnClone].GetComponent<navMove>().onStart = true;
        PedestrianForBus[BusSpawnClone].GetComponent<PedestrianCityMoveRaycast>().Start();
        PedestrianForBus[BusSpawnClone].SetActive(true);
    }

    /// <summary>
    /// Destroys the pool and the bus pedestrians with the spawner.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < Clone.Length; i++)
        {
            if (Clone[i] != null)
            {
                Destroy(Clone[i]);
            }
        }
        for (int i = 0; i < PedestrianForBus.Length; i++)
        {
            if (PedestrianForBus[i] != null)
            {
                Destroy(PedestrianForBus[i]);
            }
        }
    }
}
