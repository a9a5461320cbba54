/*
 * Fills a statistics panel from lifetime totals kept in PlayerPrefs, building each label from a
 * localized caption plus the stored value. Awake loads the LM_ModeLevelGroups asset from
 * Resources, which Start needs for the licence list. OnEnable reruns Start, so the panel shows
 * fresh numbers each time it is opened.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameStatistic : MonoBehaviour
{
    public Text GameStatisticText;
    public Text TotalCoinEarn;
    public Text TotalGoldEarn;
    public Text TotalStarsEarn;

    public Text TotalTraveledDistance;
    public Text TotalDrivingTime;
    public Text TotalAverageSpeed;
    public Text TotalFuelSpend;
    public Text TotalTasksStarted;
    public Text TotalTasksFinished;
    public Text TotalCarHit;
    public Text TotalPedestrianHit;
    public Text Rank;
    public Text AllLicense;
    public Text TotalXpEarn;
    public Text RANK_Xp;
    public Image RANK_Slider;

    private LM_ModeLevelGroups _LM_ModeLevelGroups;

    void Awake()
    {
        _LM_ModeLevelGroups = Resources.Load("LM_ModeLevelGroups", typeof(LM_ModeLevelGroups)) as LM_ModeLevelGroups;
    }

    void Start ()
    {

        GameStatisticText.text = TextLocalizerFunctions.GetText("GameStatistic");
        TotalCoinEarn.text = "$"+" " + TextLocalizerFunctions.GetText("Earn") +" = " + PlayerPrefs.GetInt("TotalCoinEarn") + " $";
        TotalGoldEarn.text =  TextLocalizerFunctions.GetText("Gold") +" "+ TextLocalizerFunctions.GetText("Earn") + " = " + PlayerPrefs.GetInt("TotalGoldEarn") ;

        // Driving time is cut to whole seconds and then split into hours and leftover minutes,
        // dropping any seconds within a minute; 7500 s gives 2 hours with a remainder of 300,
        // which shows as 2H 05M.
        int DrivingTime = (int) PlayerPrefs.GetFloat("TotalDrivingTime");
        int DrivingTimeHour = DrivingTime / 3600;
        string ShowMin;
        string ShowHour;

        float seconds = DrivingTime % 3600;
        float minutes = Mathf.Floor(seconds / 60);

        minutes = (int) minutes;

        // Minutes are padded to two digits, so 5 shows as 05M.
        if (minutes < 10)
        {
            ShowMin = "0" +minutes.ToString() + "M";
        }
        else
        {
            ShowMin = minutes.ToString() + "M";
        }

        // Under one hour the hour part is left out entirely, so 600 s shows as just 10M.
        if (DrivingTimeHour > 0)
        {
            ShowHour = DrivingTimeHour.ToString() + "H" +" ";
        }
        else
        {
            ShowHour = string.Empty;
        }
        
        // Distance is shown with three decimals and fuel with one; a missing key reads as 0.
        TotalTraveledDistance.text = TextLocalizerFunctions.GetText("TraveledDistance") + " = " + PlayerPrefs.GetFloat("TotalTraveledDistance").ToString("f3") + " KM"; 
        TotalDrivingTime.text = TextLocalizerFunctions.GetText("DrivingTime") + " = " + ShowHour+ ShowMin;
        // Kilometres divided by hours. Example: 30 km over 5400 s is 30 / 1.5 = 20.0 KM/H; no
        // driving time yet shows 0.0.
        TotalAverageSpeed.text = TextLocalizerFunctions.GetText("AverageSpeed") + " = " + (PlayerPrefs.GetFloat("TotalDrivingTime") > 0 ? PlayerPrefs.GetFloat("TotalTraveledDistance") / ((PlayerPrefs.GetFloat("TotalDrivingTime") / 3600)) : 0).ToString("f1") + " KM/H"; 
        TotalFuelSpend.text = TextLocalizerFunctions.GetText("FuelSpend") + " = " + PlayerPrefs.GetFloat("TotalFuelSpend").ToString("f1")  + " L";
        TotalTasksStarted.text = TextLocalizerFunctions.GetText("TasksStarted") + " = " + PlayerPrefs.GetInt("TotalTasksStarted");
        TotalTasksFinished.text = TextLocalizerFunctions.GetText("TasksFinished") + " = " + PlayerPrefs.GetInt("TotalTasksFinished");
        TotalCarHit.text = TextLocalizerFunctions.GetText("CarHit") + " = " + PlayerPrefs.GetInt("TotalCarHit");
        TotalPedestrianHit.text = TextLocalizerFunctions.GetText("PedestrianHit") + " = " + PlayerPrefs.GetInt("TotalPedestrianHit");

        string LicenseText = string.Empty;
        // Index 0 of ModeObject_ is skipped; each later mode group counts as a licence when
        // PlayerPrefs holds the key that LevelManager_Functions builds for that group.
        for (int i = 1; i < _LM_ModeLevelGroups.ModeObject_.Count; i++)
        {
            if (PlayerPrefs.HasKey(LevelManager_Functions.GetGroupNameForSave(LevelManager_Functions.FindGroupNumForMode(0, _LM_ModeLevelGroups.ModeObject_[i].GroupName), string.Empty)))
            {
                // Names are joined with a comma and a space, with no separator before the first
                // name.
                if (LicenseText == string.Empty)
                {
                    LicenseText += TextLocalizerFunctions.GetText(_LM_ModeLevelGroups.ModeObject_[i].ButtonDescription);
                }
                else
                {
                    LicenseText = LicenseText + ", " + TextLocalizerFunctions.GetText(_LM_ModeLevelGroups.ModeObject_[i].ButtonDescription);
                }
            }
        }

        // The period is always appended, so with no licences the text after the colon is just a
        // period.
        LicenseText += ".";
        AllLicense.text = TextLocalizerFunctions.GetText("License")+" : "+ LicenseText;


    }

    void OnEnable()
    {
        Start();
    }
}
