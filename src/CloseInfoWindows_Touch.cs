/*
 * Closes the open Open_UnlockedLevel popup when the player taps. It finds every such popup when
 * enabled. Each frame it treats one whose X scale is above 0.1 as open and asks it to close on a
 * SwipeControl tap. The popup is not closed if it has onClicked set, or if another script set
 * NoCloseWindows.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic; 

public class CloseInfoWindows_Touch : MonoBehaviour
{
    /// <summary>
    /// Suppresses closing for one frame only, because Update clears it after every check.
    /// </summary>
    public static bool NoCloseWindows = false;

    public  GameObject WindowsClose;

    public List<GameObject> All_WindowsClose;

    private UI_OpenAnimation _UI_OpenAnimation;
    private Open_UnlockedLevel[] _Open_UnlockedLevels;

    private EventSystem _EventSystem;
    private void Start()
    {

        All_WindowsClose = new List<GameObject>();
        _Open_UnlockedLevels = GameObject.FindObjectsOfType(typeof(Open_UnlockedLevel)) as Open_UnlockedLevel[];

        for (int i = 0; i < _Open_UnlockedLevels.Length; i++)
        {
           
            All_WindowsClose.Add(_Open_UnlockedLevels[i].gameObject);
        }
        _EventSystem = GameObject.FindObjectOfType(typeof(EventSystem)) as EventSystem;
    }
    void OnEnable()
    {
        // On first activation this list is built twice, from here and from Unity's own Start call;
        // it is recreated each time, so no entries repeat.
        Start();
    }
    void Update()
    {
        // If several popups are open, the last one in the list wins.
        for (int i = 0; i < All_WindowsClose.Count; i++)
        {
            if (All_WindowsClose[i].GetComponent<RectTransform>().localScale.x > 0.1f)
            {
                WindowsClose = All_WindowsClose[i];
            }

        }


        if (SwipeControl.Touch_Tap && !NoCloseWindows)
        {

           

            if (WindowsClose != null)
            {
                if (WindowsClose.GetComponent<Open_UnlockedLevel>() != null)
                {
                    if (!WindowsClose.GetComponent<Open_UnlockedLevel>().onClicked)
                    {
                        WindowsClose.GetComponent<Open_UnlockedLevel>().UIClose();
                    }
                }
            }

        }

        NoCloseWindows = false;

        // Once the tracked popup shrinks to 0.1 or below, the reference is dropped so later taps
        // ignore it.
        if (WindowsClose != null)
        {
            if (WindowsClose.transform.localScale.x <= 0.1f)
            {
                WindowsClose = null;
            }

        }

    }
}
