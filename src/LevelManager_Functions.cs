/*
 * Keeps level progress for a Unity game in PlayerPrefs and resolves level names to scenes, using
 * two ScriptableObject-style assets loaded from Resources: a levels container (groups of scene
 * entries) and a mode list (the groups in mode order). Progress for a group is kept as three
 * parallel slash-separated strings, one slot per level: "Unlocked_<groupIndex>" holds four
 * loot-box characters per level ("0000" open, "****" locked), "Mission_<GroupName>_Data" holds a
 * number or "*", and "Mission_<GroupName>_Data2" holds an integer. Unlock methods create or extend
 * these strings, and the getters and setters split a string on "/", read or replace one slot by
 * 1-based level number and join it back. Almost every method reloads the container into the shared
 * static property first, and later lines read that property, so the reload has to come before any
 * indexing. Load methods store the resolved scene in LevelManager_Data and then open the loading
 * scene named by the container.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager_Functions:MonoBehaviour
{
	/// <summary>
	/// Shared by every static method; reassigned from Resources on nearly each call rather than
	/// cached once.
	/// </summary>
	public static LM_LevelsContainer _LM_LevelsContainer {get; private set;}

	/// <summary>
	/// The argument is ignored: the asset "LM_LevelsContainer" is loaded from Resources on every
	/// call and returned, so callers assign the result back to the static property.
	/// </summary>
	public static LM_LevelsContainer LevelManager_LevelsContainerFind(LM_LevelsContainer _LM_LevelsContainer)
	{
	      _LM_LevelsContainer = Resources.Load("LM_LevelsContainer", typeof(LM_LevelsContainer)) as LM_LevelsContainer;
		return _LM_LevelsContainer;
	}

	/// <summary>
	/// Mode list asset, refreshed through LevelManager_ModeLevelGroupsFind before use.
	/// </summary>
	public static LM_ModeLevelGroups _LM_ModeLevelGroups {get; private set;}

	/// <summary>
	/// Scans every group and scene entry for a NameScene equal to LevelToLoad and returns its
	/// SceneLoadString, also recording the matched NameScene in LevelManager_Data. No loop breaks,
	/// so the last match wins; with no match the input is returned unchanged and the data field is
	/// left as it was.
	/// </summary>
	public static string FindSceneName(string LevelToLoad)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		for (int i=0; i < _LM_LevelsContainer.Groups.Count; i++)
		{
			for (int ii=0; ii < _LM_LevelsContainer.Groups[i].SceneObject_.Count; ii++)
			{
				if (_LM_LevelsContainer.Groups[i].SceneObject_[ii].NameScene == LevelToLoad)
				{
					LevelToLoad = _LM_LevelsContainer.Groups[i].SceneObject_[ii].SceneLoadString;
					LevelManager_Data.LevelManager_LevelNameToLoad = _LM_LevelsContainer.Groups[i].SceneObject_[ii].NameScene;
				}
			}
		}
		return LevelToLoad;
	}

	/// <summary>
	/// Returns the container index of the group holding the level named in
	/// LevelManager_Data.LevelManager_LevelNameToLoad (set by FindSceneName). The argument is the
	/// fallback returned when no entry matches.
	/// </summary>
	public static int FindGroupNum(int GroupNum)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		string LevelToLoad = LevelManager_Data.LevelManager_LevelNameToLoad;
		for (int i=0; i < _LM_LevelsContainer.Groups.Count; i++)
		{
			for (int ii=0; ii < _LM_LevelsContainer.Groups[i].SceneObject_.Count; ii++)
			{
				if (_LM_LevelsContainer.Groups[i].SceneObject_[ii].NameScene == LevelToLoad)
				{
				     GroupNum = i;
				}
			}
		}
		return GroupNum;
	}

	/// <summary>
	/// Same search as FindGroupNum but by the given LevelName; GroupNum is returned unchanged when
	/// the name is absent, so callers pass 0 to fall back to the first group.
	/// </summary>
	public static int FindGroupNumByLevelName(int GroupNum, string LevelName)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		for (int i=0; i < _LM_LevelsContainer.Groups.Count; i++)
		{
			for (int ii=0; ii < _LM_LevelsContainer.Groups[i].SceneObject_.Count; ii++)
			{
				if (_LM_LevelsContainer.Groups[i].SceneObject_[ii].NameScene == LevelName)
				{
				     GroupNum = i;
				}
			}
		}
		return GroupNum;
	}

	/// <summary>
	/// Matches on group name rather than scene name, turning a name from the mode list into a
	/// container index; the last matching group wins and the argument is the fallback.
	/// </summary>
	public static int FindGroupNumForMode(int GroupNum, string GroupName)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		string LevelToLoad = GroupName;
		for (int i=0; i < _LM_LevelsContainer.Groups.Count; i++)
		{
			if (_LM_LevelsContainer.Groups[i].GroupName == LevelToLoad)
			{
				     GroupNum = i;
			}
		}
		return GroupNum;
	}

	/// <summary>
	/// The LevelNum argument is also handed to FindGroupNum as its fallback group index. The result
	/// is the zero-based position of the current level inside its group, or the argument when not
	/// found.
	/// </summary>
	public static int FindLevelNum(int LevelNum)
	{
		int GroupNum = FindGroupNum(LevelNum);
		string LevelToLoad = LevelManager_Data.LevelManager_LevelNameToLoad;
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
			for (int ii=0; ii < _LM_LevelsContainer.Groups[GroupNum].SceneObject_.Count; ii++)
			{
				if (_LM_LevelsContainer.Groups[GroupNum].SceneObject_[ii].NameScene == LevelToLoad)
				{
				     LevelNum = ii;
				}
			}

		return LevelNum;
	}
//---------------------------------------------------------------------------------------   	FindLevelNumByLevelName
	public static int FindLevelNumByLevelName(int LevelNum, string LevelName)
	{
		// Group lookup falls back to group 0, so an unknown LevelName searches group 0 and returns
		// the LevelNum argument untouched.
		int GroupNum = FindGroupNumByLevelName(0, LevelName);
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
			for (int ii=0; ii < _LM_LevelsContainer.Groups[GroupNum].SceneObject_.Count; ii++)
			{
				if (_LM_LevelsContainer.Groups[GroupNum].SceneObject_[ii].NameScene == LevelName)
				{
				     LevelNum = ii;
				}
			}

		return LevelNum;
	}

	public static void LoadLevelByLevelName(string LevelToLoad)
	{
		// FindSceneName reloads the container into the static property, which the next line reads
		// for LoadingScenestring; the real scene name is left in LevelManager_Data for the loading
		// scene to pick up.
		LevelManager_Data.LevelManager_SceneNameToLoad = FindSceneName(LevelToLoad);
		SceneManager.LoadScene(_LM_LevelsContainer.LoadingScenestring);
	}

	/// <summary>
	/// Instance wrapper so the static loader can be wired to Unity events that need an instance
	/// method.
	/// </summary>
	public	void LoadLevel_NonStatic(  string LevelToLoad)
	{
		LoadLevelByLevelName(LevelToLoad);       
	}

	public static void Restart()
	{
		// The level name is rebuilt by joining the selected group and mission number as text, e.g.
		// "A" and 3 give "A3", then loaded like any named level.
		LoadLevelByLevelName(LevelManager_Data.SelectedGroups+LevelManager_Data.MissionLoadLevelNum.ToString());
	}

	public	void Restart_Non_Static()
	{
		LoadLevelByLevelName(LevelManager_Data.SelectedGroups+LevelManager_Data.MissionLoadLevelNum.ToString());       
	}

	public static void LoadLevelBySceneNumInGroup(string LevelToLoad, string GroupName)
	{
		// LevelToLoad is a zero-based index in text form; int.Parse throws if it is not a number.
		int LevelToLoadInt = int.Parse(LevelToLoad);

		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		for (int i=0; i < _LM_LevelsContainer.Groups.Count; i++)
		{
			if (_LM_LevelsContainer.Groups[i].GroupName == GroupName)
			{
				// Only groups whose GroupName matches replace LevelToLoad; with no match the
				// numeric text itself goes on to FindSceneName.
				LevelToLoad = _LM_LevelsContainer.Groups[i].SceneObject_[LevelToLoadInt].NameScene;
			}
		}
		LevelManager_Data.LevelManager_SceneNameToLoad = FindSceneName(LevelToLoad);
		SceneManager.LoadScene(_LM_LevelsContainer.LoadingScenestring);       
	}
	public	void LoadLevelBySceneNumInGroup_NonStatic(  string LevelToLoad, string GroupName)
	{
		LoadLevelBySceneNumInGroup(LevelToLoad,GroupName);
       
	}

	public static bool IsNextLevel(int GroupNum, int LevelNum, bool _IsNextLevel)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		if (LevelNum+1 <= _LM_LevelsContainer.Groups[GroupNum].SceneObject_.Count
			&& PlayerPrefs.GetString(GetGroupNameForSave(GroupNum,"")).Length >= LevelNum+1)
		{
			_IsNextLevel = true;
		}
		return _IsNextLevel;
	}
	
	public	void UnlockGroup_NonStatic(  string GroupName )
	{
		UnlockGroup(GroupName);
	}
	
	/// <summary>
	/// Save key uses the container index, e.g. group 2 gives "Unlocked_2"; the second argument is
	/// overwritten and has no effect.
	/// </summary>
	public static string GetGroupNameForSave(int GroupNum, string GroupNameForSave = "")
	{
		GroupNameForSave = "Unlocked_"+ GroupNum;
		return GroupNameForSave;
	}

	                       //========<<<<<<<<< UnLockedAll_UnUnLockedLevels_inPlayerPrefs >>>>>>>>>>>==============

	public static void UnLockedAll_UnUnLockedLevels_inPlayerPrefs()
	{
		// Creates save strings for every mode flagged UnUnLocked that has no "Unlocked_" key yet,
		// marking levels whose UnLocked flag is set as open and the rest as locked with Data2
		// value 3. Existing saves are never touched.
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		_LM_ModeLevelGroups = LevelManager_ModeLevelGroupsFind(_LM_ModeLevelGroups);
		for (int x = 0; x < _LM_ModeLevelGroups.ModeObject_.Count; x++)
		{
			int i = FindGroupNumForMode(0, _LM_ModeLevelGroups.ModeObject_[x].GroupName);
			string GroupName_data = ""; 
			string GroupName_data_2 = "";
			string GroupName_data_3 = "";
			// HasKey keeps an already started group from being reset to its initial state.
			if (!PlayerPrefs.HasKey(GetGroupNameForSave(i, "")) && _LM_ModeLevelGroups.ModeObject_[x].UnUnLocked)
			{
				for (int ii=0; ii < _LM_LevelsContainer.Groups[i].SceneObject_.Count; ii++)
				{
					if (_LM_LevelsContainer.Groups[i].SceneObject_[ii].UnLocked)
					{
						GroupName_data += "0000/"; 
						GroupName_data_2 += "0/";
						GroupName_data_3 += "0/";
					}
					else
					{
						GroupName_data += "****/"; 
						GroupName_data_2 += "*/";
						GroupName_data_3 += "3/";
					}
				}
				PlayerPrefs.SetString(GetGroupNameForSave(i, ""),GroupName_data);
				PlayerPrefs.SetString(GetGroupNameForMissionDataSave(i,""),GroupName_data_2);
				PlayerPrefs.SetString(GetGroupNameForMissionData2Save(i,""),GroupName_data_3);
			}
		}
	}
    //========<<<<<<<<< UnLockGroup >>>>>>>>>>>==============  
    public static void UnlockGroup(string GroupName)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		_LM_ModeLevelGroups = LevelManager_ModeLevelGroupsFind(_LM_ModeLevelGroups);
		int ModeNum = 0;
		for (int x = 0; x < _LM_ModeLevelGroups.ModeObject_.Count; x++)
		{
			if (GroupName == _LM_ModeLevelGroups.ModeObject_[x].GroupName)
			{
				ModeNum = x;
			}
		}
		int i = FindGroupNumForMode(0, _LM_ModeLevelGroups.ModeObject_[ModeNum].GroupName);

		string GroupName_data = "";
		string GroupName_data_2 = "";
		string GroupName_data_3 = "";
		if (!PlayerPrefs.HasKey(GetGroupNameForSave(i, "")))
		{
			for (int ii=0; ii < _LM_LevelsContainer.Groups[i].SceneObject_.Count; ii++)
			{
				if (_LM_LevelsContainer.Groups[i].SceneObject_[ii].UnLocked)
				{
					GroupName_data += "0000/"; 
					GroupName_data_2 += "0/";
					GroupName_data_3 += "0/";
				}
				else
				{
					GroupName_data += "****/"; 
					GroupName_data_2 += "*/";
					// Only the first level, when locked, takes its Data2 value from the mode's
					// UnLockedAds setting; later locked levels get 3.
					if (ii == 0) GroupName_data_3 += _LM_ModeLevelGroups.ModeObject_[ModeNum].UnLockedAds + "/";
					else GroupName_data_3 += "3/";
				}
			}
			PlayerPrefs.SetString(GetGroupNameForSave(i, ""),GroupName_data);
			PlayerPrefs.SetString(GetGroupNameForMissionDataSave(i,""),GroupName_data_2);
			PlayerPrefs.SetString(GetGroupNameForMissionData2Save(i,""),GroupName_data_3);
		}
	}
	//========<<<<<<<<< Add UnLockGroup >>>>>>>>>>>==============
	public static void AddUnlockGroup(string GroupName)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		_LM_ModeLevelGroups = LevelManager_ModeLevelGroupsFind(_LM_ModeLevelGroups);
		int ModeNum = 0;
		for (int x = 0; x < _LM_ModeLevelGroups.ModeObject_.Count; x++)
		{
			if (GroupName == _LM_ModeLevelGroups.ModeObject_[x].GroupName)
			{
				ModeNum = x;
			}
		}
		int i = FindGroupNumForMode(0, _LM_ModeLevelGroups.ModeObject_[ModeNum].GroupName);
		string GroupName_data = PlayerPrefs.GetString(GetGroupNameForSave(i,""));
		string GroupName_data_2 = PlayerPrefs.GetString(GetGroupNameForMissionDataSave(i,""));
		string GroupName_data_3 = PlayerPrefs.GetString(GetGroupNameForMissionData2Save(i,""));
		// The count of "/" in the Data string is the number of saved levels.
		int length = GetLengthCharSaveforPlayerPrefs(GroupName_data_2);
		UI_MissionSelectMenu.Ads_data = new int[length];
		for(int x=0; x < UI_MissionSelectMenu.Ads_data.Length; x++)
		{
			UI_MissionSelectMenu.Ads_data[x]= 3;
		}
		// Nothing is written when the saved slot count already equals the level count.
		if(length != _LM_LevelsContainer.Groups[i].SceneObject_.Count)
		{
			for (int ii=length; ii < _LM_LevelsContainer.Groups[i].SceneObject_.Count; ii++)
			{
				if (_LM_LevelsContainer.Groups[i].SceneObject_[ii].UnLocked)
				{
					GroupName_data += "0000/"; 
					GroupName_data_2 += "0/";
					GroupName_data_3 += "0/";
				}
				else
				{
					GroupName_data += "****/"; 
					GroupName_data_2 += "*/";
					GroupName_data_3 += "3/";
				}
			}
			PlayerPrefs.SetString(GetGroupNameForSave(i, ""),GroupName_data);
			PlayerPrefs.SetString(GetGroupNameForMissionDataSave(i,""),GroupName_data_2);
			PlayerPrefs.SetString(GetGroupNameForMissionData2Save(i,""),GroupName_data_3);
		}
	}
	
    //========<<<<<<<<< UnLock Group BY XP >>>>>>>>>>>==============  
	public static void UnlockGroupByXP(float YouXP)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		_LM_ModeLevelGroups = LevelManager_ModeLevelGroupsFind(_LM_ModeLevelGroups);
		int XP = PlayerPrefs.GetInt("XP");
		for (int x = 0; x < _LM_ModeLevelGroups.ModeObject_.Count-1; x++)
		{
			int i = FindGroupNumForMode(0, _LM_ModeLevelGroups.ModeObject_[x].GroupName);
			if (!PlayerPrefs.HasKey(GetGroupNameForSave(i, "")) && XP >= YouXP)
			{
				string GroupName_data = "";
				string GroupName_data_2 = "";
				string GroupName_data_3 = "";
				for (int ii=0; ii < _LM_LevelsContainer.Groups[i].SceneObject_.Count; ii++)
				{
					if (_LM_LevelsContainer.Groups[i].SceneObject_[ii].UnLocked)
					{
						GroupName_data += "0000/";
						GroupName_data_2 += "0/";
						GroupName_data_3 += "0/";
					}
					else
					{
						GroupName_data += "****/";
						GroupName_data_2 += "*/";
						GroupName_data_3 += "3/";
					}
				}
				PlayerPrefs.SetString(GetGroupNameForSave(i, ""),GroupName_data);
				PlayerPrefs.SetString(GetGroupNameForMissionDataSave(i,""),GroupName_data_2);
				PlayerPrefs.SetString(GetGroupNameForMissionData2Save(i,""),GroupName_data_3);
			}
		}
	}

    //========<<<<<<<<< Unlock Next Group By XP >>>>>>>>>>>==============  
	public static void UnlockNextGroupByXP(string GroupName, float YouXP)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		_LM_ModeLevelGroups = LevelManager_ModeLevelGroupsFind(_LM_ModeLevelGroups);
		int ModeNum = 0;
		for (int x = 0; x < _LM_ModeLevelGroups.ModeObject_.Count; x++)
		{
			if (GroupName == _LM_ModeLevelGroups.ModeObject_[x].GroupName)
			{
				ModeNum = x;
			}
		}
		// Checked before indexing ModeNum+1 so the last mode does not read past the list.
		if (IsNextGroup_Mode(ModeNum+1,false))
		{
			int i = FindGroupNumForMode(0, _LM_ModeLevelGroups.ModeObject_[ModeNum+1].GroupName);
			int XP = PlayerPrefs.GetInt("XP");
			if (!PlayerPrefs.HasKey(GetGroupNameForSave(i, "")) && XP >= YouXP)
			{
				string GroupName_data = "";
				string GroupName_data_2 = "";
				string GroupName_data_3 = "";
				for (int ii=0; ii < _LM_LevelsContainer.Groups[i].SceneObject_.Count; ii++)
				{
					if (_LM_LevelsContainer.Groups[i].SceneObject_[ii].UnLocked)
					{
						GroupName_data += "0000/";
						GroupName_data_2 += "0/";
						GroupName_data_3 += "0/";
					}
					else
					{
						GroupName_data += "****/";
						GroupName_data_2 += "*/";
						GroupName_data_3 += "3/";
					}
				}
				PlayerPrefs.SetString(GetGroupNameForSave(i, ""),GroupName_data);
				PlayerPrefs.SetString(GetGroupNameForMissionDataSave(i,""),GroupName_data_2);
				PlayerPrefs.SetString(GetGroupNameForMissionData2Save(i,""),GroupName_data_3);
			}
		}
	}
	/// <summary>
	/// Instance wrapper for use from Unity events.
	/// </summary>
	public	void UnlockNextGroupByXP_pub(  string GroupName, float YouXP )
	{
		UnlockNextGroupByXP(GroupName,YouXP);       
	}

	                       //========<<<<<<<<< UnLock Level >>>>>>>>>>>==============

	public static void UnlockLevel(string GroupName, int LevelNum)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		_LM_ModeLevelGroups = LevelManager_ModeLevelGroupsFind(_LM_ModeLevelGroups);
		int i = FindGroupNumForMode(0,GroupName);
		string GroupName_data = PlayerPrefs.GetString(GetGroupNameForSave(i,""));
		// The bound compares against the string's character length, not its slot count; a level
		// beyond the saved slots reads as "" and is skipped by the "****" test.
		if(LevelNum-1 < GroupName_data.Length && Get_NewCharSaveforPlayerPrefs(GroupName_data,LevelNum) =="****")
		{
			GroupName_data = Set_NewCharSaveforPlayerPrefs(GroupName_data,LevelNum,"0000");
			PlayerPrefs.SetString(GetGroupNameForSave(i, ""),GroupName_data);
			SetMissionData_forPlayerPrefs(i,LevelNum,0);
			SetMissionData2_forPlayerPrefs(i,LevelNum,0);
		}
	}
	public static int GetLengthCharSaveforPlayerPrefs(string PlayerPrefsSave)
	{
		int lengthChar  = 0;
		char c = ' ';
		string[] PlayerPrefsSaveArr = new string[PlayerPrefsSave.Length];
		for (int i = 0; i < PlayerPrefsSaveArr.Length; i++)
		{
			c = PlayerPrefsSave[i];
			if(c.ToString() == "/") lengthChar++;
		}
		return lengthChar;
	}

	public static string Set_NewCharSaveforPlayerPrefs(string PlayerPrefsSave, int LevelNum, string ValueSave)   //Замена строки в сохранении
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		string PlayerPrefsSave_New = "";
		char c = ' ';
		// Sized by character count, which is always at least the number of slots.
		string[] PlayerPrefsSaveArr = new string[PlayerPrefsSave.Length];
		int x = 0;
		string PlayerPrefsSaveOne = "";
		for (int i = 0; i < PlayerPrefsSaveArr.Length; i++)
		{
			c = PlayerPrefsSave[i];
			
			if(c.ToString() != "/")
			{
				PlayerPrefsSaveOne += c.ToString();
			}
			else
			{
				PlayerPrefsSaveArr[x] = PlayerPrefsSaveOne.ToString();
				if (x == LevelNum-1)
				{
					PlayerPrefsSaveArr[x] = ValueSave;
				}
				PlayerPrefsSaveOne = "";
				x++;
			}
		}
		for (int i = 0; i < x; i++)
		{
			PlayerPrefsSave_New = PlayerPrefsSave_New + PlayerPrefsSaveArr[i] +"/";
		}
		return PlayerPrefsSave_New;
	}
	public static string Get_NewCharSaveforPlayerPrefs(string PlayerPrefsSave, int LevelNum)
	{
		string PlayerPrefsSave_New = "";
		string[] PlayerPrefsSaveArr = new string[PlayerPrefsSave.Length];
		int x = 0;
		string PlayerPrefsSaveOne = "";
		for (int i = 0; i < PlayerPrefsSaveArr.Length; i++)
		{
			char c = PlayerPrefsSave[i];
			
			if(c.ToString() != "/")
			{
				PlayerPrefsSaveOne += c.ToString();
			}
			else
			{
				PlayerPrefsSaveArr[x] = PlayerPrefsSaveOne.ToString();
				if (x == LevelNum-1)
				{
					PlayerPrefsSave_New = PlayerPrefsSaveOne.ToString();
				}
				PlayerPrefsSaveOne = "";
				x++;
			}
		}
		return PlayerPrefsSave_New;
	}

	                       //========<<<<<<<<< UnLock ALL LEVELS >>>>>>>>>>>==============

	public static void UnlockAllLevels()
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		_LM_ModeLevelGroups = LevelManager_ModeLevelGroupsFind(_LM_ModeLevelGroups);
		for (int iii = 0; iii<_LM_ModeLevelGroups.ModeObject_.Count-1; iii++)
		{
			int i = FindGroupNumForMode(0,_LM_ModeLevelGroups.ModeObject_[iii].GroupName);
			string GroupName_data = PlayerPrefs.GetString(GetGroupNameForSave(i,""));
			string GroupName_data_2 = PlayerPrefs.GetString(GetGroupNameForMissionDataSave(i,""));
			string GroupName_data_3 = PlayerPrefs.GetString(GetGroupNameForMissionData2Save(i,""));
			// ii is 1-based here to match the slot helpers.
			for(int ii=1; ii <= _LM_LevelsContainer.Groups[i].SceneObject_.Count; ii++)
			{
				if(Get_NewCharSaveforPlayerPrefs(GroupName_data,ii) =="****")
				{
					// Reassigning GroupName_data matters: the next iteration tests the updated
					// string.
					GroupName_data = Set_NewCharSaveforPlayerPrefs(GroupName_data,ii,"0000");
					PlayerPrefs.SetString(GetGroupNameForSave(i, ""),GroupName_data);
					SetMissionData_forPlayerPrefs(i,ii,0);
					SetMissionData2_forPlayerPrefs(i,ii,0);
				}
			}
		}
	}
	/// <summary>
	/// Instance wrapper for use from Unity events.
	/// </summary>
	public	void UnlockAllLevels_NonStatic( )
	{
		UnlockAllLevels();       
	}

	                      //========<<<<<<<<< Unlock ALL LEVELS IN GROUP NAME , But not all!>>>>>>>>>>>==============
	public static void UnlockGroupLevels(string GroupName)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		for (int i = 0; i < _LM_LevelsContainer.Groups.Count; i++)
		{
			for (int ii=0; ii < _LM_LevelsContainer.Groups[i].SceneObject_.Count-1; ii++)
			{
				if(GroupName == _LM_LevelsContainer.Groups[i].GroupName.ToString())
				{
					string GroupName_data = PlayerPrefs.GetString(GetGroupNameForSave(i,""));
					string GroupName_data_2 = PlayerPrefs.GetString(GetGroupNameForMissionDataSave(i,""));
					string GroupName_data_3 = PlayerPrefs.GetString(GetGroupNameForMissionData2Save(i,""));
					for(int x2=GroupName_data.Length; x2 < _LM_LevelsContainer.Groups[i].SceneObject_.Count; x2++)
					{
						GroupName_data += "0"; 
						GroupName_data_2 += "0/";
						GroupName_data_3 += "0/";
					}
					PlayerPrefs.SetString(GetGroupNameForSave(i, ""),GroupName_data);
					PlayerPrefs.SetString(GetGroupNameForMissionDataSave(i,""),GroupName_data_2);
					PlayerPrefs.SetString(GetGroupNameForMissionData2Save(i,""),GroupName_data_3);
				}
			}
		}
	}
	/// <summary>
	/// Instance wrapper for use from Unity events.
	/// </summary>
	public	void UnlockGroupLevels_NonStatic(  string GroupName)
	{
		UnlockGroupLevels( GroupName);       
	}

	                       //========<<<<<<<<< SetMissionData_forPlayerPrefs >>>>>>>>>>>==============

	public static void SetMissionData_forPlayerPrefs(int GroupNum, int LevelNum, float value)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		char c = ' ';
		string PlayerPrefsSave = PlayerPrefs.GetString(GetGroupNameForMissionDataSave(GroupNum,""));
		string[] PlayerPrefsSaveArr = new string[PlayerPrefsSave.Length];
		int x = 0;
		string PlayerPrefsSaveOne = "";
		for (int i = 0; i < PlayerPrefsSaveArr.Length; i++)
		{
			c = PlayerPrefsSave[i];
			
			if(c.ToString() != "/")
			{
				PlayerPrefsSaveOne += c.ToString();
			}
			else
			{
				PlayerPrefsSaveArr[x] = PlayerPrefsSaveOne.ToString();
				PlayerPrefsSaveOne = "";
				x++;
			}
		}
		PlayerPrefsSaveArr[LevelNum-1] = value.ToString();

		string Save_Mission_data="";
		for (int i = 0; i < x; i++)
		{
			Save_Mission_data = Save_Mission_data + PlayerPrefsSaveArr[i] +"/";
		}

		PlayerPrefs.SetString(GetGroupNameForMissionDataSave(GroupNum,""),Save_Mission_data);
	}

	/// <summary>
	/// Reads slot LevelNum of the Data string as a float; a "*" slot or a missing slot returns 0,
	/// and other non-numeric text makes float.Parse throw.
	/// </summary>
	public static float GetMissionData_forPlayerPrefs(int GroupNum, int LevelNum)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
			float _Mission_Value= 0;
		char c = ' ';
			string PlayerPrefsSave = PlayerPrefs.GetString(GetGroupNameForMissionDataSave(GroupNum,""));
			string[] PlayerPrefsSaveArr = new string[PlayerPrefsSave.Length];
			int x = 0;
			string PlayerPrefsSaveOne = "";
			for (int i = 0; i < PlayerPrefsSaveArr.Length; i++)
			{
				c = PlayerPrefsSave[i];
				
				if(c.ToString() != "/")
				{
					PlayerPrefsSaveOne += c.ToString();
				}
				else
				{
					PlayerPrefsSaveArr[x] = PlayerPrefsSaveOne.ToString();
				if(x == LevelNum-1 && PlayerPrefsSaveArr[x] != "*")
					{
						_Mission_Value = float.Parse(PlayerPrefsSaveArr[x]);
					}
					PlayerPrefsSaveOne = "";
					x++;
				}
			}

		return _Mission_Value;
	}
	                        //========<<<<<<<<< Set2_MissionData_forPlayerPrefs >>>>>>>>>>>==============
	public static void SetMissionData2_forPlayerPrefs(int GroupNum, int LevelNum, int value)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		char c = ' ';
		string PlayerPrefsSave = PlayerPrefs.GetString(GetGroupNameForMissionData2Save(GroupNum,""));
		string[] PlayerPrefsSaveArr = new string[PlayerPrefsSave.Length];
		int x = 0;
		string PlayerPrefsSaveOne = "";
		for (int i = 0; i < PlayerPrefsSaveArr.Length; i++)
		{
			c = PlayerPrefsSave[i];
			
			if(c.ToString() != "/")
			{
				PlayerPrefsSaveOne += c.ToString();
			}
			else
			{
				PlayerPrefsSaveArr[x] = PlayerPrefsSaveOne.ToString();
				PlayerPrefsSaveOne = "";
				x++;
			}
		}
		PlayerPrefsSaveArr[LevelNum-1] = value.ToString();
		
		string Save2_Mission_data="";
		for (int i = 0; i < x; i++)
		{
			Save2_Mission_data = Save2_Mission_data + PlayerPrefsSaveArr[i] +"/";
		}
		
		PlayerPrefs.SetString(GetGroupNameForMissionData2Save(GroupNum,""),Save2_Mission_data);
	}
	/// <summary>
	/// Integer counterpart of GetMissionData_forPlayerPrefs on the Data2 string; "*" or a missing
	/// slot yields 0.
	/// </summary>
	public static int GetMissionData2_forPlayerPrefs(int GroupNum, int LevelNum)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		int _Mission2_Value=0;
		char c = ' ';
		string PlayerPrefsSave = PlayerPrefs.GetString(GetGroupNameForMissionData2Save(GroupNum,""));
		string[] PlayerPrefsSaveArr = new string[PlayerPrefsSave.Length];
		int x = 0;
		string PlayerPrefsSaveOne = "";
		for (int i = 0; i < PlayerPrefsSaveArr.Length; i++)
		{
			c = PlayerPrefsSave[i];
			
			if(c.ToString() != "/")
			{
				PlayerPrefsSaveOne += c.ToString();
			}
			else
			{
				PlayerPrefsSaveArr[x] = PlayerPrefsSaveOne.ToString();
				if(x == LevelNum-1 && PlayerPrefsSaveArr[x] != "*")
				{
					_Mission2_Value = int.Parse(PlayerPrefsSaveArr[x]);
				}
				PlayerPrefsSaveOne = "";
				x++;
			}
		}
		
		return _Mission2_Value;
	}

	/// <summary>
	/// Mission keys use the group's name, not its index, e.g. group "A" gives "Mission_A_Data"; the
	/// second argument is overwritten.
	/// </summary>
	public static string GetGroupNameForMissionDataSave(int GroupNum, string GroupNameForMissionDataSave)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		string GroupName = _LM_LevelsContainer.Groups[GroupNum].GroupName;
		GroupNameForMissionDataSave = "Mission_"+ GroupName +"_Data";
		return GroupNameForMissionDataSave;
	}
	/// <summary>
	/// Same as the Data key with a "_Data2" suffix.
	/// </summary>
	public static string GetGroupNameForMissionData2Save(int GroupNum, string GroupNameForMissionData2Save)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		string GroupName = _LM_LevelsContainer.Groups[GroupNum].GroupName;
		GroupNameForMissionData2Save = "Mission_"+ GroupName +"_Data2";
		return GroupNameForMissionData2Save;
	}

	/// <summary>
	/// Opens level LevelNum+1 (1-based) when the group has it. If the save has fewer slots, e.g.
	/// LevelNum 3 with Data "0/0/0/", an open slot is appended to all three strings; otherwise the
	/// existing slot is opened through UnlockLevel.
	/// </summary>
	public static void UnlockNextLevel(int GroupNum, int LevelNum)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		if (LevelNum+1 <= _LM_LevelsContainer.Groups[GroupNum].SceneObject_.Count)
		{
			string GroupName_data = PlayerPrefs.GetString(GetGroupNameForSave(GroupNum,""));
			string GroupName_data_2 = PlayerPrefs.GetString(GetGroupNameForMissionDataSave(GroupNum,""));
			string GroupName_data_3 = PlayerPrefs.GetString(GetGroupNameForMissionData2Save(GroupNum,""));
			if (LevelNum+1 > GetLengthCharSaveforPlayerPrefs(GroupName_data_2))
			{
				GroupName_data = GroupName_data + "0000/"; 
				GroupName_data_2 += "0/";
				GroupName_data_3 += "0/";
				PlayerPrefs.SetString(GetGroupNameForSave(GroupNum, ""),GroupName_data);
				PlayerPrefs.SetString(GetGroupNameForMissionDataSave(GroupNum,""),GroupName_data_2);
				PlayerPrefs.SetString(GetGroupNameForMissionData2Save(GroupNum,""),GroupName_data_3);
			}
			else UnlockLevel(_LM_LevelsContainer.Groups[GroupNum].GroupName, LevelNum+1);
		}
	}
    //========<<<<<<<<< IS NEXT GROUP (УКАЗАННОГО НОМЕРА) >>>>>>>>>>>==============  
	public static bool IsNextGroup(int GroupNum, bool IsNextGroupBool)
	{
		_LM_ModeLevelGroups = LevelManager_ModeLevelGroupsFind(_LM_ModeLevelGroups);
		if (GroupNum < _LM_ModeLevelGroups.ModeObject_.Count)
		{
			IsNextGroupBool = true;
		}
		else
		{
			IsNextGroupBool = false;
		}
		return IsNextGroupBool;
	}
