using AutoLocalization;
using UnityEngine;
using UnityEngine.Assertions;

public class TextLocalizerFunctions : AutoLocalization.UILocalizer
{

    /// <summary>
    /// Returns the row's text for the current language.
    /// </summary>
    public static string GetText(string StringKey)
    {

        var value = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedTextstring(StringKey);

        {
            return value;
        }
    }

    /// <summary>
    /// The font depends only on the current language, not on StringKey.
    /// </summary>
    public static Font GetFont(string StringKey)
    {
        var value = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedTextstring(StringKey);
        var FontText = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedFont();


        {
            return FontText;

        }




    }
}
