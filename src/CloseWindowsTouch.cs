/*
 * Reacts to each touch that begins and, if a confirm window is set, closes it through its
 * UI_OpenAnimation. Touches count as outside only when they are not over a UI element and the
 * EventSystem has no selected object. An outside touch calls CloseWindows when the confirm window
 * is already collapsed (X scale 0.1 or below). Otherwise it closes the confirm window. With a
 * confirm window assigned, touches on the UI also close it. Without one, only outside touches act.
 */
using UnityEngine;

using UnityEngine.EventSystems;
public class CloseWindowsTouch : MonoBehaviour
{
    public GameObject WindowsClose;
    public GameObject ConfirmWindows;
    private UI_OpenAnimation _UI_OpenAnimation;
	
	private EventSystem _EventSystem;
    void Start()
    {
        if (ConfirmWindows != null)
        {
            _UI_OpenAnimation = ConfirmWindows.GetComponent<UI_OpenAnimation>();
        }
		
		_EventSystem = GameObject.FindObjectOfType(typeof(EventSystem)) as EventSystem;
    }
    void OnEnable()
    {
        // Rerunning Start on enable refreshes the cached animation and EventSystem each time the
        // object is shown.
        Start();
    }
    void Update()
    {
      if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    if (ConfirmWindows != null)
                    {
                        if (!_EventSystem.IsPointerOverGameObject(touch.fingerId) && _EventSystem.currentSelectedGameObject == null)
                        {
                            if(ConfirmWindows.transform.localScale.x <= 0.1f)
                            {
                                CloseWindows();
                            }
                            else
                            {
                                _UI_OpenAnimation.UIClose();
                            }
                        }
                        else
                        {
                            _UI_OpenAnimation.UIClose();
                        }
                    }
                    else
                    {
                        if (!_EventSystem.IsPointerOverGameObject(touch.fingerId) && _EventSystem.currentSelectedGameObject == null)
                        {
                            CloseWindows();
                        }
                    }
                }
            }
        }
    }
    public void CloseWindows()
    {
    }
}
