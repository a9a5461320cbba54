/*
 * Drives one level button. AwakeInit reads save data to show the lock, the done check or a gold
 * check, and loads this level if it is the selected one. LoadLevel writes this button's level into
 * LevelManager_Data's static fields and records the button as LevelButton, first redrawing
 * whichever button held that role before. FixedUpdate keeps the selection frame in step with
 * LevelManager_Data.LevelManager_SelectedButton. Because of this, setting the selected number
 * anywhere makes the matching button load itself.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class LevelManager_LevelsGroupsButtons : MonoBehaviour {
	
	
	
	public bool Selected;
	
	private Button ThisButton;
	
	public Text LevelNumTex;
	
	[Header("Name of level group")]
	public string GroupName;
	
	[Header("Name of level")]
	public string LevelName;
	[Header("Argument")]
	public string Argument;
    [Header("Argument")]
    public string Argument_2;
    public int AdsRestartLevel;
    [Header("Images")]
	public Image Background_Icons;
	public Image SelectionFrame;
	public Image Check;
	public Image Lock;
	[Header("Images")]
	public Sprite CheckDone;
	public Sprite CheckNoDone;
    public Sprite GoldCheckDone;
    [Header("Test Public Data")]
	public string LevelNumString;
	public int LevelNum;
	public int GroupNum;

	
	
	private string LevelToLoad;
	public bool UnLocked;
	private string CongifPlayerPrefs; 
	
	/// <summary>
	/// Reads GroupNum, LevelNum, LevelName, Argument, Argument_2 and UnLocked, so these must be set
	/// before this is called, as LevelManager_LevelPage does.
	/// </summary>
	public void AwakeInit()
	{
		ThisButton = GetComponent<Button>();
		SelectionFrame.gameObject.SetActive(false);
		
		LevelToLoad = LevelName;
		
		CongifPlayerPrefs = PlayerPrefs.GetString(LevelManager_Functions.GetGroupNameForSave(GroupNum));
		
		LevelNumTex.text = LevelNum.ToString();
		
		
		// The check starts as not done, and is upgraded below only when the saved mission value is
		// above 0.
		Check.gameObject.SetActive(true);
		Check.sprite = CheckNoDone;
		
		// Unlocked in the container data always hides the lock, whatever the save string says.
		if (UnLocked)
		{
			Lock.gameObject.SetActive(false);
			if (LevelManager_Functions.GetMissionData_forPlayerPrefs(GroupNum, LevelNum) > 0)
			{
				Check.sprite = CheckDone;
			}
		}else
		{
			// A "****" entry for this level in the group's save string means locked. The method
			// returns here, skipping selection and the gold check.
			if (LevelManager_Functions.Get_NewCharSaveforPlayerPrefs(PlayerPrefs.GetString(LevelManager_Functions.GetGroupNameForSave(GroupNum)),LevelNum) == "****")
			{
                Lock.gameObject.SetActive(true);
                LevelNumTex.color = Color.gray;
                Check.gameObject.SetActive(false);
				return;
			}else
			{
				// Locked in the container data but opened in the save string: shown the same as an
				// unlocked level.
				ThisButton.interactable = true;
				Lock.gameObject.SetActive(false);
				LevelNumTex.color = Color.white;
				
				if (LevelManager_Functions.GetMissionData_forPlayerPrefs(GroupNum, LevelNum) > 0)
				{
					Check.sprite = CheckDone;
				}
			}
		}


        // Either flag triggers LoadLevel, which can call AwakeInit on the previously selected
        // button.
        if (Selected || LevelManager_Data.LevelManager_SelectedButton == LevelNum)
        {
            SelectionFrame.gameObject.SetActive(true);
            SelectionFrame.gameObject.GetComponent<Animator>().SetTrigger("Play");
            LoadLevel();
        }

        float TimeMissionCounter = LevelManager_Functions.GetMissionData_forPlayerPrefs(GroupNum, LevelNum);
        int CrystallCounter = 0;

        // Argument is read as a crate count; a non-numeric value makes int.Parse throw
        // FormatException.
        if (Argument != string.Empty)
        {
            for (int i = 0; i < int.Parse(Argument); i++)
            {
                string LootBoxFind = LevelManager_Functions.Get_LootBoxData_forPlayerPrefs(GroupNum, LevelNum, i + 1);
                // Crate i+1 counts as found only when its saved value is not "*", not empty and
                // parses above 0.
                if (LootBoxFind != "*" && LootBoxFind != string.Empty && int.Parse(LootBoxFind) > 0)
                {
                    CrystallCounter++;
                }
            }
        }

        // Gold needs a saved time above 0 and below Argument_2 and every box found; no Argument means
        // no boxes. With Argument "3" and Argument_2 "90", a time of 75 with 3 boxes gives gold.
        if (Argument_2 != string.Empty && TimeMissionCounter > 0 && TimeMissionCounter < int.Parse(Argument_2) && CrystallCounter == (Argument != string.Empty ? int.Parse(Argument) : 0))
        {
            Check.sprite = GoldCheckDone;
            Check.SetNativeSize();
        }

    }
	
	public void OnEnable()
	{
	}

	/// <summary>
	/// Makes this button's level the one to load and the selected one, in LevelManager_Data's
	/// static fields.
	/// </summary>
	public void LoadLevel()
	{
		CongifPlayerPrefs = PlayerPrefs.GetString(LevelManager_Functions.GetGroupNameForSave(GroupNum));

		// Keeps the previous level number before it is overwritten.
		LevelManager_Data.MissionLastSelectedLevelNum = LevelManager_Data.MissionLoadLevelNum;
		
		LevelManager_Data.SelectedGroups = GroupName;
		LevelManager_Data.MissionLoadGroupsNum = GroupNum;
		LevelManager_Data.MissionLoadLevelNum = LevelNum;
		LevelManager_Data.Argument = Argument;
        LevelManager_Data.Argument_2 = Argument_2;
        LevelManager_Data.AdsRestartLevel = AdsRestartLevel;
        Data.SaveAdsRestartLevel = AdsRestartLevel;
        LevelManager_Data.LevelIsLocked = false;
		
		
		SelectionFrame.gameObject.SetActive(true);
		SelectionFrame.gameObject.GetComponent<Animator>().SetTrigger("Play");
		LevelManager_Data.LevelManager_SelectedButton = LevelNum;
		
		
		// Clearing the VersusBattle selection lets SetOffset fall back to the level-based offset.
		UI_MissionSelectMenu.VersusBattleButtonSelect = 0;
		
		Selected = true;
		
		// The else-if below is the exact opposite of this test, so exactly one branch runs. Only
		// the open branch updates LevelManager_LevelNameToLoad.
		if (LevelManager_Functions.Get_NewCharSaveforPlayerPrefs(PlayerPrefs.GetString(LevelManager_Functions.GetGroupNameForSave(GroupNum))
		                                                         ,LevelNum) != "****" ||
		    UnLocked)
		{
			// This must run before LevelButton is reassigned, since it reads the old value to know
			// which button to redraw.
			OnDeselectLevelButton();
			
			LevelManager_Data.LevelManager_LevelNameToLoad = LevelToLoad;
			LevelManager_Data.LevelIsLocked = false;
			LevelManager_Data.LevelButton = this.gameObject;
			
		}
		else if (LevelManager_Functions.Get_NewCharSaveforPlayerPrefs(PlayerPrefs.GetString(LevelManager_Functions.GetGroupNameForSave(GroupNum))
		                                                               ,LevelNum) == "****")
		{
			OnDeselectLevelButton();
			// A locked level stays selected, but is flagged so it is not loaded.
			LevelManager_Data.LevelIsLocked = true;
			LevelManager_Data.LevelButton = this.gameObject;
		}
		
		
		
	}
	
	/// <summary>
	/// Shows the frame for the globally selected number, loading that level if this button is not
	/// yet Selected. A locked button that is Selected keeps its frame; all others hide it.
	/// </summary>
	private void FixedUpdate()
	{
        if (LevelManager_Data.LevelManager_SelectedButton == LevelNum)
        {
            SelectionFrame.gameObject.SetActive(true);
            if (!Selected)
            {
                LoadLevel();
            }
            
            
        }else if (Selected && LevelManager_Data.LevelIsLocked)
        {
            SelectionFrame.gameObject.SetActive(true);
        }

        else
        {
            SelectionFrame.gameObject.SetActive(false);
        }
		
		
	}
	
	
	/// <summary>
	/// Only acts when another button holds LevelButton: it clears that button's Selected flag and
	/// reruns its AwakeInit to redraw it, whichever of the two button types it is.
	/// </summary>
	public void OnDeselectLevelButton()
	{
		if (LevelManager_Data.LevelButton != null && LevelManager_Data.LevelButton != this.gameObject)
		{
			if (LevelManager_Data.LevelButton.GetComponent<LevelManager_LevelsGroupsButtons>() != null)
			{
				LevelManager_Data.LevelButton.GetComponent<LevelManager_LevelsGroupsButtons>().Selected = false;
				LevelManager_Data.LevelButton.GetComponent<LevelManager_LevelsGroupsButtons>().AwakeInit();
			}

            if (LevelManager_Data.LevelButton.GetComponent<VersusBattleButton>() != null)
            {
                LevelManager_Data.LevelButton.GetComponent<VersusBattleButton>().Selected = false;
                LevelManager_Data.LevelButton.GetComponent<VersusBattleButton>().AwakeInit();
            }
        }
	}
}
