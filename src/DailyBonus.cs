/*
 * Builds the daily-bonus panel from two saved values: "DailyBonus", the day of the year the panel
 * last advanced, and "OpenDayBonus", the 1-based slot open on that day. The first time it runs on
 * a new day, the slot advances by one, or restarts at 1 after a gap of more than a day, and wraps
 * past the last button. Earlier slots are greyed as done, later ones are locked, and the open one
 * is highlighted green. GetBonus_button then greys that slot through StopAnimat. OnEnable reruns
 * Start, so reopening the panel rechecks the date.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonus : MonoBehaviour {

    public Button[] Button_Day;
    /// <summary>
    /// Overwritten with DateTime.Now.DayOfYear, a value from 1 to 366, each time Start runs, so the
    /// initial 1 does not last.
    /// </summary>
    public static int Day_DailyBonus = 1;

    public Image[] Image_Day;

    public Text[] Text_Day;

    public Image[] CoinsImage;
    public Image[] GoldImage;

    public Text[] CoinsText;
    public Text[] GoldText;

    public Image[] BackGroundImage;

    public Text[] GetText;

    public Sprite OpenButtonIcon;
    public Sprite LockButtonIcon;

    /// <summary>
    /// The 1-based number of today's slot; OpenDay - 1 is its index in every parallel array.
    /// </summary>
    private int OpenDay;


    private void Start() {
        Day_DailyBonus = DateTime.Now.DayOfYear;

        for (int i = 0; i < Text_Day.Length; i++) {
            Text_Day[i].text = TextLocalizerFunctions.GetText("Day") + " " + (i + 1);
        }

        // On a day already stored, today's slot is the saved one.
        OpenDay = PlayerPrefs.GetInt("OpenDayBonus", 0);
        // Runs only on the first call of a new day; a later call on the same day leaves the UI
        // untouched.
        if (PlayerPrefs.GetInt("DailyBonus", 0) != Day_DailyBonus) {
            // A saved day of 100 with today at 103 gives 3, so the streak restarts. Day 365
            // followed by day 1 gives 364, which falls outside the range and counts as the next
            // day. With nothing saved yet, the difference is today's day number.
            int elapsedTime = Mathf.Abs(Day_DailyBonus - PlayerPrefs.GetInt("DailyBonus"));
            if (elapsedTime > 1 && elapsedTime < 364) {
                OpenDay = 0;
            } else {
                OpenDay = PlayerPrefs.GetInt("OpenDayBonus", 0);
            }

            // Wraps past the last button: with 7 buttons, a saved 7 becomes 8 and then 1.
            OpenDay++;
            if (OpenDay > Button_Day.Length) {
                OpenDay = 1;
            }

            PlayerPrefs.SetInt("DailyBonus", Day_DailyBonus);
            PlayerPrefs.SetInt("OpenDayBonus", OpenDay);

            // Slots before today's are marked as collected; every image and text array must be at
            // least as long as Button_Day.
            for (int i = 0; i < OpenDay - 1; i++) {
                Button_Day[i].interactable = false;
                Button_Day[i].GetComponent<Image>().color = Color.gray;

                Image_Day[i].gameObject.SetActive(true);
                Image_Day[i].sprite = OpenButtonIcon;
                Image_Day[i].color = Color.gray;

                CoinsImage[i].gameObject.SetActive(false);
                GoldImage[i].gameObject.SetActive(false);

                CoinsText[i].gameObject.SetActive(false);
                GoldText[i].gameObject.SetActive(false);

                BackGroundImage[i].color = GoldImage[i].color = Color.grey;

                GetText[i].text = TextLocalizerFunctions.GetText("Done");
            }

            // Slots after today's are shown locked and cannot be pressed.
            for (int i = OpenDay; i < Button_Day.Length; i++) {
                Button_Day[i].interactable = false;
                Button_Day[i].GetComponent<Image>().color = Color.white;

                Image_Day[i].sprite = LockButtonIcon;
                Image_Day[i].color = Color.white;

                CoinsImage[i].color = Color.white;
                BackGroundImage[i].color = GoldImage[i].color = Color.white;

                CoinsText[i].color = GoldText[i].color = Color.white;

                GetText[i].text = TextLocalizerFunctions.GetText("NextTime");
            }

            // OpenDay is at least 1 here, so this index is valid.
            Image_Day[OpenDay - 1].gameObject.SetActive(false);
            Button_Day[OpenDay - 1].interactable = true;
            Button_Day[OpenDay - 1].GetComponent<Image>().color = Color.green;

            Image_Day[OpenDay - 1].color = Color.white;

            CoinsImage[OpenDay - 1].color = GoldImage[OpenDay - 1].color = Color.white;

            CoinsText[OpenDay - 1].color = GoldText[OpenDay - 1].color = Color.white;

            BackGroundImage[OpenDay - 1].color = Color.green;
            GetText[OpenDay - 1].text = TextLocalizerFunctions.GetText("GetDailyBonus");
        }
    }

    private void OnEnable() {
        Start();
    }

    /// <summary>
    /// Changes only today's slot; value is used only in the log lines.
    /// </summary>
    public void GetBonus_button(int value) {
        StopAnimat();

        Button_Day[OpenDay - 1].interactable = false;
        Button_Day[OpenDay - 1].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

        Debug.Log("Add bonus. Value = " + value);
        Debug.Log("Button down = " + (OpenDay - 1));
    }

    /// <summary>
    /// Gives today's slot the same collected look that Start gives to earlier days.
    /// </summary>
    private void StopAnimat() {
        Image_Day[OpenDay - 1].gameObject.SetActive(true);
        Image_Day[OpenDay - 1].sprite = OpenButtonIcon;
        Image_Day[OpenDay - 1].color = Color.gray;

        CoinsImage[OpenDay - 1].gameObject.SetActive(false);
        GoldImage[OpenDay - 1].gameObject.SetActive(false);

        CoinsText[OpenDay - 1].gameObject.SetActive(false);
        GoldText[OpenDay - 1].gameObject.SetActive(false);

        Button_Day[OpenDay - 1].GetComponent<Image>().color = Color.gray;

        Image_Day[OpenDay - 1].color = Color.gray;

        CoinsImage[OpenDay - 1].color = GoldImage[OpenDay - 1].color = Color.gray;

        CoinsText[OpenDay - 1].color = GoldText[OpenDay - 1].color = Color.gray;

        BackGroundImage[OpenDay - 1].color = Color.gray;

        GetText[OpenDay - 1].text = TextLocalizerFunctions.GetText("Done");
    }
}
