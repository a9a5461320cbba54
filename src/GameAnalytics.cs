/*
 * At app load, sends START_GAME with the day count and the days since the last recorded launch (0
 * the first time), then stores today.
 */
using UnityEngine;

public class GameAnalytics
{
    [RuntimeInitializeOnLoadMethod]
    public static void GameStart()
    {

        int day = Stats.Instance.DaysFromStart();
        int prevDay = Stats.Instance.GetParamInt("prev_day", day);
        Analytics.SendEvent("START_GAME", "day", day, "days_range", day - prevDay);
        Stats.Instance.SetParam("prev_day", day);
    }

}
