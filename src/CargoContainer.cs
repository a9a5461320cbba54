/*
 * Hides every cargo object at start; CargoCheck and CargoDeActive then show or hide only the one
 * at index CargoNum.
 */
using UnityEngine;

public class CargoContainer : MonoBehaviour {
    public int CargoNum;
    public GameObject[] Cargo;

    void Start() {
        for (int i = 0; i < Cargo.Length; i++) {
            Cargo[i].SetActive(false);
        }
    }

    public void CargoCheck() {
        Cargo[CargoNum].SetActive(true);
    }

    public void CargoDeActive() {
        Cargo[CargoNum].SetActive(false);
    }
}
