/*
 * Copies Unity Remote Settings values into static fields, passing each field's current value as
 * the default so that a missing key keeps it. Awake reads the values once and subscribes to
 * Updated, OnDestroy unsubscribes, and ConfigLoaded changes only when an update arrives.
 */
using UnityEngine;

public class RemoteSettingData : MonoBehaviour
{

    public static string ConfigLoaded = "NOT LOADED";

    public static int ShowFPS;
    public static float TestRenderScale;
    public static int ShowAddMoneyButtons;
    public static bool TutorSkip;

    void Awake()
    {
        GetData();
        RemoteSettings.Updated += HandleRemoteUpdate;
    }
    void OnDestroy()
    {
        RemoteSettings.Updated -= HandleRemoteUpdate;
    }
    void HandleRemoteUpdate()
    {
        ConfigLoaded = RemoteSettings.GetString("ConfigLoaded", ConfigLoaded);
        Debug.Log("ConfigLoaded Remote = "+ ConfigLoaded);
        GetData();   
    }

    void GetData()
    {
        ShowFPS = RemoteSettings.GetInt("ShowFPS", ShowFPS);
        ShowAddMoneyButtons = RemoteSettings.GetInt("ShowAddMoneyButtons", ShowAddMoneyButtons);
        TestRenderScale = RemoteSettings.GetFloat("TestRenderScale", TestRenderScale);
        TutorSkip   =   RemoteSettings.GetBool("TutorSkip", TutorSkip);
    }
}
