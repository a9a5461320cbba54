/*
 * Steps a language index forward or back, skips some index ranges, wraps or clamps the result, and
 * applies it through LocalizationData. Start copies the current language into the static lang.
 * NextLanguage and PrevLanguage each adjust it and then call SaveLang.
 */
using UnityEngine;



namespace AutoLocalization
{
public class LanguageRoundSwitch : MonoBehaviour
	{
        /// <summary>
        /// Static, so every instance reads and steps the same index.
        /// </summary>
        public static int lang = 0;
		
		public void Start()
        		{
	
				lang = (int)SingletonScriptableObject<LocalizationData>.Entity.CurrentLanguage;
		    }

		public void NextLanguage()
		{
				
                lang++;
		
		        // Going forward from 1 gives 2, which jumps to 7; from 7, 8 jumps to 10.
		        if (lang > 1 && lang < 7)
		        {
		        lang = 7;
		        }
	
		        if (lang > 7 && lang < 9)
		        {
		        lang = 10;
		        }

           SaveLang();
        }
		public void PrevLanguage()
		{

				lang--;
                 // Going back from 10 gives 9, which drops to 7; from 7, 6 drops to 1.
                 if (lang > 6 && lang <= 9)
		        {
		        lang = 7;
		        }
	
		        if (lang > 1 && lang <= 6)
		        {
		        lang = 1;
		        }

                 SaveLang();
			
		}
		public void SaveLang()
        {

				// From 11 forward (12) or from 1 backward (0), the index ends at 1.
				if (lang < 1)
                {
					lang = 1;
                }

                if (lang > 11)
                {
					lang = 1;
                }

                SingletonScriptableObject<LocalizationData>.Entity.ChangeLanguage((AvailableLanguage)lang);

        }
    
	}
}
