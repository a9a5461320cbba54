/*
 * When the component starts, it looks up the localized text for the Language key through
 * LocalizationData.
 */
using UnityEngine;
using AutoLocalization;
using UnityEngine.UI;

public class SetTextOnAwake : MonoBehaviour
{
    Text text;
    public int TextID = 1;
    public string NameTextID;
    public string Text;

    void Start()
    {
        AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.Language);
    
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
