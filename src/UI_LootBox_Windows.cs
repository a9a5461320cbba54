/*
 * Runs the loot box window in the car shop. When enabled, it marks a pending loot box as opened,
 * lists the car groups that still have locked cars, and draws three random locked cars into the
 * three box images. The drawn group and car indices stay in RandomRangeBoxGroupCars and
 * RandomRangeBoxCars until the player opens the box directly or after a rewarded video. Either
 * path unlocks one of the three at random, selects it and refreshes the parent UI_CarsShop_Menu.
 * CloseWindow leaves without unlocking, and Data.OpenLootBoxWinodwsForCarsShop gates both opening
 * paths and is cleared whenever the window closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class UI_LootBox_Windows : MonoBehaviour
{
    #pragma warning disable 0649, 0108, 0169, 0219, 1591

    public GameObject Info_LootBox;
    public Button LootBoxButton, AdsButton;
    public Toggle ToggleInfoMenu;
    public Text AllCars_LootBox_Object_Text;
    private Cars_Parameters_MeshAndIcon Cars_Parameters_MeshAndIcon;
    public Image LootBox_1, LootBox_2, LootBox_3;
    /// <summary>
    /// Parallel arrays: entry k holds the group index and the car index shown in box k+1.
    /// </summary>
    private int[] RandomRangeBoxCars = new int[3], RandomRangeBoxGroupCars = new int[3];

    //Lock Group
    [Serializable]
    public class LockedCars
	{
		public int GroupNum;
		public List<int> lockedIcon = new List<int>();
	}
	/// <summary>
	/// Holds one entry for each group that has at least one locked car, together with the indices
	/// of the cars still locked in it. It is cleared and rebuilt on every OnEnable.
	/// </summary>
	public List<LockedCars> LockedGroupCars = new List<LockedCars>();



	void Awake()
	{	
		// Loaded from a Resources asset, and every later method reads group and car data through
		// it.
		Cars_Parameters_MeshAndIcon = Resources.Load("Cars_Parameters_MeshAndIcon", typeof(Cars_Parameters_MeshAndIcon)) as Cars_Parameters_MeshAndIcon;
	}

    void OnEnable()
    {
        // Both lookups use 0 for nothing found. The second lookup runs only after a nonzero first
        // result, and the record is written only when both results are nonzero.
        int FindWinChallenge = LevelManager_Functions.Find_LevelisOpenLootBox_forPlayerPref (1);
		int FindLootBox = 0;

		if (FindWinChallenge != 0)
		{
			FindLootBox = LevelManager_Functions.Find_isOpenLootBox_forPlayerPref (1, FindWinChallenge);
		}

		if (FindLootBox != 0)
		{
			LevelManager_Functions.Set_LootBoxData_forPlayerPrefs (1, FindWinChallenge, FindLootBox, 5); //-1 - not show //0 - close lootbox //5 - Is Open
		}



		// Counts the cars not yet unlocked against the total. For example, 20 cars with 5 unlocked
		// shows "Slots 15/20".
		AllCars_LootBox_Object_Text.text = "Slots " + (Cars_Parameters_MeshAndIcon.AllCarsGroup.Count - Cars_Parameters_MeshAndIcon.GetSumAllUnlokedCars_forPlayerPrefs()) + "/" + Cars_Parameters_MeshAndIcon.AllCarsGroup.Count;


		//START to LOAD LOOT BOXES
		LockedGroupCars.Clear();
		int LockedGroupCount = 0;
		for (int i = 0; i < Cars_Parameters_MeshAndIcon.AllGroup.Count; i++)
		{
			for (int l = 0; l < Cars_Parameters_MeshAndIcon.AllGroup [i].Cars.Count; l++)
			{
				// A stored "*" is what the open paths below write when they unlock a car, so it is
				// skipped here. A parsed 0 marks a locked car.
				string GetUnlocked = Cars_Parameters_MeshAndIcon.GetUnlokedCars_forPlayerPrefs (i, l);
				if (GetUnlocked != "*")
				{
					if (int.Parse (GetUnlocked) == 0)
					{
						LockedGroupCars.Add (new LockedCars ());
						LockedGroupCars [LockedGroupCount].GroupNum = i;
						LockedGroupCount++;
						// Pushing l to the end leaves the inner loop at the first locked car, so
						// each group is added only once. The second pass below then collects all
						// the locked cars of that group.
						l = Cars_Parameters_MeshAndIcon.AllGroup [i].Cars.Count;
					}
				}  
			}
		}

		for (int i = 0; i < LockedGroupCars.Count; i++)
		{
			for (int l = 0; l < Cars_Parameters_MeshAndIcon.AllGroup [LockedGroupCars [i].GroupNum].Cars.Count; l++)
			{
				string GetUnlocked = Cars_Parameters_MeshAndIcon.GetUnlokedCars_forPlayerPrefs (LockedGroupCars [i].GroupNum, l);
				if (GetUnlocked != "*")
				{
					if (int.Parse (GetUnlocked) == 0)
					{
						LockedGroupCars [i].lockedIcon.Add (l);
					}
				}
			}
		}
        
        // Random.Range with int bounds excludes the maximum, so for a non-empty list the index is
        // in range. Each listed group was added on finding a locked car, so the second draw stays
        // in range too. The three draws are independent and can land on the same car.
        int MyRandomRange = Mathf.FloorToInt(UnityEngine.Random.Range(0, LockedGroupCars.Count)); //1
        RandomRangeBoxGroupCars[0] = LockedGroupCars[MyRandomRange].GroupNum;
        int MyRandomRange2 = Mathf.FloorToInt(UnityEngine.Random.Range(0, LockedGroupCars[MyRandomRange].lockedIcon.Count));
        RandomRangeBoxCars[0] = LockedGroupCars[MyRandomRange].lockedIcon[MyRandomRange2];


        MyRandomRange = Mathf.FloorToInt(UnityEngine.Random.Range(0, LockedGroupCars.Count)); //2
        RandomRangeBoxGroupCars[1] = LockedGroupCars[MyRandomRange].GroupNum;
        MyRandomRange2 = Mathf.FloorToInt(UnityEngine.Random.Range(0, LockedGroupCars[MyRandomRange].lockedIcon.Count));
        RandomRangeBoxCars[1] = LockedGroupCars[MyRandomRange].lockedIcon[MyRandomRange2];

        MyRandomRange = Mathf.FloorToInt(UnityEngine.Random.Range(0, LockedGroupCars.Count)); //3
        RandomRangeBoxGroupCars[2] = LockedGroupCars[MyRandomRange].GroupNum;
        MyRandomRange2 = Mathf.FloorToInt(UnityEngine.Random.Range(0, LockedGroupCars[MyRandomRange].lockedIcon.Count));
        RandomRangeBoxCars[2] = LockedGroupCars[MyRandomRange].lockedIcon[MyRandomRange2];

        //0 - Icon
        LootBox_1.sprite = Cars_Parameters_MeshAndIcon.AllGroup[RandomRangeBoxGroupCars[0]].Cars[RandomRangeBoxCars[0]].UI_Background_Icon;
        LootBox_2.sprite = Cars_Parameters_MeshAndIcon.AllGroup[RandomRangeBoxGroupCars[1]].Cars[RandomRangeBoxCars[1]].UI_Background_Icon;
        LootBox_3.sprite = Cars_Parameters_MeshAndIcon.AllGroup[RandomRangeBoxGroupCars[2]].Cars[RandomRangeBoxCars[2]].UI_Background_Icon;
	}

    /// <summary>
    /// Polls the ad state on every physics step, so the ad button is clickable only while a
    /// rewarded video is loaded.
    /// </summary>
    void FixedUpdate()
    {
        if (Data.RewardedVideoIsLoaded)
        {
            AdsButton.interactable = true;
        }
        else
        {
            AdsButton.interactable = false;
        }
    }

    /// <summary>
    /// Deselects the current car icon even when the window isn't flagged as open. If it is flagged,
    /// it unlocks one of the three boxes with equal chance, since Range(0, 3) gives 0, 1 or 2.
    /// </summary>
    public void OpenLootBox()
    {
        if (Data.SelectedIconCars_Button != null)
        {
            Data.SelectedIconCars_Button.GetComponent<IconCarsButton>().Selected = false;
        }

		if (Data.OpenLootBoxWinodwsForCarsShop == true)
		{
            int RandomCar = Mathf.FloorToInt(UnityEngine.Random.Range(0, 3));

            Cars_Parameters_MeshAndIcon.SetUnlokedCars_forPlayerPrefs(RandomRangeBoxGroupCars[RandomCar],
                RandomRangeBoxCars[RandomCar], "*");

            Data.SelectedCarsGroupNum = RandomRangeBoxGroupCars[RandomCar];
            Data.SelectedCarIconNum = RandomRangeBoxCars[RandomCar];

            // The shop is refreshed only after the unlock and the new selection are stored, so it
            // redraws with the unlocked car selected.
            GetComponentInParent<UI_CarsShop_Menu>().OnEnable();
            GetComponentInParent<UI_CarsShop_Menu>().ChangeWarningPageButton();
            GetComponentInParent<UI_CarsShop_Menu>().ChangeWarning ();

			Data.OpenLootBoxWinodwsForCarsShop = false;

			Info_LootBox.SetActive (false);
			ToggleInfoMenu.isOn = false;
			Data.OpenLootBoxWinodwsForCarsShop = false;
			gameObject.SetActive (false);
		}
	}

    //Open Loot Box For Ads
    public void OpenLootBoxForAds()
    {
        if (Data.SelectedIconCars_Button != null)
        {
            Data.SelectedIconCars_Button.GetComponent<IconCarsButton>().Selected = false;
        }

        if (Data.OpenLootBoxWinodwsForCarsShop == true)
        {
            //Analytics Checkout offer when the user click on Rewarder Video for Locked Car
            string car_name = Cars_Parameters_MeshAndIcon.AllGroup[Data.SelectedCarsGroupNum].Cars[Data.SelectedCarIconNum].Background_IconsName;
            Analytics.SendEvent(
                "CLICK_UNLOCK_REWARDED_CAR",
                "day", Stats.Instance.DaysFromStart(),
                "level", LevelManager_Data.MissionLoadLevelNum,
                "car_name", car_name
            );

            Info_LootBox.SetActive(false);
            ToggleInfoMenu.isOn = false;
            Data.OpenLootBoxWinodwsForCarsShop = false;
            gameObject.SetActive(false);

            ADs.ShowRewardedVideo((X) =>
            {
                int RandomCar = Mathf.FloorToInt(UnityEngine.Random.Range(0, 3));

                Cars_Parameters_MeshAndIcon.SetUnlokedCars_forPlayerPrefs(RandomRangeBoxGroupCars[RandomCar],
                    RandomRangeBoxCars[RandomCar], "*");

                Data.SelectedCarsGroupNum = RandomRangeBoxGroupCars[RandomCar];
                Data.SelectedCarIconNum = RandomRangeBoxCars[RandomCar];

                // The window is inactive by now, so the shop is looked up including inactive objects.
                GetComponentInParent<UI_CarsShop_Menu>(true).OnEnable();
                GetComponentInParent<UI_CarsShop_Menu>(true).ChangeWarningPageButton();
                GetComponentInParent<UI_CarsShop_Menu>(true).ChangeWarning();

                Data.OpenLootBoxWinodwsForCarsShop = false;

                //Analytics
                car_name = Cars_Parameters_MeshAndIcon.AllGroup[Data.SelectedCarsGroupNum].Cars[Data.SelectedCarIconNum].Background_IconsName;
                Analytics.SendEvent(
                    "REWARDED_OK_UNLOCK_LCAR",
                    "day", Stats.Instance.DaysFromStart(),
                    "level", LevelManager_Data.MissionLoadLevelNum,
                    "car_name", car_name
                );
                Analytics.SendEvent("REWARDED_OK");
            });
        }      
    }

    /// <summary>
    /// Leaves without unlocking anything, but still reruns the shop's OnEnable so the shop redraws
    /// its current state.
    /// </summary>
    public void CloseWindow()
    {
        if (Data.SelectedIconCars_Button != null)
        {
            Data.SelectedIconCars_Button.GetComponent<IconCarsButton>().Selected = false;
        }

        GetComponentInParent<UI_CarsShop_Menu>().OnEnable();

        Info_LootBox.SetActive(false);
        ToggleInfoMenu.isOn = false;
        Data.OpenLootBoxWinodwsForCarsShop = false;
        gameObject.SetActive(false);
    }
}
