/*
 * Sets a Text component's string and font from LocalizationData when the component starts and each
 * time it is enabled. The EnumId flag is checked before StringId.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AutoLocalization
{
	#pragma warning disable 1591

	[RequireComponent(typeof(Text))]
	public class TextLocalizer : UILocalizer {

		private Text _text;
		public bool EnumId;
		public bool StringId;
	public LocalizedTextKey Key;
	public string StringEnum;
	public string StringKey;

		void Start(){
			if(_text == null)
			{
				_text = GetComponent<Text>();
			}
			if (EnumId)
			{
			// This branch looks up StringEnum as a string key; Key is not read.
			_text.text = LocalizationData.Entity.GetLocalizedTextstring(StringEnum);
			_text.font = LocalizationData.Entity.GetLocalizedFont();
			}
			else if (StringId)
			{
				// An empty StringKey leaves the existing text and font as they are.
				if (StringKey != string.Empty)
				{
				_text.text = LocalizationData.Entity.GetLocalizedTextstring(StringKey);
				_text.font = LocalizationData.Entity.GetLocalizedFont();
				}
			}
		}
	
		private void FixedUpdate()
		{
		}

		private void OnEnable()
        {
			// Re-running Start makes re-enabling refresh the text for the current language.
			Start();
		}

	}
}
