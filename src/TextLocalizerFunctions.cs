using AutoLocalization;
using UnityEngine;
using UnityEngine.Assertions;

/// <summary>
/// Static helpers that return a localized string by key, or the font for the current language.
/// </summary>
public class TextLocalizerFunctions : AutoLocalization.UILocalizer
{

    public static string GetText(string StringKey)
    {

        return SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedTextstring(StringKey);
    }

    public static Font GetFont(string StringKey)
    {
        SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedTextstring(StringKey);
        // The font depends only on the current language, falling back to the default language;
        // StringKey does not choose it.
        return SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedFont();
    }
}
