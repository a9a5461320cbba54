// Stand-in for the analytics service: there is no backend here, so each event goes to the log,
// e.g. "[analytics] START_GAME day=3 days_range=0".
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Analytics
{
    // pairs: key, value, key, value...
    public static void SendEvent(string name, params object[] pairs)
    {
        StringBuilder line = new StringBuilder("[analytics] ").Append(name);
        for (int i = 0; i < pairs.Length; i += 2)
        {
            line.Append(' ').Append(pairs[i]).Append('=').Append(Convert.ToString(pairs[i + 1], CultureInfo.InvariantCulture));
        }
        Debug.Log(line.ToString());
    }
}
