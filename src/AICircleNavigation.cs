/*
 * Steers a traffic car around a closed loop of waypoints. Start copies the route from the scene's
 * RCCAIWaypointsContainer into waypointsContainerNew, rotated so it begins just after the waypoint
 * the car starts beside. AIcircleNavigation reads that array on each call and writes steering
 * values and target positions into the AITraficCarController on the same GameObject.
 * currentWaypoint is the target and currentWaypointNew is the one after it, used for look-ahead
 * turning; both wrap to 0 at the end of the route.
 */
using UnityEngine;

public class AICircleNavigation  : MonoBehaviour {

    private AITraficCarController AICarController;
    private RCCAIWaypointsContainer waypointsContainer; 
    public int WayPoinCount;
    public int currentWaypoint = 0;
    public int currentWaypointNew = 0;
    public int nextWaypoint;
    public string nextWaypointName;
    public int intWay;
    public int intWaypub;
    public int intWayCorent;

    public Transform[] waypointsContainerNew;

    /// <summary>
    /// lap rises each time the target wraps to index 0, while totalWaypointPassed counts every pass
    /// and never wraps.
    /// </summary>
    public int lap = 0;
    public int totalWaypointPassed = 0;

    // Use this for initialization
    void Start()
    {

        AICarController = GetComponent<AITraficCarController>();

        // The count comes from a static field on RCCAIWaypointsContainer, so it must be set before
        // this Start runs, and the found container's list must hold at least that many entries or
        // CopyTo throws.
        WayPoinCount = RCCAIWaypointsContainer.waypointcount;
        waypointsContainerNew = new Transform[WayPoinCount];
        waypointsContainer = FindObjectOfType(typeof(RCCAIWaypointsContainer)) as RCCAIWaypointsContainer;
        waypointsContainer.waypoints.CopyTo(0, waypointsContainerNew, 0, WayPoinCount);
        // Finds the waypoint within 5 units of the car and rebuilds the route starting just after
        // it, wrapping to index 0. With 5 waypoints and the car at waypoint 2, the new order is 3,
        // 4, 0, 1, 2. With no waypoint that near, the route keeps the container's order.
        for (int y = 0; y < WayPoinCount; y++)
        {
          float distanceWay = Vector3.Distance(waypointsContainer.waypoints[currentWaypoint].position, transform.position);
            currentWaypoint = (currentWaypoint + 1) % WayPoinCount;
            if (distanceWay<5)
            {
                waypointsContainerNew[0] = waypointsContainer.waypoints[currentWaypoint];
                for (int m = 1; m < WayPoinCount; m++)
                {
                    currentWaypoint++;
                    if (currentWaypoint < WayPoinCount)
                    {
                        waypointsContainerNew[m] = waypointsContainer.waypoints[currentWaypoint];

                    }
                    else
                    {
                        currentWaypoint = 0;
                        waypointsContainerNew[m] = waypointsContainer.waypoints[currentWaypoint];
                    }
                }

               

            }

        }
        // Whatever the reorder did, the car targets the first entry of the rebuilt route, with the
        // second as look-ahead.
        currentWaypoint = 0;
        currentWaypointNew = currentWaypoint + 1;


    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Each call measures the current target in the car's local space at the car's own height, so x
    /// is the sideways offset. Steering input is that x times 0.16, clamped, so a target 3 units to
    /// the right gives 0.48, and 6.25 or more gives full lock.
    /// </summary>
    public void AIcircleNavigation()
    {

        // distance ot waypoint.
        AICarController.nextWaypointPosition = AICarController.rigidTransform.InverseTransformPoint(waypointsContainerNew[currentWaypoint].position.x, AICarController.rigidTransform.position.y, waypointsContainerNew[currentWaypoint].position.z);

        // controlling
        AICarController.navigatorInput = Mathf.Clamp(AICarController.nextWaypointPosition.x * 0.16f, -1f, 1f);


        // pass the waypoint
        if (AICarController.nextWaypointPosition.magnitude < AICarController.nextWaypointPassRadius)
        {

            // With 5 waypoints, passing index 4 sets the target to 0 and adds a lap, and the
            // look-ahead becomes (5 + 1) % 5 = 1.
            currentWaypoint++;
            totalWaypointPassed++;
            currentWaypointNew = currentWaypoint + 1;

            if (currentWaypointNew >= WayPoinCount)
            {
                currentWaypointNew = currentWaypointNew % WayPoinCount;
            }

                if (currentWaypoint >= WayPoinCount)
                {
                    currentWaypoint = 0;
                    lap++;
                }
            

        }


        // for next waypoint

        AICarController.nextWaypointPositionTurn = AICarController.rigidTransform.InverseTransformPoint(waypointsContainerNew[currentWaypointNew].position.x, AICarController.rigidTransform.position.y, waypointsContainerNew[currentWaypointNew].position.z);
        // The look-ahead turn value uses the raw x offset without scaling, so any waypoint more
        // than 1 unit to the side saturates it.
        AICarController.navigatorTurn = Mathf.Clamp(AICarController.nextWaypointPositionTurn.x, -1f, 1f);

    }
}
