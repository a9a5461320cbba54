/*
 * Builds a horizontal row of level buttons for one named group of the levels container, then
 * scrolls that row so the selected button is in view. Awake looks up GroupName in the container
 * and destroys the buttons from any earlier build. It then creates one button per level, from icon
 * or the "LevelButton" resource, and copies that level's scene data into the button's
 * LevelManager_LevelsGroupsButtons before calling AwakeInit. An optional VersusBattle button goes
 * at the end, and the row's RectTransform is widened to hold every button. OnEnable reruns Awake
 * and raises OnEnableStart, so the next Update calls SetOffset once.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager_LevelPage : MonoBehaviour {

	public string GroupName;
	public int LevelsCount;
	public GameObject icon;
    public GameObject VersusBattleIcon;
	public Transform[] Levels;

	LM_LevelsContainer _LM_LevelsContainer;
	
	private int lvlScriptNum;
	public GameObject InfoWindows;
	public GameObject UnlockLevelWindows;
	
	private int  GroupNum;
	private int  LevelCount;
	private SwipeControl  SwipeControl;
	private float  offsetButtons;
	public float  ButtonSpacing = 40.0f;
	public int  Buttonpaddingleft = 40;
	public float  timeOfset = 7.0f;
	private bool  OnEnableStart;
	private int  sizeButtons;
	
	private float  startPosX; 
	private float  offset; 
	private float  timeOfsetLeft;
	private bool  startOfsetLeft; 
	private bool  startOfsetRight;
	private bool  TouchDown;

	public void Awake()
	{
		// Fetches the shared levels container; every group and scene lookup below indexes into it.
		_LM_LevelsContainer = LevelManager_Functions.LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		
		SwipeControl = FindObjectOfType<SwipeControl>();
		
		
		bool GroupIsRight = false;
		GroupNum = 0;
		// Every group is checked, so if several groups share GroupName the last match sets
		// GroupNum and LevelsCount.
		for (int i = 0; i < _LM_LevelsContainer.Groups.Count; i++)
		{
			
			if (GroupName == _LM_LevelsContainer.Groups[i].GroupName)
			{
				GroupIsRight = true;
				GroupNum = i;
				// This overwrites any LevelsCount set in the inspector with the container's scene
				// count for the group.
				LevelsCount = _LM_LevelsContainer.Groups[GroupNum].SceneObject_.Count; 
			}
			
		}

		// A name matching no container group logs this error and builds nothing.
		if (!GroupIsRight) 
		{
			Debug.LogError("Incorrect GroupName in LevelManager");
			return;
		}

        if (GroupIsRight)
		{
			int iLvlNum = 0;
			
			// Removes the buttons from the previous build so each rerun through OnEnable does not
			// stack a second row; null slots are skipped.
			foreach (Transform LvlNumForDestroy in Levels)
			{
				if (Levels[iLvlNum] != null)
					DestroyImmediate(Levels[iLvlNum].gameObject);
				
				iLvlNum++;
			}
			
			lvlScriptNum = 0;
			if (VersusBattleIcon != null)
			{
				// One extra slot holds the VersusBattle button after the levels.
				Levels = new Transform[LevelsCount + 1];
			}
			else
			{
				Levels = new Transform[LevelsCount];
			}
			for (int RLevelsCount = 0; RLevelsCount < LevelsCount; RLevelsCount++)
			{
				
				GameObject ButtonClone;
				
				
				if (icon != null)
					ButtonClone = Instantiate<GameObject>(icon);
				else
					ButtonClone = Instantiate(Resources.Load("LevelButton", typeof(GameObject))) as GameObject;
				
				
				ButtonClone.name = "Level " + (RLevelsCount + 1);
				
				ButtonClone.transform.SetParent(gameObject.transform);
				// The step between buttons is the button width plus the padding. With width 160
				// and padding 40, the step is 200.
				sizeButtons = (int)(ButtonClone.gameObject.GetComponent<RectTransform>().sizeDelta.x + Buttonpaddingleft);
				if (RLevelsCount > 0)
				{
					// The x position is step times index plus padding. With a step of 200, the
					// sixth button (index 5) sits at 200*5+40 = 1040.
					ButtonClone.transform.localPosition = new Vector3((sizeButtons * RLevelsCount) + Buttonpaddingleft, 0, 0);//центрирование
				}else
				{
					// The first button sits at the padding alone, which is the same result the
					// formula above gives for index 0.
					ButtonClone.transform.localPosition = new Vector3((0 + Buttonpaddingleft), 0, 0);
				}
				
				
				
				// sizeButtons now holds this button's x. After the loop it holds the last button's
				// x, which the row-width sum below starts from.
				sizeButtons = (int)ButtonClone.transform.localPosition.x;
				
				ButtonClone.transform.localRotation = Quaternion.Euler(0, 0, 0);
				ButtonClone.transform.localScale = new Vector3(1f, 1f, 1f);
				
				// A clone without LevelManager_LevelsGroupsButtons is still placed and stored in
				// Levels, but it gets no level data.
				if (ButtonClone.GetComponent<LevelManager_LevelsGroupsButtons>() != null)
				{
					LevelManager_LevelsGroupsButtons CloneScript = ButtonClone.GetComponent<LevelManager_LevelsGroupsButtons>();
					CloneScript.GroupNum = GroupNum;
					CloneScript.GroupName = this.GroupName.ToString();
					
					CloneScript.LevelNumTex.text = (RLevelsCount + 1).ToString();
					CloneScript.LevelNum = RLevelsCount + 1;
					CloneScript.LevelName = _LM_LevelsContainer.Groups[GroupNum].SceneObject_[RLevelsCount].NameScene;
					CloneScript.Argument = _LM_LevelsContainer.Groups[GroupNum].SceneObject_[RLevelsCount].Argument;
                    CloneScript.Argument_2 = _LM_LevelsContainer.Groups[GroupNum].SceneObject_[RLevelsCount].Argument_2;
                    CloneScript.AdsRestartLevel = _LM_LevelsContainer.Groups[GroupNum].SceneObject_[RLevelsCount].AdsRestartLevel;
                    CloneScript.UnLocked = _LM_LevelsContainer.Groups[GroupNum].SceneObject_[RLevelsCount].UnLocked;
					
					CloneScript.Background_Icons.sprite = _LM_LevelsContainer.Groups[GroupNum].SceneObject_[RLevelsCount].UI_Background_Icon;
					CloneScript.AwakeInit();
				}
				
				// lvlScriptNum ends equal to LevelsCount, so the VersusBattle button takes the
				// extra last slot.
				Levels[lvlScriptNum] = ButtonClone.transform;
				
				lvlScriptNum++;

			}
		}

        // This is only reached for a matched group, because a failed lookup returns early above.
        if (VersusBattleIcon != null)
        {
            GameObject VersusBattleButtonClone = Instantiate(VersusBattleIcon);
            VersusBattleButtonClone.name = "VersusBattle";
            VersusBattleButtonClone.transform.SetParent(gameObject.transform);

            sizeButtons = (int)(VersusBattleButtonClone.gameObject.GetComponent<RectTransform>().sizeDelta.x + Buttonpaddingleft);

            // The VersusBattle button is placed as if it were the next level button, but using its
            // own width: index lvlScriptNum.
            VersusBattleButtonClone.transform.localPosition = new Vector3((sizeButtons * lvlScriptNum) + Buttonpaddingleft, 0, 0);

            sizeButtons = (int)VersusBattleButtonClone.transform.localPosition.x;

            VersusBattleButtonClone.transform.localRotation = Quaternion.Euler(0, 0, 0);
            VersusBattleButtonClone.transform.localScale = new Vector3(1f, 1f, 1f);


            if (VersusBattleButtonClone.GetComponent<VersusBattleButton>() != null)
            {
                VersusBattleButton CloneScript = VersusBattleButtonClone.GetComponent<VersusBattleButton>();
                // Its number is one past the last level: 7 after six levels.
                CloneScript.NumButton = lvlScriptNum + 1;
                CloneScript.NumGroupButton = GroupNum;
                CloneScript.AwakeInit();
            }

            Levels[lvlScriptNum] = VersusBattleButtonClone.transform;
        }
        // Row width is the last x plus one button width plus padding: 1040+160+40 = 1240. A row
        // with no button adds no width.
        sizeButtons = sizeButtons + (Levels.Length > 0 ? (int)Levels[0].GetComponent<RectTransform>().sizeDelta.x : 0) + Buttonpaddingleft;
        // Only the width changes; the current height is kept.
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector3(sizeButtons, gameObject.GetComponent<RectTransform>().sizeDelta.y, 0);//выравнивание по ширине
		
		
		SetParameter(0);
		
		OnEnableStart = true;
	}
	
	/// <summary>
	/// On first activation Unity calls Awake and then OnEnable, so the row is built twice, and the
	/// second build destroys the first.
	/// </summary>
	public void OnEnable()
	{
		OnEnableStart = true;
		Awake();
		
	}
	
	/// <summary>
	/// Scrolls the row left so the selected button stays visible, using the first button's width
	/// plus padding as the step. If Levels is empty, sizeButtons keeps whatever value Awake left in
	/// it.
	/// </summary>
	private void SetOffset()
	{
		
		if (Levels.Length > 0 && Levels[0] != null)
		{
			sizeButtons = (int)Levels[0].GetComponent<RectTransform>().sizeDelta.x + Buttonpaddingleft;
		}
		
		
		// Selected level 4 or higher shifts the row by (selected - 3) steps: with a step of 200,
		// level 6 gives 600 and an anchored x of -600.
		if (LevelManager_Data.LevelManager_SelectedButton >= 4)// отступ вправо на пятую кнопку
        {
			offsetButtons = sizeButtons * (LevelManager_Data.LevelManager_SelectedButton - 3);
		}
        // A VersusBattle selection above 0 replaces the level-based offset, computed with the same
        // formula.
        if (UI_MissionSelectMenu.VersusBattleButtonSelect > 0)
        {
            offsetButtons = sizeButtons * ((UI_MissionSelectMenu.VersusBattleButtonSelect) - 3);
        }
        if (LevelManager_Data.LevelManager_SelectedButton < 4 && UI_MissionSelectMenu.VersusBattleButtonSelect == 0)
        {
            offsetButtons = 0;
        }

        gameObject.GetComponent<RectTransform>().anchoredPosition = (new Vector3((0 - offsetButtons), 0, 0));
	}
	
	
	/// <summary>
	/// Runs SetOffset once per enable, on the frame after the row was rebuilt.
	/// </summary>
	private void Update()
	{
		if (OnEnableStart)
		{
			OnEnableStart = false;
			SetOffset();
		}
	}



	
	/// <summary>
	/// Refills button data for LevelCount buttons starting at Levels[StartLevel], giving the k-th
	/// one level k+1's scene data. StartLevel only advances on buttons that carry
	/// LevelManager_LevelsGroupsButtons, so a button without that component is checked again on
	/// each pass.
	/// </summary>
	private void SetParameter(int StartLevel)
	{
		for (int iLoad = 0; iLoad < LevelCount; iLoad++)
		{
			
			
			if (Levels[StartLevel].GetComponent<LevelManager_LevelsGroupsButtons>() != null)
			{
				LevelManager_LevelsGroupsButtons CloneScript = Levels[StartLevel].GetComponent<LevelManager_LevelsGroupsButtons>();
				CloneScript.GroupNum = GroupNum;
				CloneScript.GroupName = this.GroupName.ToString();
				
				CloneScript.LevelNumTex.text = (iLoad + 1).ToString();
				CloneScript.LevelNum = iLoad + 1;
				CloneScript.LevelName = _LM_LevelsContainer.Groups[GroupNum].SceneObject_[iLoad].NameScene;
				CloneScript.Argument = _LM_LevelsContainer.Groups[GroupNum].SceneObject_[iLoad].Argument;
                CloneScript.Argument_2 = _LM_LevelsContainer.Groups[GroupNum].SceneObject_[iLoad].Argument_2;
                CloneScript.AdsRestartLevel = _LM_LevelsContainer.Groups[GroupNum].SceneObject_[iLoad].AdsRestartLevel;
                CloneScript.UnLocked = _LM_LevelsContainer.Groups[GroupNum].SceneObject_[iLoad].UnLocked;
				CloneScript.Background_Icons.sprite = _LM_LevelsContainer.Groups[GroupNum].SceneObject_[iLoad].UI_Background_Icon;
				CloneScript.AwakeInit();
				StartLevel++;
			}
		}
	}

	public void onClick()
	{
		TouchDown = true;
	}
	public void offClick()
	{
		TouchDown = false;
	}
	   
	
}
