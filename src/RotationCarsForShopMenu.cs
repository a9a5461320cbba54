/*
 * Drives a rotating car in the shop menu. It switches between the car model and a locked
 * placeholder from flags in Data. It runs an unlock effect for a car whose stored unlock string is
 * "*", then stores "1" for that car. While the player drags, it turns the car by the swipe and
 * otherwise eases it back to a rest angle. Update re-checks all the flags every frame, so later
 * blocks override earlier ones within a frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RotationCarsForShopMenu : MonoBehaviour
{
    public GameObject car;
    public GameObject LockedCar;

    public int numRotationCar;

    float damping = 12f;
    SwipeControl swipeControl;
    bool rotation = false;

    float x;
    /// <summary>
    /// Yaw the car eases back to when not dragged; reset to the current yaw at each tap that starts
    /// a drag.
    /// </summary>
    float stratX;

    public Material Original;
    public Material Transparency;

    public ParticleSystem[] particleSystem;

    string Open_CarsForShop;
    /// <summary>
    /// Set when the selected car reads "*", cleared one second after StartAnimationPlay runs.
    /// </summary>
    bool playAnimation = false;

    private void Start()
    {
        swipeControl = FindObjectOfType(typeof(SwipeControl)) as SwipeControl;
        stratX = gameObject.transform.eulerAngles.x;

        if (Data.OpenComingSoonForCarsShop == false && Data.NoOpenCrasInGroup == false)
        {
            car.SetActive(true);
            LockedCar.SetActive(false);
        }
        else
        {
            car.SetActive(false);
            LockedCar.SetActive(true);
        }
    }

    void OnEnable()
    {
        Start();
    }

    void Update()
    {
        if (Data.OpenComingSoonForCarsShop == false && Data.NoOpenCrasInGroup == false)
        {
            // Unlock string for the selected group and icon; "*" marks a car whose unlock effect
            // has not yet played.
            Open_CarsForShop = Cars_Parameters_MeshAndIcon.GetUnlokedCars_forPlayerPrefs(Data.SelectedCarsGroupNum, Data.SelectedCarIconNum);

            car.SetActive(true);
            LockedCar.SetActive(false);

            // Position 0 is used while the loot box window is open or the car is pending.
            // Otherwise the car goes to position 1, unless an unlock animation is pending.
            if (Data.OpenLootBoxWinodwsForCarsShop == true || Open_CarsForShop == "*")
            {
                car.GetComponent<ChangeModelForCarsShop>().SetPosotion(0);

                if (Open_CarsForShop == "*")
                    playAnimation = true;
            }
            else if (Open_CarsForShop != "*" && playAnimation == false)
            {
                car.GetComponent<ChangeModelForCarsShop>().SetPosotion(1);
            }

            // Starts only after the loot box window has closed. StartAnimationPlay writes "1" for
            // this car before its first yield, which ends the restarts once the getter returns
            // that value.
            if (Data.OpenLootBoxWinodwsForCarsShop == false && Open_CarsForShop == "*" && playAnimation == true)
            {
                StartCoroutine("StartAnimationPlay");
            }
        }

        if (Data.OpenComingSoonForCarsShop == true || Data.NoOpenCrasInGroup == true)
        {
            // The locked-season flag keeps the car model visible even when the car is locked or
            // coming soon.
            if(Data.OpenLockSeasonForCarsShop == false)
            {
                car.SetActive(false);
                LockedCar.SetActive(true);
            }
        }

        //Активация 1 позиции для покупки
        if (Data.OpenLockSeasonForCarsShop == true)
        {
            // Runs after both blocks above, so this flag wins: the car is shown at position 0.
            car.SetActive(true);
            LockedCar.SetActive(false);
            car.GetComponent<ChangeModelForCarsShop>().SetPosotion(0);
        }


        //Вращение
        if (swipeControl != null)
        {
            // A drag turns the car only while the shop allows it. A tap takes the current yaw as
            // the base, so the swipe offsets from where the car already is.
            if (swipeControl.IsDraging && UI_CarsShop_Menu.RotationActiveCar_bool == true)
            {
                rotation = true;
                if (swipeControl.Tap)
                    stratX = gameObject.transform.eulerAngles.y;
            }
            else if (!swipeControl.IsDraging)
                rotation = false;

            if (rotation)
            {
                // With stratX 90 and a swipe of 30 pixels right, the target yaw is 60. At 60 fps,
                // t is 12/60 = 0.2, so each frame covers about a fifth of the remaining angle.
                x = -swipeControl.SwipeDelta.x + stratX;
                Quaternion rotationEnd = Quaternion.Slerp(gameObject.transform.rotation, Quaternion.Euler(0, x, 0), Time.deltaTime * damping);
                gameObject.transform.rotation = rotationEnd;
            }
            else
            {

                // When not dragging, the car eases back to stratX at a slower rate of deltaTime *
                // 2.
                Quaternion rotationEnd = Quaternion.Slerp(gameObject.transform.rotation, Quaternion.Euler(0, stratX, 0), Time.deltaTime * 2);
                gameObject.transform.rotation = rotationEnd;
            }
        }
    }

    public void StartPositionAnimationPleyForPopUp()
    {
        car.SetActive(true);
        LockedCar.SetActive(false);
        car.GetComponent<ChangeModelForCarsShop>().SetPosotion(0);
    }

    public void StartAnimationPlayForPopUp()
    {
        // Clears the season flag so Update stops forcing position 0. The effect plays without
        // changing the stored unlock string.
        Data.OpenLockSeasonForCarsShop = false;
        car.GetComponent<ChangeModelForCarsShop>().IsWorking = true;

        for (int i = 0; i < particleSystem.Length; i++)
        {
            particleSystem[i].Play();
        }
    }

    IEnumerator StartAnimationPlay()
    {
        car.GetComponent<ChangeModelForCarsShop>().IsWorking = true;

        for (int i = 0; i < particleSystem.Length; i++)
        {
            particleSystem[i].Play();
        }

        Cars_Parameters_MeshAndIcon.SetUnlokedCars_forPlayerPrefs(Data.SelectedCarsGroupNum, Data.SelectedCarIconNum, "1");
        Open_CarsForShop = Cars_Parameters_MeshAndIcon.GetUnlokedCars_forPlayerPrefs(Data.SelectedCarsGroupNum, Data.SelectedCarIconNum);

        // Keeps playAnimation true for one second of scaled time before clearing it.
        yield return new WaitForSeconds(1f);
        playAnimation = false;
    }
}
