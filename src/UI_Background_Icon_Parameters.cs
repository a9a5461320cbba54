/*
 * Keeps each car's unlock state in PlayerPrefs as one string per car group, stored under
 * UnlockedCarsGroup_ plus the group index, with one character per car.
 * UnLockedAll_CarIsUnlocked_inPlayerPrefs seeds these strings from the asset's defaults, and the
 * other static methods rewrite or read single characters, count them or scan a group. The
 * characters '*' and '1' count as unlocked. Methods that need group sizes first load the asset
 * from Resources into AllCarsIcon_Container.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "UI_Background_Icon_Parameters", menuName = "UI Background Icon Parameters")]
public class UI_Background_Icon_Parameters : ScriptableObject
{
	public List<CarsGroupClass> AllGroup = new List<CarsGroupClass>(1);
	public List<UI_Background_Icons> AllCarsGroup = new List<UI_Background_Icons>(1);
	/// <summary>
	/// Stays null until one of the methods that loads the asset has run.
	/// </summary>
	public static UI_Background_Icon_Parameters AllCarsIcon_Container { get; private set; }


	/// <summary>
	/// The incoming second argument is overwritten, so its value never matters; group 2 gives
	/// UnlockedCarsGroup_2.
	/// </summary>
	public static string GetCarsGrouNameForSave(int CarsGroupNum, string CarsGrouNameForSave)
    {
		CarsGrouNameForSave = "UnlockedCarsGroup_" + CarsGroupNum;
		return CarsGrouNameForSave;
    }

	public static void UnLockedAll_CarIsUnlocked_inPlayerPrefs()
    {
		AllCarsIcon_Container = Resources.Load("UI_Background_Icon_Parameters", typeof(UI_Background_Icon_Parameters)) as UI_Background_Icon_Parameters;
		for (int g = 0; g < AllCarsIcon_Container.AllGroup.Count; g++)
		{
			string ListString = string.Empty;
			// Only groups with no saved string are seeded, so existing progress survives later
			// calls. A group with no cars writes nothing and stays unseeded.
			if(!PlayerPrefs.HasKey(GetCarsGrouNameForSave(g, string.Empty)))
            {
				for (int i = 0; i < AllCarsIcon_Container.AllGroup[g].Cars.Count; i++)
				{
					if (AllCarsIcon_Container.AllGroup[g].Cars[i].UnlockedCar)
					{
						// For example, three cars that are unlocked, need 12 ads and need none
						// give "*90".
						ListString += "*";
						
                    }
					else if (AllCarsIcon_Container.AllGroup[g].Cars[i].ShowAdsCountForUnlocedCar != 0)
					{
						// The ad count is appended as one digit, at most 9, so every car keeps one
						// position in the string.
						ListString += Mathf.Clamp(AllCarsIcon_Container.AllGroup[g].Cars[i].ShowAdsCountForUnlocedCar, 1, 9);
						
					}
					else
					{
						ListString += "0";
					}
					// Saved after each car, so the stored string grows with the loop and holds
					// every car once the loop ends.
					PlayerPrefs.SetString(GetCarsGrouNameForSave(g, string.Empty), ListString);

				}
			}
		}
	}
	public static void SetUnlokedCars_forPlayerPrefs(int CarsGroupNum, int IconCar, string UnlokedCars)
    {

		// The value must be one character so each car keeps one position; anything else logs an
		// error and saves nothing.
		if (UnlokedCars.Length == 1)
        {
			string CarListString = PlayerPrefs.GetString(GetCarsGrouNameForSave(CarsGroupNum, string.Empty));
			string[] CarsList = new string[CarListString.Length];
			char ConvertToChar;
			for (int i = 0; i < CarsList.Length; i++)
			{
				ConvertToChar = CarListString[i];
				CarsList[i] = ConvertToChar.ToString();
			}
			// An IconCar outside the saved string throws; "*90" with IconCar 1 and value "1"
			// becomes "*10".
			CarsList[IconCar] = UnlokedCars;
			string SaveString = string.Empty;
			for (int i = 0; i < CarsList.Length; i++)
			{
				SaveString += CarsList[i];
			}
			PlayerPrefs.SetString(GetCarsGrouNameForSave(CarsGroupNum, string.Empty), SaveString);

		}
		else
        {
			Debug.LogError("Unloked Cars string Length more 1 / UnlokedCars string is: " + UnlokedCars);

		}

	}

	public static string GetUnlokedCars_forPlayerPrefs(int CarsGroupNum, int IconCar)
    {
		// Stays empty when IconCar is outside the saved string, or when the group has no key,
		// since GetString then returns "".
		string UnlokedIcon = string.Empty;
		string CarListString = PlayerPrefs.GetString(GetCarsGrouNameForSave(CarsGroupNum, string.Empty));
		string[] CarsList = new string[CarListString.Length];
		char ConvertToChar;
		for (int i = 0; i < CarsList.Length; i++)
		{
			ConvertToChar = CarListString[i];
			CarsList[i] = ConvertToChar.ToString();
			if (i == IconCar)
			{
				UnlokedIcon = CarsList[IconCar].ToString();
			}
		}

		return UnlokedIcon;
	}

	public static int GetSumUnlokedCars_forPlayerPrefs(int CarsGroupNum)
	{
		int SumUnloked = 0;
		string CarListString = PlayerPrefs.GetString(GetCarsGrouNameForSave(CarsGroupNum, string.Empty));
		string[] CarsList = new string[CarListString.Length];
		char ConvertToChar;
		for (int i = 0; i < CarsList.Length; i++)
		{
			ConvertToChar = CarListString[i];
			CarsList[i] = ConvertToChar.ToString();
			// "*10" counts 2; the digits 0 and 2 to 9 are not counted.
			if (CarsList[i].ToString() == "1" || CarsList[i] == "*")
			{
				SumUnloked++;
			}
		}
		return SumUnloked;
	}

	public static int GetSumAllUnlokedCars_forPlayerPrefs()
	{
		int SumUnloked = 0;
		AllCarsIcon_Container = Resources.Load("UI_Background_Icon_Parameters", typeof(UI_Background_Icon_Parameters)) as UI_Background_Icon_Parameters;
		// Groups come from the asset's count, and a group with no saved string adds nothing.
		for (int a = 0; a < AllCarsIcon_Container.AllGroup.Count; a++)
		{
			string CarListString = PlayerPrefs.GetString(GetCarsGrouNameForSave(a, string.Empty));
			string[] CarsList = new string[CarListString.Length];
			char ConvertToChar;
			for (int i = 0; i < CarsList.Length; i++)
			{
				ConvertToChar = CarListString[i];
				CarsList[i] = ConvertToChar.ToString();
				if (CarsList[i].ToString() == "1" || CarsList[i] == "*")
				{
					SumUnloked++;
				}
			}
		}
		return SumUnloked;
	}

	public static bool CheckedWarning_Image(int GroupCarsNum)
    {
		bool ShowWarning = false;
		AllCarsIcon_Container = Resources.Load("UI_Background_Icon_Parameters", typeof(UI_Background_Icon_Parameters)) as UI_Background_Icon_Parameters;
		// Returns true when any car in the group reads '*'; a group index beyond AllGroup throws.
		for (int b = 0; b < AllCarsIcon_Container.AllGroup[GroupCarsNum].Cars.Count; b++)
		{
			if (UI_Background_Icon_Parameters.GetUnlokedCars_forPlayerPrefs(GroupCarsNum, b) == "*")
			{
				ShowWarning = true;
			}
		}
		return ShowWarning;
	}

	[System.Serializable]
	public class UI_Background_Icons
	{
		public string Background_IconsName = "value";
		public Sprite UI_Background_Icon;
		public bool UnlockedCar;
		/// <summary>
		/// A nonzero value seeds the car's character as a single digit, clamped to 1..9.
		/// </summary>
		public int ShowAdsCountForUnlocedCar;
        
    }
    [System.Serializable]
    public class CarsGroupClass
    {
		public string CarsGroupName = "value";
		public List<UI_Background_Icon_Parameters.UI_Background_Icons> Cars = new List<UI_Background_Icon_Parameters.UI_Background_Icons>(1);
    }
}
