using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Player stats: days since the first launch and named int params, both kept in PlayerPrefs
/// under the "Stats_" prefix, plus temp vars that last for this run only.
/// </summary>
public class Stats
{
    const string Prefix = "Stats_";
    const string FirstLaunchKey = Prefix + "FirstLaunchDate";

    static Stats _instance;
    public static Stats Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Stats();
            }
            return _instance;
        }
    }

    Dictionary<string, int> tempVars = new Dictionary<string, int>();

    /// <summary>
    /// Whole days since the first launch; the first call on a fresh save stores today and gives 0.
    /// </summary>
    public int DaysFromStart()
    {
        if (!PlayerPrefs.HasKey(FirstLaunchKey))
        {
            PlayerPrefs.SetString(FirstLaunchKey, DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        }
        DateTime first = DateTime.ParseExact(PlayerPrefs.GetString(FirstLaunchKey), "yyyy-MM-dd", CultureInfo.InvariantCulture);
        return (int)(DateTime.Today - first).TotalDays;
    }

    public int GetParamInt(string name, int defaultValue)
    {
        return PlayerPrefs.GetInt(Prefix + name, defaultValue);
    }

    public void SetParam(string name, int value)
    {
        PlayerPrefs.SetInt(Prefix + name, value);
    }

    public int GetTempVarInt(string name, int defaultValue)
    {
        int value;
        return tempVars.TryGetValue(name, out value) ? value : defaultValue;
    }

    public void SetTempVar(string name, int value)
    {
        tempVars[name] = value;
    }
}
