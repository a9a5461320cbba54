using UnityEngine;

/// <summary>
/// End of a random route: AIRandomNavigation draws the route again from here, and a car reaching a
/// parking place parks.
/// </summary>
public class RandomFinishWaypoint : MonoBehaviour {
    public Transform thisTransform;
    public Transform[] way;
    public Transform randomWayTransform;
    public int MaxSpeedInWay = 1;
    public bool parkingPlace;

    public void randomWay() {
        if (way.Length != 0) {
            randomWayTransform = way[Random.Range(0, way.Length)];
        }
        else {
            randomWayTransform = thisTransform;
        }
    }
}
