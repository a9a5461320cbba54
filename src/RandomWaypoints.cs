/*
 * Marks a waypoint whose randomWay picks one of its outgoing ways at random, or the waypoint
 * itself when there are none. Its trigger counter keeps brakeZone true while any object tagged
 * Car_bot is inside.
 */
using UnityEngine;

public class RandomWaypoints : MonoBehaviour {
    public Transform thisTransform;
    public Transform[] way;
    public Transform randomWayTransform;
    public bool brakeZone;
    public int MaxSpeedInWay = 1;
    private int botsInside;

    public void randomWay() {
        if (way.Length != 0) {
            randomWayTransform = way[Random.Range(0, way.Length)];
        }
        else {
            randomWayTransform = thisTransform;
        }
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Car_bot") {
            botsInside++;
            brakeZone = true;
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.gameObject.tag == "Car_bot") {
            botsInside--;
            brakeZone = botsInside > 0;
        }
    }
}
