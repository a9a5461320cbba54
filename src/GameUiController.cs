/*
 * Drives the in-race HUD from shared static state. Awake and Start set the layout once. The versus
 * panel appears only when LevelManager_Data.LevelManager_SelectedButton is 0, and
 * Data.PortationMode decides whether the status bar and restart button go in their portrait or
 * landscape places. FixedUpdate then mirrors progress, time and restart counts every physics step,
 * consumes the one-shot checkpoint and crate flags, and plays the versus animation when the AI's
 * lead crosses a threshold. It relies on Start having cached the restart animator it triggers.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUiController : MonoBehaviour
{
  public GameObject ControlButton;
  public GameObject StatusBarObject;
  public GameObject Restart_CheckPoint_Button_Portrait;
  public GameObject Restart_CheckPoint_Button_Landscape;
  public GameObject Restart_CheckPoint_Button_Landscape_Big;
  public Image statusBarSign;
  public Text statusBarProgres_Text;
  public Text Timer_Text;
  public Text Found_Text;
  public Text startLevelNum;
  public Text nextLevelNum;
  public Text RestartCountNum;
  public Text RestartCountNumBig;
  private bool isNextLevel;
  public GameObject VersusBattleInfo;
  public Animator VersusBattlePosition_Animator;
  public Transform StatusBarTopPos;
  public Transform StatusBarDownPos;
  /// <summary>
  /// Animator under whichever restart button Start activated; it is assigned only in Start.
  /// </summary>
  private Animator Restart_CheckPoint_Animator;
  private Animator Found_Text_Animator;
  private Vector2 anchorPortrait = new Vector2(0.5f, 1f);
  private Vector2 anchorLandscape = new Vector2(0.5f, 0.0f);
  /// <summary>
  /// Records which side last triggered the versus animation: 0 at start and after the player pulled
  /// ahead, 1 after the AI pulled ahead.
  /// </summary>
  private int oneChange;

  private void Awake()
  {
    this.ControlButton.SetActive(true);
    this.Found_Text_Animator = this.Found_Text.GetComponent<Animator>();
    this.Restart_CheckPoint_Button_Landscape_Big.SetActive(false);
    this.VersusBattleInfo.SetActive(false);
    if (LevelManager_Data.LevelManager_SelectedButton != 0)
      return;
    this.VersusBattleInfo.SetActive(true);
  }

  private void Start()
  {
    this.startLevelNum.text = LevelManager_Data.MissionLoadLevelNum.ToString();
    // The returned flag decides whether the next level number is shown or left blank.
    this.isNextLevel = LevelManager_Functions.IsNextLevel(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum, this.isNextLevel);
    if (this.isNextLevel)
      this.nextLevelNum.text = (LevelManager_Data.MissionLoadLevelNum + 1).ToString();
    else
      this.nextLevelNum.text = string.Empty;
    this.Restart_CheckPoint_Button_Portrait.SetActive(false);
    this.Restart_CheckPoint_Button_Landscape.SetActive(false);
    // Landscape anchors the bar to the bottom centre (0.5, 0) and moves it to StatusBarDownPos;
    // portrait anchors it to the top centre and uses StatusBarTopPos.
    if (!Data.PortationMode)
    {
      this.StatusBarObject.GetComponent<RectTransform>().anchorMax = this.anchorLandscape;
      this.StatusBarObject.GetComponent<RectTransform>().anchorMin = this.anchorLandscape;
      this.StatusBarObject.GetComponent<RectTransform>().transform.position = this.StatusBarDownPos.position;
      this.Restart_CheckPoint_Button_Landscape.SetActive(true);
      this.Restart_CheckPoint_Animator = this.Restart_CheckPoint_Button_Landscape.GetComponentInChildren<Animator>();
    }
    else
    {
      this.StatusBarObject.GetComponent<RectTransform>().anchorMax = this.anchorPortrait;
      this.StatusBarObject.GetComponent<RectTransform>().anchorMin = this.anchorPortrait;
      this.StatusBarObject.GetComponent<RectTransform>().transform.position = this.StatusBarTopPos.position;
      this.Restart_CheckPoint_Button_Portrait.SetActive(true);
      this.Restart_CheckPoint_Animator = this.Restart_CheckPoint_Button_Portrait.GetComponentInChildren<Animator>();
    }
    this.statusBarSign.fillAmount = SkillMissionController.StatusBar_fillAmount;
    // The bar is filled and positioned before being hidden, so it already shows current progress
    // when activated.
    this.StatusBarObject.SetActive(false);
  }

  private void FixedUpdate()
  {
    this.statusBarSign.fillAmount = SkillMissionController.StatusBar_fillAmount;
    this.Timer_Text.text = Data.floatTimeToString(GameManager.UsedTime, string.Empty);
    this.RestartCountNum.text = LevelManager_Data.AdsRestartLevel.ToString();
    // This block runs on every step while the flag stays set, so the Play trigger is set again
    // each step, not once.
    if (Data.GO_ExplodeCar)
    {
      this.Restart_CheckPoint_Animator.SetTrigger("Play");
      this.Restart_CheckPoint_Button_Landscape_Big.SetActive(true);
      this.Restart_CheckPoint_Button_Landscape.SetActive(false);
      this.RestartCountNumBig.text = LevelManager_Data.AdsRestartLevel.ToString();
    }
    if (Data.IsCheckPoint)
    {
      this.Found_Text.gameObject.SetActive(true);
      this.Found_Text.text = "Check Point";
      this.Found_Text_Animator.SetTrigger("Play");
      // Clearing the flag makes the message fire once per checkpoint; the crate block below works
      // the same way.
      Data.IsCheckPoint = false;
    }
    if (Data.IsCrateFound)
    {
      this.Found_Text.gameObject.SetActive(true);
      this.Found_Text.text = "Crate Found";
      this.Found_Text_Animator.SetTrigger("Play");
      Data.IsCrateFound = false;
    }
    // A 0.07 band gives hysteresis. With AI fill 0.50 and player fill 0.40 the gap is 0.10, so the
    // animation plays once and oneChange becomes 1. It plays again only after the player leads by
    // more than 0.07, for example 0.58 against 0.50.
    if ((double) AiCarController.AI_StatusBar_fillAmount - (double) SkillMissionController.StatusBar_fillAmount > 0.07f && this.oneChange != 1)
    {
      this.VersusBattlePosition_Animator.SetTrigger("Play");
      this.oneChange = 1;
    }
    if ((double) AiCarController.AI_StatusBar_fillAmount - (double) SkillMissionController.StatusBar_fillAmount >= -0.07f || this.oneChange == 0)
      return;
    this.VersusBattlePosition_Animator.SetTrigger("Play");
    this.oneChange = 0;
  }
}
