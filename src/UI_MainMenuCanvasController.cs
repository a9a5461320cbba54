/*
 * Switches the main menu between its group select, mission select and car shop panels. It keeps
 * the open panel in static flags that outlast this object, so Start can reopen the same panel when
 * the menu scene loads again. Each Open_ method hides the other panels, clears their flags, sets
 * its own flag and updates the top bar. The sound and music buttons toggle volumes stored in
 * PlayerPrefs and mirror them into Data.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_MainMenuCanvasController : MonoBehaviour
{
    #pragma warning disable 0649, 0108, 0169, 0219, 1591

    public GameObject GroupSelect_CanvasMenu, MissionSelect_CanvasMenu, CarsShop_CanvasMenu, Options_CanvasMenu;
    public Image Music_Button, SoundEffects_Button;
    public AudioSource SoundEffects;

    [Header("Top Menu")]
    public GameObject BackButton, LikeButton;
    public Text TopMenu_text;

    /// <summary>
    /// Static, so the values survive a scene reload. The Open_ methods leave at most one of them
    /// true.
    /// </summary>
    public static bool GroupSelectisOpened, MissionSelectisOpened, CarsShopisOpened, OptionsisOpened;

    private ST_MoveMenuCarsForPoints ST_MoveMenuCarsForPoints;

    /// <summary>
    /// Set to 1 after FixedUpdate opens mission select, which stops repeat calls. It is reset to 0
    /// when group select or the shop opens.
    /// </summary>
    private int Open_MissionSelect;

    void Start()
    {
        ST_MoveMenuCarsForPoints = FindObjectOfType(typeof(ST_MoveMenuCarsForPoints)) as ST_MoveMenuCarsForPoints;

        // Checked in this order, so the first true flag wins, because its Open_ call clears the
        // other flags before they are checked.
        if (GroupSelectisOpened == true)
        {
            Open_GroupSelect_CanvasMenu();
        }

        if (MissionSelectisOpened == true)
        {
            Open_MissionSelect_CanvasMenu();
        }

        if (CarsShopisOpened == true)
        {
            Open_CarsShop_CanvasMenu();
        }

        // GetFloat returns 0 for a missing key, so on first launch both button images are shown.
        // An image is shown only when its stored volume is exactly 0.
        if (PlayerPrefs.GetFloat("SoundEffectsVolume") > 0f)
        {
            SoundEffects_Button.enabled = false;
        }
        if (PlayerPrefs.GetFloat("SoundEffectsVolume") == 0f)
        {
            SoundEffects_Button.enabled = true;
        }
        if (PlayerPrefs.GetFloat("MusicVolume") > 0f)
        {
            Music_Button.enabled = false;
        }
        if (PlayerPrefs.GetFloat("MusicVolume") == 0f)
        {
            Music_Button.enabled = true;
        }

        #pragma warning disable 0618
        Application.targetFrameRate = 60; 
        #pragma warning restore 0618

        ADs.ShowBanner(true);
    }

    void FixedUpdate()
    {
        // Catches mission select being flagged open while group select is not, and opens it once.
        if (GroupSelectisOpened == false && MissionSelectisOpened == true && Open_MissionSelect != 1)
        {
            Open_MissionSelect_CanvasMenu();
            Open_MissionSelect = 1;
        }
    }

    public void Open_GroupSelect_CanvasMenu()
    {
        Open_MissionSelect = 0;

        MissionSelect_CanvasMenu.SetActive(false);
        CarsShop_CanvasMenu.SetActive(false);
        Options_CanvasMenu.SetActive(false);

        BackButton.SetActive(false);

        CarsShopisOpened = OptionsisOpened = MissionSelectisOpened = false;

        GroupSelect_CanvasMenu.SetActive(true);
        LikeButton.SetActive(true);
        GroupSelectisOpened = true;

        TopMenu_text.text = "GROUP SELECT";
    }

    public void Open_MissionSelect_CanvasMenu()
    {
        GroupSelect_CanvasMenu.SetActive(false);
        CarsShop_CanvasMenu.SetActive(false);
        Options_CanvasMenu.SetActive(false);

        CarsShopisOpened = OptionsisOpened = GroupSelectisOpened = false;

        MissionSelect_CanvasMenu.SetActive(true);
        LikeButton.SetActive(true);
        BackButton.SetActive(false);


        MissionSelectisOpened = true;
        TopMenu_text.text = "MISSION SELECT";
    }

    public void Open_CarsShop_CanvasMenu()
    {
        Open_MissionSelect = 0;

        GroupSelect_CanvasMenu.SetActive(false);
        MissionSelect_CanvasMenu.SetActive(false);
        Options_CanvasMenu.SetActive(false);

        LikeButton.SetActive(false);

        MissionSelectisOpened = OptionsisOpened = GroupSelectisOpened = false;

        CarsShop_CanvasMenu.SetActive(true);

        BackButton.SetActive(true);
		
		CarsShopisOpened = true;

        TopMenu_text.text = "CAR SHOWROOM";
    }
    		
    public void SoundEffectsVolume_CanvasMenu()
	{
        Data.SoundEffects = PlayerPrefs.GetFloat("SoundEffectsVolume");

        // Only one branch runs, because the stored value is written back only at the end and the
        // second check still sees the old value. A nonzero volume becomes 0 and shows the image,
        // while 0 becomes 1, hides the image and plays SoundEffects.
        if (PlayerPrefs.GetFloat("SoundEffectsVolume") > 0f)
		{
            Data.SoundEffects = 0f;
            SoundEffects_Button.enabled = true;
        }

        if (PlayerPrefs.GetFloat("SoundEffectsVolume") == 0f)
		{
            Data.SoundEffects = 1f;
            SoundEffects_Button.enabled = false;
            SoundEffects.Play();
        }

        PlayerPrefs.SetFloat("SoundEffectsVolume", Data.SoundEffects);
    }

		public void MusicVolume_CanvasMenu()
		{

        // Works as the same toggle as sound effects, but the on level is 0.65, and that is also
        // the value stored: a stored 0.65 becomes 0, and 0 becomes 0.65.
        Data.MusicVolume = PlayerPrefs.GetFloat("MusicVolume") * 0.65f;

        if (PlayerPrefs.GetFloat ("MusicVolume") > 0f) {
                Data.MusicVolume = 0f;
                Music_Button.enabled = true;
            } 

            if (PlayerPrefs.GetFloat ("MusicVolume") == 0f) {
                Data.MusicVolume = 0.65f;
                Music_Button.enabled = false;
            }

            PlayerPrefs.SetFloat ("MusicVolume", Data.MusicVolume);
		}
		
		public void BackButton_topMenu()
		{
            UI_CarsShop_Menu.changeMeshNoSave = false;
			Data.OpenComingSoonForCarsShop = false;
			Data.NoOpenCrasInGroup = false;

			ST_MoveMenuCarsForPoints.SetPosotionBeckButton ();

			// Order matters, since each press goes back one level: the shop or options go to
			// mission select, and mission select goes to group select. Checking mission select
			// first keeps a press from the shop, which sets mission select, from going on to group
			// select.
			if (MissionSelectisOpened == true)
			{
				Open_GroupSelect_CanvasMenu();
			}

			if (CarsShopisOpened == true)
			{
				Open_MissionSelect_CanvasMenu();
			}

			if (OptionsisOpened == true)
			{
				Open_MissionSelect_CanvasMenu();
			}
	}

    public void LikeButton_topMenu()
    {
        // Sends the rate click event before opening the store page.
        Analytics.SendEvent(
            "CLICK_RATE_MAIN",
            "day", Stats.Instance.DaysFromStart()
        );
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.skilltestgame");
    }
}
