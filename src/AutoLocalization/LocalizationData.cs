/*
 * Holds the current language, the translation rows and the per-language fonts, and serves
 * localized text and fonts from them. Init restores the saved language. ChangeLanguage and SetFont
 * notify localizers through UpdateLocalizer. Each text getter finds a row by its first cell and
 * returns the cell at the current language's numeric value. If no row is found, the getter returns
 * the key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace AutoLocalization
{
	#pragma warning disable 1591

	[CreateAssetMenu(fileName = "LocalizationData", menuName = "Tools/AutoLocalization/LocalizationData")]
	public class LocalizationData : SingletonScriptableObject<LocalizationData>
	{
		private AvailableLanguage _currentLanguage;
		public AvailableLanguage CurrentLanguage
		{
			get{ return _currentLanguage; }
		}

		public AvailableLanguage DefaultLanguage
		{
			// Value 1 is the fallback when the saved or system language is not a member of the
			// enum.
			get{ return (AvailableLanguage)Enum.ToObject(typeof(AvailableLanguage), 1); }
		}


		public List<FontData> FontDataList = new List<FontData>();
		/// <summary>
		/// Starts with an empty handler, so invoking it with no subscribers does not throw.
		/// </summary>
		public event Action OnUpdateLocalizer = () => {};
		public List<ExcelData> ExcelDataList = new List<ExcelData>();

		private const string CURRENT_LANGUAGE_SAVE_KEY = "UNI_LOCALIZATION_CURRENT_LANGUAGE_SAVE_KEY";

		protected override void Init()
		{
			base.Init();

			// With nothing saved, the system language's name is tried. For example, a name not in
			// AvailableLanguage falls through to DefaultLanguage.
			var currentLanguageStr = PlayerPrefs.GetString(CURRENT_LANGUAGE_SAVE_KEY, Application.systemLanguage.ToString());
			if(!IsAvailableLanguage(currentLanguageStr))
			{
				currentLanguageStr = DefaultLanguage.ToString();
			}
			_currentLanguage = (AvailableLanguage)Enum.Parse(typeof(AvailableLanguage), currentLanguageStr);
		}


		private bool IsAvailableLanguage(string languageName)
		{
			foreach(AvailableLanguage language in Enum.GetValues(typeof(AvailableLanguage)))
			{
				if(language.ToString() == languageName)
				{
					return true;
				}
			}
			return false;
		}


		private ExcelData GetExcelData(string key)
		{
			foreach(var excelData in ExcelDataList)
			{
				// Element 0 of each row is its key, so text columns start at index 1.
				if(excelData.DataList[0] == key)
				{
					return excelData;
				}
			}
			// A key with no row gives null here; the text getters then show the key itself.
			Debug.LogError(string.Format("No data found.(Key : {0}, DataName : {1})", key, this.name));
			return null;
		}

		public List<string> GetAllText(LocalizedTextKey key)
		{
			return GetExcelData(key.ToString())?.DataList;
		}
		public List<string> GetAllTextstring(string key)
		{//the excel table ID can be an int or string.
			return GetExcelData(key)?.DataList;
		}
		
		public string GetLocalizedText(LocalizedTextKey key)
        {
			// For example, with CurrentLanguage at value 7, element 7 of the matched row is
			// returned.
			return GetAllText(key)?[(int)_currentLanguage] ?? key.ToString();
		}
		public string GetLocalizedTextstring(string stringkey)
		{
			return GetAllTextstring(stringkey)?[(int)_currentLanguage] ?? stringkey;
		}

		public string GetLocalizedTextInt(int Intkey)
		{
			// Enum.GetName gives null for a value that is not defined. The lookup then finds no
			// row and the number itself is returned.
			string keyName = Enum.GetName(typeof(LocalizedTextKey), Intkey);
			return GetAllTextstring(keyName)?[(int)_currentLanguage] ?? Intkey.ToString();
		}


		public Font GetFont(AvailableLanguage language)
		{
			foreach(var fontData in FontDataList)
			{
				if(fontData.Language == language)
				{
					return fontData.Font;
				}
			}
			return null;
		}

		public Font GetLocalizedFont()
		{
			// Returns null only if neither the current nor the default language has a font entry.
			var currentFont = GetFont(CurrentLanguage);
			if(currentFont == null)
			{
				return GetFont(DefaultLanguage);
			}
			else
			{
				return currentFont;
			}
		}

		public void SetFont(AvailableLanguage language, Font font)
		{
			FontData newData = null;

			// The loop does not stop at a match, so every entry for this language gets the font. A
			// new entry is added only when none matched.
			foreach(var fontData in FontDataList)
			{
				if(fontData.Language == language)
				{
					newData = fontData;
					newData.Font = font;
				}
			}

			if(newData == null)
			{
				FontDataList.Add(new FontData(language, font));
			}
			UpdateLocalizer();
		}

		public void ChangeLanguage(AvailableLanguage newLanguage)
		{
			_currentLanguage = newLanguage;
			// Saving the enum name lets Init parse it back on the next run.
			PlayerPrefs.SetString(CURRENT_LANGUAGE_SAVE_KEY, _currentLanguage.ToString());

			UpdateLocalizer();
		}

		public void UpdateLocalizer()
		{
			if(Application.isPlaying == true)
			{
				OnUpdateLocalizer();
			}
			else
			{
				// Outside play mode there are no runtime subscribers. So every loaded GameObject
				// is sent UpdateUI through its LocalizerInterface handlers.
				var allObjects = (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject));
				foreach(var obj in allObjects)
				{
					ExecuteEvents.Execute<LocalizerInterface>(obj, null, (reciever, eventData) => reciever.UpdateUI());
				}
			}
		}
	}
}
