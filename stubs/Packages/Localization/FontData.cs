// Stand-in for the localization package: the font used for one language.
using System;
using UnityEngine;

namespace AutoLocalization
{
    [Serializable]
    public class FontData
    {
        // The language is the game's AvailableLanguage enum, which is defined with the scripts and
        // so unknown here; dynamic lets the scripts compare it with their own enum value.
        public dynamic Language;
        public Font Font;

        public FontData(Enum language, Font font)
        {
            Language = language;
            Font = font;
        }
    }
}
