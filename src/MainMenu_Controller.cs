/*
 * Switches a main menu scene between its main, mode select, options, car shop, statistics and
 * daily bonus screens by turning canvases, 3D menu objects, cameras and the directional light on
 * and off. Awake looks up the scene objects and loads the level group asset, and Start resets
 * everything to the main screen. Each public Open method then switches to one screen. Which screen
 * is open is kept in static flags, so Start can reopen mode select when that flag survives a scene
 * reload, and Update copies the flags into instance fields. The walker camera's spline mover is
 * paused when options or the shop open and resumed on return to the main screen.
 */
using UnityEngine;
using SWS; //Spline;
/// <summary>
/// For Main Menu
/// </summary>
public class MainMenu_Controller : MonoBehaviour /// MainMenu_Controller
{
    /// <summary>
    /// Found once in Awake; OpenOptions_Menu and OpenCarsShop_Menu pause it and OpenMain_Menu
    /// resumes it.
    /// </summary>
    private splineMove _splineMove;

    private Camera Walker_Camera; /// Walker in Menu
    private Camera Options_Camera;
    private Camera CarsShop_Camera;

    public GameObject MainMenu_Canvas;
    public GameObject Mode_Select_Canvas;
    public GameObject CarsShop_Canvas;
    public GameObject Options_Menu_Canvas;
    public GameObject GameStatistic_Canvas;
    public GameObject DailyBonus_Canvas;

    private GameObject Directional_Light_Object;
    private GameObject Options_Menu_Object;
    private GameObject CarsShop_Menu_Object;



    /// <summary>
    /// Static fields are not reset when a scene loads, so a value set before leaving this scene is
    /// still seen by Start on return.
    /// </summary>
    public static bool ModeSelectMenuIsOpened = false;
    public static bool OptionMainMenuIsOpened;
    public static bool CarsShopMenuIsOpened;
    public static int OptionsMenuSelect_Control;

    /// <summary>
    /// Instance copies written every frame by Update, so the static state can be watched in the
    /// Inspector.
    /// </summary>
    public bool ModeSelectMenuIsOpened_;
    public bool OptionMainMenuIsOpened_;
    public bool CarsShopMenuIsOpened_;


    [Header("For Mode Select Menu")]
    public GameObject LevelMenu;
    public GameObject[] ButtonUI;
    public GameObject DevTestButton;

    /// <summary>
    /// Navigation state of the mode select screen, stepped back one level by
    /// BackButtonInMode_Select_Menu.
    /// </summary>
    public static bool GroupMenuIsOpened;
    public static bool LevelMenuIsOpened;
    public static bool LevelWindowIsOpened;
    public static bool OpenUnlockedLevel;
    public bool GroupMenuIsOpened_;
    public bool LevelMenuIsOpened_;
    public bool LevelWindowIsOpened_;
    private LM_ModeLevelGroups _LM_ModeLevelGroups;
    private string GroupNameForSave;
    private bool OpenDailyBonus;



    public void Awake()
    {
        _splineMove = (splineMove)FindObjectOfType(typeof(splineMove));
        Directional_Light_Object = GameObject.FindGameObjectWithTag("Directional_Light");
        Options_Menu_Object = GameObject.FindGameObjectWithTag("OptionsMenu");
        CarsShop_Menu_Object = GameObject.FindGameObjectWithTag("CarsShop_Menu_Object");
        // GameObject.Find returns null for a missing name, and calling GetComponent on that null
        // result throws here in Awake.
        Walker_Camera = GameObject.Find("Walker_Camera").GetComponent<Camera>();
        Options_Camera = GameObject.Find("Options_Menu_Camera").GetComponent<Camera>();
        CarsShop_Camera = GameObject.Find("CarsShop_Camera").GetComponent<Camera>();
        _LM_ModeLevelGroups = Resources.Load("LM_ModeLevelGroups", typeof(LM_ModeLevelGroups)) as LM_ModeLevelGroups;
        // With no saved selection, the name of the first group in the asset is used; a missing
        // asset or an empty ModeObject_ list throws at this line.
        LevelManager_Data.SelectedGroups = PlayerPrefs.GetString("SelectedGroups", _LM_ModeLevelGroups.ModeObject_[0].GroupName);
        GroupMenuIsOpened = true;
        LevelWindowIsOpened = false;


        LevelManager_Data.LevelManager_SelectedButton = 0;

        // Awake hides these buttons, and Start hides them again.
        for (int a = 0; a < ButtonUI.Length; a++)
        {
            ButtonUI[a].SetActive(false);
        }
    }

