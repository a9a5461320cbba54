/*
 * Runs one car icon in the shop or on the finish screen, reading each car's unlock string through
 * Cars_Parameters_MeshAndIcon and publishing the choice through static Data fields and
 * PlayerPrefs. OnEnable refreshes the icon's look from that string. SelectButton marks new cars
 * unlocked, moves the selection into Data, deselects the previous icon recorded in
 * Data.SelectedIconCars_Button and notifies the parent UI_CarsShop_Menu. FixedUpdate draws the
 * selection frame from Selected; finish-screen icons skip both the refresh and the frame.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Car-shop icon. Unlock state is stored as a string: "*" means new (warning plus coloured frame),
/// "1" means unlocked, "0" means locked, another digit the ads still to watch to unlock it.
/// </summary>
public class IconCarsButton : MonoBehaviour {

  public bool Unlocked;
  public int ShowAdsCountForUnlocedCar;
  public bool WarningButton;

  public Image BackgroundIcon;
  public Image SelectionFrame;
  public Image AnimationFrame;
  public Image adsIcon;
  public Image Warning;

  public Color[] AnimationFrameColor;

  public bool Selected;
  public int CarsGroupNum;
  public int CarsIconNum;

  /// <summary>
  /// Holds the Data selection from before the last SelectButton call, which SaveSelectedCarsForData
  /// restores; both are 0 until a select method runs.
  /// </summary>
  private int PrevCarsGroupNum;
  private int PrevCarsIconNum;

  private Cars_Parameters_MeshAndIcon AllCarsIcon_Container;

  public bool UsedIconForFinishRevenue;

  public void AwakeInit() {

    adsIcon.enabled = false;

    if (WarningButton) {

      Warning.enabled = true;
    } else {

      Warning.enabled = false;
    }

    AllCarsIcon_Container = Resources.Load("Cars_Parameters_MeshAndIcon", typeof(Cars_Parameters_MeshAndIcon)) as Cars_Parameters_MeshAndIcon;
  }


  public void Awake()
  {
    // Unity calls OnEnable again right after Awake on an active object, so the refresh runs twice
    // on first activation with the same result.
    OnEnable();
  }

  void OnEnable() {

    if(AllCarsIcon_Container == null) {
      AllCarsIcon_Container = Resources.Load("Cars_Parameters_MeshAndIcon", typeof(Cars_Parameters_MeshAndIcon)) as Cars_Parameters_MeshAndIcon;
    }

    if (!UsedIconForFinishRevenue) {

      if (Cars_Parameters_MeshAndIcon.GetUnlokedCars_forPlayerPrefs(CarsGroupNum, CarsIconNum) == "*")
      {
        Warning.enabled = true;
        AnimationFrame.gameObject.SetActive(true);
        // AnimationFrameColor needs an entry for every group number in use.
        AnimationFrame.color = AnimationFrameColor[CarsGroupNum];

        BackgroundIcon.sprite = AllCarsIcon_Container.AllGroup[CarsGroupNum].Cars[CarsIconNum].UI_Background_Icon;

        adsIcon.enabled = false;
      }
      else
      {

        Warning.enabled = false;
        AnimationFrame.gameObject.SetActive(false);
        adsIcon.enabled = false;

        if (Cars_Parameters_MeshAndIcon.GetUnlokedCars_forPlayerPrefs(CarsGroupNum, CarsIconNum) == "1") {

          BackgroundIcon.sprite = AllCarsIcon_Container.AllGroup[CarsGroupNum].Cars[CarsIconNum].UI_Background_Icon;

          // Refreshing any unlocked icon clears the global ads count, including the refresh inside
          // SelectButton.
          Data.SelectedUnlocedCarsForAds = 0;
          adsIcon.enabled = false;
          Warning.enabled = false;
          AnimationFrame.gameObject.SetActive(false);
        } else if (Cars_Parameters_MeshAndIcon.GetUnlokedCars_forPlayerPrefs(CarsGroupNum, CarsIconNum) != "0") {

          // Any other value is taken as an ad count, and a non-numeric string makes int.Parse
          // throw. A locked "0" car keeps its current sprite.
          ShowAdsCountForUnlocedCar = int.Parse(Cars_Parameters_MeshAndIcon.GetUnlokedCars_forPlayerPrefs(CarsGroupNum, CarsIconNum));
          adsIcon.enabled = true;
        }
      }
    }
  }

  public void SelectButton()
  {

    UI_CarsShop_Menu.changeMeshNoSave = false;

    PrevCarsGroupNum = Data.SelectedCarsGroupNum;
    PrevCarsIconNum = Data.SelectedCarIconNum;

    // Warning reflects the last refresh, so a new "*" car is marked unlocked in prefs on its first
    // tap and becomes the selection.
    if (Warning.IsActive()) {

      Cars_Parameters_MeshAndIcon.SetUnlokedCars_forPlayerPrefs(CarsGroupNum, CarsIconNum, "1");

      Data.SelectedCarsGroupNum = PrevCarsGroupNum = CarsGroupNum;
      Data.SelectedCarIconNum = PrevCarsIconNum = CarsIconNum;
    }

    if (Cars_Parameters_MeshAndIcon.GetUnlokedCars_forPlayerPrefs(CarsGroupNum, CarsIconNum) == "1") {

      Data.SelectedCarsGroupNum = PrevCarsGroupNum = CarsGroupNum;
      Data.SelectedCarIconNum = PrevCarsIconNum = CarsIconNum;
    }

    // Deselection runs before this icon is recorded, so OnDeselectIconButton still sees the
    // previous button.
    OnDeselectIconButton();

    Data.SelectedIconCars_Button = this.gameObject;

    Selected = true;

    // Refreshing here shows the "1" look for a car unlocked just above.
    OnEnable();

    // Selecting a car unlocked by ads makes it the car the ads button counts for.
    if (adsIcon.IsActive()) {

      Data.SelectedUnlocedCarsForAds = ShowAdsCountForUnlocedCar;
      Data.SelectedCarsGroupNum = CarsGroupNum;
      Data.SelectedCarIconNum = CarsIconNum;
    }

    // A locked car raises the loot box flag. With that flag set, the save below leaves Data
    // unchanged, so the previous selection is what gets stored.
    if (Cars_Parameters_MeshAndIcon.GetUnlokedCars_forPlayerPrefs(CarsGroupNum, CarsIconNum) == "0") {

      Data.OpenLootBoxWinodwsForCarsShop = true;

      SaveSelectedCarsForData();
    }

    GetComponentInParent<UI_CarsShop_Menu>().SelectedCarsButton = this;
    GetComponentInParent<UI_CarsShop_Menu>().ChangeWarning();
    GetComponentInParent<UI_CarsShop_Menu>().ChangeWarningPageButton();
  }

  public void SaveSelectedCarsForData() {

    // Reverts to the previous selection only when no ads car is chosen and neither window flag is
    // set; in every case the current Data selection is then written to PlayerPrefs.
    if (!adsIcon.IsActive() && !Data.OpenLootBoxWinodwsForCarsShop && !Data.OpenComingSoonForCarsShop)
    {

      Data.SelectedCarsGroupNum = PrevCarsGroupNum;
      Data.SelectedCarIconNum = PrevCarsIconNum;
    }

    PlayerPrefs.SetInt("SelectedCarsGroupNum" , Data.SelectedCarsGroupNum);
    PlayerPrefs.SetInt("SelectedCarIcon", Data.SelectedCarIconNum);
  }

  public void SelectButtonFromFinishScreen(){

    Data.SelectedCarsGroupNum = PrevCarsGroupNum = CarsGroupNum;
    Data.SelectedCarIconNum = PrevCarsIconNum = CarsIconNum;

    PlayerPrefs.SetInt("SelectedCarsGroupNum" , Data.SelectedCarsGroupNum);
    PlayerPrefs.SetInt("SelectedCarIcon", Data.SelectedCarIconNum);

    // Sets cars shop open and mission select closed before loading MainMenu.
    UI_MainMenuCanvasController.MissionSelectisOpened = false;
    UI_MainMenuCanvasController.CarsShopisOpened = true;

    LevelManager_Functions.LoadLevelByLevelName("MainMenu");


  }

  void FixedUpdate()
  {
    if (!UsedIconForFinishRevenue) {

      if (Selected)
      {
        SelectionFrame.gameObject.SetActive(true);
      }
      else
      {
        SelectionFrame.gameObject.SetActive(false);
      }
    }
  }

  public void OnDeselectIconButton() {

    if (Data.SelectedIconCars_Button != null && Data.SelectedIconCars_Button != this.gameObject) {

      Data.SelectedIconCars_Button.GetComponent<IconCarsButton>().Selected = false;
      Data.SelectedIconCars_Button.GetComponent<IconCarsButton>().AnimationFrame.gameObject.SetActive(false);

      // AwakeInit hides the old icon's ads marker and resets its warning from WarningButton; its
      // unlock string is not re-read here.
      Data.SelectedIconCars_Button.GetComponent<IconCarsButton>().AwakeInit();
    }

  }

}