//-------------------------------------------------------------------Получимо аргумент уровня, выбраного на кнопке. ----> "GetLevelArgument"
	public static string GetLevelArgument(string LevelName, string LevelArgument )
	{
		int GroupNum = FindGroupNumByLevelName(0, LevelName);
		int LevelNum = FindLevelNumByLevelName(0, LevelName);
		LevelManager_Data.Argument = _LM_LevelsContainer.Groups[GroupNum].SceneObject_[LevelNum].Argument;
		return LevelArgument;
	}
	/// <summary>
	/// Same as GetLevelArgument, storing Argument_2 in LevelManager_Data.Argument_2.
	/// </summary>
	public static string GetLevelArgument2(string LevelName, string LevelArgument )
	{
		int GroupNum = FindGroupNumByLevelName(0, LevelName);
		int LevelNum = FindLevelNumByLevelName(0, LevelName);
		LevelManager_Data.Argument_2 = _LM_LevelsContainer.Groups[GroupNum].SceneObject_[LevelNum].Argument_2;
		return LevelArgument;
	}
//====================================<<<<<<<<<<<<<<<< MODE LEVEL CONTAINER >>>>>>>>>>>>>>>>>>>>>===========
	                             //=================LevelManager_ModeLevelGroupsFind ==============

	public static LM_ModeLevelGroups LevelManager_ModeLevelGroupsFind(LM_ModeLevelGroups _LM_ModeLevelGroups)
	{
	      _LM_ModeLevelGroups = Resources.Load("LM_ModeLevelGroups", typeof(LM_ModeLevelGroups)) as LM_ModeLevelGroups;
		return _LM_ModeLevelGroups;
	}
    //========<<<<<<<<< FIND NUM GROUP ModeObject_ BY LEVEL NAME >>>>>>>>>>>==============  
	public static int FindGroup_Mode_NumByLevelName(int GroupNum, string LevelName)
	{
		GroupNum = FindGroupNumByLevelName(GroupNum, LevelName);
		string GroupName = _LM_LevelsContainer.Groups[GroupNum].GroupName;

		_LM_ModeLevelGroups = LevelManager_ModeLevelGroupsFind(_LM_ModeLevelGroups);
		for (int i=0; i < _LM_ModeLevelGroups.ModeObject_.Count; i++)
		{
			if(_LM_ModeLevelGroups.ModeObject_[i].GroupName == GroupName)
			{
				GroupNum = i;
			}
		}
		return GroupNum;
	}
    //========<<<<<<<<< IS NEXT GroupНОМЕРА ModeObject_>>>>>>>>>>>==============  
	public static bool IsNextGroup_Mode(int GroupNum, bool IsNextGroupBool_Mode)
	{
		_LM_ModeLevelGroups = LevelManager_ModeLevelGroupsFind(_LM_ModeLevelGroups);
		if (GroupNum < _LM_ModeLevelGroups.ModeObject_.Count)
		{
			IsNextGroupBool_Mode = true;
		}
		else
		{
			IsNextGroupBool_Mode = false;
		}
		return IsNextGroupBool_Mode;
	}
    //========<<<<<<<<< UnLock Next Group MODE (указанного номера, но не всегда) >>>>>>>>>>>============== 
	//Вытаскивает текущую группу и открывает следующую!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!
	public static void UnlockNextGroup_Mode(int GroupNum)
	{
		GroupNum = FindGroup_Mode_NumByLevelName(0, LevelManager_Data.LevelManager_LevelNameToLoad);
		GroupNum++;
		if (IsNextGroup_Mode(GroupNum,false))
		{
		   UnlockGroup(_LM_ModeLevelGroups.ModeObject_[GroupNum].GroupName);
		   UnlockLevel(_LM_ModeLevelGroups.ModeObject_[GroupNum].GroupName, 1);
		}
	}
	/// <summary>
	/// Instance wrapper for use from Unity events.
	/// </summary>
	public	void UnlockNext_Mode_Nostatic(  int GroupNum)
	{
		UnlockNextGroup_Mode(GroupNum);       
	}

	                        //========<<<<<<<<< SetLootBox >>>>>>>>>>>==============
	public static void Set_LootBoxData_forPlayerPrefs(int GroupNum, int LevelNum, int NumLootBox, int valueNumLootBox)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		string  Char_Box = "";
		char c = ' ';
		string PlayerPrefsSave = PlayerPrefs.GetString(GetGroupNameForSave(GroupNum,""));
		string[] PlayerPrefsSaveArr = new string[PlayerPrefsSave.Length];
		int x = 0;
		string PlayerPrefsSaveOne = "";
		for (int i = 0; i < PlayerPrefsSaveArr.Length; i++)
		{
			c = PlayerPrefsSave[i];
			
			if(c.ToString() != "/")
			{
				PlayerPrefsSaveOne += c.ToString();
			}
			else
			{
				PlayerPrefsSaveArr[x] = PlayerPrefsSaveOne.ToString();
				if (x == LevelNum-1)
				{
					Char_Box = PlayerPrefsSaveOne.ToString();
					string Char_Box_new = ""; 
					char cc = ' ';
					string[] PlayerPrefsSaveArrLootBox = new string[Char_Box.Length];
					for (int ii = 0; ii < PlayerPrefsSaveArrLootBox.Length; ii++)
					{
						cc = Char_Box[ii];
						PlayerPrefsSaveArrLootBox[ii]=cc.ToString();
					}
					// NumLootBox is 1-based and must lie within the slot's characters.
					PlayerPrefsSaveArrLootBox[NumLootBox-1] = valueNumLootBox.ToString();
					for (int ii = 0; ii < PlayerPrefsSaveArrLootBox.Length; ii++)
					{
						Char_Box_new += PlayerPrefsSaveArrLootBox[ii];
					}
					PlayerPrefsSaveArr[x] = Char_Box_new;
				}
				PlayerPrefsSaveOne = "";
				x++;
			}
		}
		//Сращиваем все
		string Save_LootBox_data="";
		for (int i = 0; i < x; i++)
		{
			Save_LootBox_data = Save_LootBox_data + PlayerPrefsSaveArr[i] +"/";
		}
		PlayerPrefs.SetString(GetGroupNameForSave(GroupNum,""),Save_LootBox_data);
	}
	/// <summary>
	/// Returns character NumLootBox of slot LevelNum, e.g. "0120" with box 3 gives "2"; returns ""
	/// for "*" or when the slot or box is missing.
	/// </summary>
	public static string Get_LootBoxData_forPlayerPrefs(int GroupNum, int LevelNum, int NumLootBox) 
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		string Char_Box_new = ""; 
		string Char_Box = "";
		char c = ' ';
		string PlayerPrefsSave = PlayerPrefs.GetString(GetGroupNameForSave(GroupNum,""));
		string[] PlayerPrefsSaveArr = new string[PlayerPrefsSave.Length];
		int x = 0;
		string PlayerPrefsSaveOne = "";
		for (int i = 0; i < PlayerPrefsSaveArr.Length; i++)
		{
			c = PlayerPrefsSave[i];
			
			if(c.ToString() != "/")
			{
				PlayerPrefsSaveOne += c.ToString();
			}
			else
			{
				PlayerPrefsSaveArr[x] = PlayerPrefsSaveOne.ToString();
				if (x == LevelNum-1)
				{
					Char_Box = PlayerPrefsSaveOne.ToString();
					char cc = ' ';
					string[] PlayerPrefsSaveArrLootBox = new string[Char_Box.Length];
					for (int ii = 0; ii < PlayerPrefsSaveArrLootBox.Length; ii++)
					{
						cc = Char_Box[ii];
						if(ii == NumLootBox-1 && cc.ToString() != "*")
						{
							Char_Box_new = cc.ToString();
						}
					}
				}
				PlayerPrefsSaveOne = "";
				x++;
			}
		}
		return Char_Box_new;
	}
	public static int Get_SumOpenLootBox_forPlayerPref(int GroupNum)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		int Sum = 0;
		string Char_Box = "";
		char c = ' ';
		string PlayerPrefsSave = PlayerPrefs.GetString(GetGroupNameForSave(GroupNum,""));
		string[] PlayerPrefsSaveArr = new string[PlayerPrefsSave.Length];
		int x = 0;
		string PlayerPrefsSaveOne = "";
		for (int i = 0; i < PlayerPrefsSaveArr.Length; i++)
		{
			c = PlayerPrefsSave[i];
			
			if(c.ToString() != "/")
			{
				PlayerPrefsSaveOne += c.ToString();
			}
			else
			{
				PlayerPrefsSaveArr[x] = PlayerPrefsSaveOne.ToString();
				Char_Box = PlayerPrefsSaveOne.ToString();
				char cc = ' ';
				string[] PlayerPrefsSaveArrLootBox = new string[Char_Box.Length];
				for (int ii = 0; ii < PlayerPrefsSaveArrLootBox.Length; ii++)
				{
					cc = Char_Box[ii];
					if(cc.ToString() != "*" && int.Parse(cc.ToString()) != 0 && int.Parse(cc.ToString()) < 5 )
					{
						Sum+=1;
					}
				}
				PlayerPrefsSaveOne = "";
				x++;
			}
		}
		return Sum;
	}
	/// <summary>
	/// Returns the 1-based level of the first slot holding a digit from 1 to 4, stopping at the
	/// first hit; 0 when none does.
	/// </summary>
	public static int Find_LevelisOpenLootBox_forPlayerPref(int GroupNum)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		int LevelFind = 0;
		string Char_Box = "";
		char c = ' ';
		string PlayerPrefsSave = PlayerPrefs.GetString(GetGroupNameForSave(GroupNum,""));
		string[] PlayerPrefsSaveArr = new string[PlayerPrefsSave.Length];
		int x = 0;
		string PlayerPrefsSaveOne = "";
		for (int i = 0; i < PlayerPrefsSaveArr.Length; i++)
		{
			c = PlayerPrefsSave[i];
			
			if(c.ToString() != "/")
			{
				PlayerPrefsSaveOne += c.ToString();
			}
			else
			{
				PlayerPrefsSaveArr[x] = PlayerPrefsSaveOne.ToString();
				Char_Box = PlayerPrefsSaveOne.ToString();
				char cc = ' ';
				string[] PlayerPrefsSaveArrLootBox = new string[Char_Box.Length];
				for (int ii = 0; ii < PlayerPrefsSaveArrLootBox.Length; ii++)
				{
					cc = Char_Box[ii];
					if(cc.ToString() != "*" && int.Parse(cc.ToString()) != 0 && int.Parse(cc.ToString()) < 5 )
					{
						LevelFind = x+1;
						return LevelFind;
					}
				}
				PlayerPrefsSaveOne = "";
				x++;
			}
		}
		return LevelFind;
	}
	/// <summary>
	/// Within slot LevelNum, returns the 1-based position of the last box whose digit is 1 to 4 (no
	/// break, so later boxes win), e.g. "1020" gives 3; 0 when none qualifies.
	/// </summary>
	public static int Find_isOpenLootBox_forPlayerPref(int GroupNum, int LevelNum)
	{
		_LM_LevelsContainer = LevelManager_LevelsContainerFind(_LM_LevelsContainer);
		int BoxNum = 0;
		string Char_Box = "";
		char c = ' ';
		string PlayerPrefsSave = PlayerPrefs.GetString(GetGroupNameForSave(GroupNum,""));
		string[] PlayerPrefsSaveArr = new string[PlayerPrefsSave.Length];
		int x = 0;
		string PlayerPrefsSaveOne = "";
		for (int i = 0; i < PlayerPrefsSaveArr.Length; i++)
		{
			c = PlayerPrefsSave[i];
			
			if(c.ToString() != "/")
			{
				PlayerPrefsSaveOne += c.ToString();
			}
			else
			{
				PlayerPrefsSaveArr[x] = PlayerPrefsSaveOne.ToString();
				if( x == LevelNum-1 )
				{
					Char_Box = PlayerPrefsSaveOne.ToString();
					char cc = ' ';
					string[] PlayerPrefsSaveArrLootBox = new string[Char_Box.Length];
					for (int ii = 0; ii < PlayerPrefsSaveArrLootBox.Length; ii++)
					{
						cc = Char_Box[ii];
						if(cc.ToString() != "*" && int.Parse(cc.ToString()) != 0 && int.Parse(cc.ToString()) < 5 )
						{
							BoxNum = ii+1;
						}
					}
				}
				PlayerPrefsSaveOne = "";
				x++;
			}
		}
		return BoxNum;
	}
}