    void Start()
    {
        OptionMainMenuIsOpened = false;
        CarsShopMenuIsOpened = false;
        Mode_Select_Canvas.SetActive(false);
        Options_Menu_Canvas.SetActive(false);
        Options_Menu_Object.SetActive(false);
        CarsShop_Menu_Object.SetActive(false);
        GameStatistic_Canvas.SetActive(false);
        DailyBonus_Canvas.SetActive(false);
        Directional_Light_Object.SetActive(true);
        Options_Camera.gameObject.SetActive(false);
        CarsShop_Camera.gameObject.SetActive(false);
        MainMenu_Canvas.SetActive(true);

        Data.SoundEffects = 0;
        Data.DailyMissionFinish = false;
        /// OpenLevelMenu from Options Menu
        if (ModeSelectMenuIsOpened)
        {
            OpenMode_Select_Menu();
        }
        else
        {
            ModeSelectMenuIsOpened = false;
        }

        // The button is shown only when the value is 1; otherwise it keeps whatever state the
        // scene gave it.
        if (RemoteSettingData.ShowAddMoneyButtons == 1)
        {
            DevTestButton.SetActive(true);
        }
        OpenDailyBonus = false;

        for (int a = 0; a < ButtonUI.Length; a++)
        {
            ButtonUI[a].SetActive(false);
        }
    }

    public void BackButtonInMode_Select_Menu()
    {
       

        // Each branch moves back one step: from the group list to the main menu, from the level
        // menu to the group list, and from an open level window to the level menu. Apart from the
        // first branch, only flags change here.
        if (GroupMenuIsOpened && ModeSelectMenuIsOpened)
        {
            OpenMain_Menu();
        }
        else if (LevelMenuIsOpened && (!LevelWindowIsOpened || Data.DailyMissionFinish))
        {
            GroupMenuIsOpened = true;
        }
        else if (!LevelMenuIsOpened && !LevelWindowIsOpened)
        {
            LevelMenuIsOpened = true;
        }
        else if (!LevelMenuIsOpened && LevelWindowIsOpened)
        {
            LevelWindowIsOpened = false;
            LevelMenuIsOpened = true;
        }

        /// For daily Mission
        if (!PlayerPrefs.HasKey(LevelManager_Functions.GetGroupNameForSave(LevelManager_Data.MissionLoadGroupsNum, string.Empty)))
        {
            LevelWindowIsOpened = false;
            LevelMenuIsOpened = false;
            GroupMenuIsOpened = true;
        }
        // Cleared last, so a finished daily mission affects only a single back press.
        Data.DailyMissionFinish = false;

    }
	

    public void Update()
    {
        ModeSelectMenuIsOpened_ = ModeSelectMenuIsOpened;
        OptionMainMenuIsOpened_ = OptionMainMenuIsOpened;
        CarsShopMenuIsOpened_ = CarsShopMenuIsOpened;
        GroupMenuIsOpened_ = GroupMenuIsOpened;
        LevelMenuIsOpened_ = LevelMenuIsOpened;
        LevelWindowIsOpened_ = LevelWindowIsOpened;


    }

    /// <summary>
    /// The walker camera stays on and its spline is not paused, unlike options and the shop, and
    /// any open shop state is closed.
    /// </summary>
    public void OpenMode_Select_Menu()
    {

        ModeSelectMenuIsOpened = true;
        Walker_Camera.gameObject.SetActive(true);
        MainMenu_Canvas.SetActive(false);
        CarsShop_Menu_Object.SetActive(false);
        CarsShop_Camera.gameObject.SetActive(false);
        CarsShopMenuIsOpened = false;

        OptionMainMenuIsOpened = false;
        Mode_Select_Canvas.SetActive(true);
        Directional_Light_Object.SetActive(true);

        GroupNameForSave = string.Empty;
        Data.SoundEffects = 0;

    }

