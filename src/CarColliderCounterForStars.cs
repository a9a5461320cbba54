/*
 * Counts physics steps since the last damage and removes one point from the shared Data.CarHP on a
 * collision. This happens only if more than TimeToTouched steps have passed, the object is not
 * tagged "NoTriggerCheck" and the no-loss power-up is off. It also records the last object hit and
 * increments the saved "TotalCarHit" count for bot or static cars.
 */
using UnityEngine;

public class CarColliderCounterForStars : MonoBehaviour {
    public int TimeToTouched = 200;
    public GameObject TouchedCollider;
    public int TouchedColliderID;

    private int timer;

    void FixedUpdate() {
        timer++;
    }

    private void OnCollisionEnter(Collision collision) {
        TouchedCollider = collision.gameObject;
        TouchedColliderID = TouchedCollider.GetInstanceID();

        if (collision.gameObject.tag != "NoTriggerCheck") {
            CheckCollisionForStars();
        }

        if (collision.gameObject.tag == "Car_bot" || collision.gameObject.GetComponent<OnCollisionEnterStaticCar>() != null) {
            PlayerPrefs.SetInt("TotalCarHit", PlayerPrefs.GetInt("TotalCarHit") + 1);
        }
    }

    void CheckCollisionForStars() {
        if (timer > TimeToTouched) {
            if (!Data.PowerUp_NoLossSrast) {
                if (Data.CarHP > 0) {
                    Data.CarHP--;
                    // The timer restarts only when a point is actually taken, so with 200 a hit
                    // 150 steps later costs nothing.
                    timer = 0;
                }
            }
        }
    }
}
