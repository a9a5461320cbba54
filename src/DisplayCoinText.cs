/*
 * Shows a "collected/total" counter, where the total is the number of PickUpCoin-tagged objects
 * present at Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DisplayCoinText : MonoBehaviour
{
    public Text CargoText;
    float RoundCargoText;
    GameObject[] PickUp;

    void Awake()
    {
        PickUp = GameObject.FindGameObjectsWithTag("PickUpCoin");
    }

    void FixedUpdate()
    {
        // Rewritten on every physics step.
        CargoText.text = RoundCargoText.ToString()+ "/" + PickUp.Length.ToString();
    }
}
