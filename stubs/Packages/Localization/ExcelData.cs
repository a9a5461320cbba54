// Stand-in for the localization package: one row of the localization table. DataList[0] is the
// row's key, DataList[n] its text in the language whose AvailableLanguage value is n.
using System;
using System.Collections.Generic;

namespace AutoLocalization
{
    [Serializable]
    public class ExcelData
    {
        public List<string> DataList = new List<string>();
    }
}