    public void OpenMain_Menu()
    {
        // Coming back from mode select only needs its canvas hidden. Any other caller is treated
        // as returning from options or the shop, so their canvases, objects and cameras are turned
        // off and the light is restored.
        if (ModeSelectMenuIsOpened)
        {
            Mode_Select_Canvas.SetActive(false);
            ModeSelectMenuIsOpened = false;
        }
        else
        {
            OptionMainMenuIsOpened = false;
            Options_Menu_Canvas.SetActive(false);


            Options_Menu_Object.SetActive(false);
            Options_Camera.gameObject.SetActive(false);
            CarsShop_Canvas.gameObject.SetActive(false);
            CarsShop_Menu_Object.SetActive(false);
            CarsShop_Canvas.SetActive(false);
            CarsShop_Camera.gameObject.SetActive(false);
            Directional_Light_Object.SetActive(true);
            CarsShopMenuIsOpened = false;


        }
        GameStatistic_Canvas.SetActive(false);
        DailyBonus_Canvas.SetActive(false);

        // Undoes the Pause from OpenOptions_Menu or OpenCarsShop_Menu.
        _splineMove.Resume();
        MainMenu_Canvas.SetActive(true);
        Walker_Camera.gameObject.SetActive(true);
        Data.SoundEffects = 0;
    }

    /// OpenOption_Menu
    public void OpenOptions_Menu()
    {
        OptionMainMenuIsOpened = true;

        // Points the look-at component at the options camera itself before that camera is switched
        // on.
        Options_Camera.GetComponent<CamSmoothLookAt>().m_Camera = Options_Camera;
        _splineMove.Pause();
        Walker_Camera.gameObject.SetActive(false);
        MainMenu_Canvas.SetActive(false);
        CarsShop_Menu_Object.SetActive(false);
        CarsShop_Canvas.SetActive(false);
        Options_Menu_Canvas.SetActive(true);
        Options_Menu_Object.SetActive(true);
        Options_Camera.gameObject.SetActive(true);
        CarsShopMenuIsOpened = false;
    }
    /// OpenCarsShop_Menu
    public void OpenCarsShop_Menu()
    {
        _splineMove.Pause();
        Walker_Camera.gameObject.SetActive(false);
        MainMenu_Canvas.SetActive(false);
        ModeSelectMenuIsOpened = false;
        Mode_Select_Canvas.SetActive(false);
        CarsShop_Canvas.SetActive(true);
        CarsShop_Menu_Object.SetActive(true);
        // The light is turned off only for the shop; the main menu, mode select and Start turn it back on.
        Directional_Light_Object.SetActive(false);
        CarsShop_Camera.gameObject.SetActive(true);
        CarsShopMenuIsOpened = true;
        OptionMainMenuIsOpened = false;
        Data.SoundEffects = 0;

    }

    /// <summary>
    /// Only the two canvases swap; the cameras, light and spline are left as they were.
    /// </summary>
    public void OpenGameStatistic_Menu()
    {

        MainMenu_Canvas.SetActive(false);
        GameStatistic_Canvas.SetActive(true);
    }

    public void OpenLevels_Menu()
    {
    }


    /// <summary>
    /// Moves the camera to the start transform, then gives its CamSmoothLookAt the finish position
    /// and a damping of 3. The camera must carry that component, or GetComponent returns null and
    /// this throws.
    /// </summary>
    public void MoveCam(Camera _camera, Transform StartPosition, Transform FinishPosition)
    {
        _camera.transform.position = StartPosition.position;
        _camera.GetComponent<CamSmoothLookAt>().m_Pos = FinishPosition.position;
        _camera.GetComponent<CamSmoothLookAt>().moveDamping = 3.0f;
    }
}
