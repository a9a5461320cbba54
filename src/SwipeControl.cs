/*
 * Turns the first touch on screen into swipe and tap flags that each last one frame. Update clears
 * the flags every frame, records where the touch began and tracks its offset while it moves. On
 * release it passes the final offset to Swipe, which picks one direction or a screen tap and then
 * calls Reset to end the drag. Touch_Tap is static, so other code can read it without a reference
 * to this component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SwipeControl : MonoBehaviour
{
    private EventSystem _EventSystem;
    private bool tap, isDraging, swipeLeft, swipeRight, swipeUp, swipeDown;
    private Vector2 startTouch, swipeDelta;
    public static LevelManager_ModeLevelGroupsButtons _LevelManager_ModeLevelGroupsButtons { get; private set; }
    public Vector2 StartTouch { get { return startTouch; } }
    public Vector2 SwipeDelta { get { return swipeDelta; } }
    public bool Tap { get { return tap; } }
    public bool IsDraging { get { return isDraging; } }
    public bool SwipeLeft { get { return swipeLeft; } }
    public bool SwipeRight { get { return swipeRight; } }
    public bool SwipeUp { get { return swipeUp; } }
    public bool SwipeDown { get { return swipeDown; } }


    public static bool Touch_Tap;

    /// <summary>
    /// A release farther than this from its start point, in touch position units, counts as a
    /// swipe. A shorter release can only become a tap.
    /// </summary>
    public int swipeDelta_Magnitude = 125;

    void Start()
    {
        _EventSystem = Object.FindObjectOfType(typeof(EventSystem)) as EventSystem;

    }

    void OnDisable()
    {
        Touch_Tap = false;

        // Clearing the flags and calling Reset means a touch cut off by disabling leaves no stale
        // swipe. It also means a later Moved or Ended phase cannot finish that old drag.
        tap = Touch_Tap = swipeLeft = swipeRight = swipeUp = swipeDown = false;

        Reset();
    }

    // Update is called once per frame
    void Update()
    {
     

        // Each flag is set in a single Update and cleared at the start of the next one, so readers
        // see it for one frame only.
        tap = Touch_Tap = swipeLeft = swipeRight =  swipeUp = swipeDown = false;
      
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                tap = isDraging = true;
                // Moved and Ended are only acted on after a Began has set isDraging, so a touch
                // already in progress when tracking starts is ignored.
                startTouch = Input.touches[0].position;
            }

            else if (Input.GetTouch(0).phase == TouchPhase.Moved && isDraging)
            {
                swipeDelta = Input.touches[0].position - startTouch;
            }

            else if (Input.GetTouch(0).phase == TouchPhase.Ended && isDraging)
            {
                swipeDelta = Input.touches[0].position - startTouch;
                Swipe();
            }
        }
    }

    void Swipe()
    {
        Touch_Tap = false;

        // For example, a release offset of (-200, 50) has a length of about 206, which is over
        // 125. x dominates and is negative, so swipeLeft is set. An offset of (60, 80) has a
        // length of 100, so it falls to the tap check.
        if (swipeDelta.magnitude > swipeDelta_Magnitude)
        {
            float x = SwipeDelta.x;
            float y = SwipeDelta.y;

            // When |x| equals |y|, neither branch matches and no direction is set.
            if (Mathf.Abs(x) > Mathf.Abs(y))
            {
                // Left or right
                if (x < 0)
                {
                    // Left
                    swipeLeft = true;
                }
                else
                {
                    // Right
                    swipeRight = true;
                }
            }
            else if (Mathf.Abs(x) < Mathf.Abs(y))
            {
                // Down or up
                if (y < 0)
                {
                    // Down
                    swipeDown = true;
                }
                else
                {
                    // Up
                    swipeUp = true;
                }
            }
        }
        else if (!_EventSystem.IsPointerOverGameObject(Input.GetTouch(0).fingerId) && _EventSystem.currentSelectedGameObject == null)
        {
            // A short release counts as a screen tap only when it is not over a UI object and
            // nothing is selected in the EventSystem, so UI presses do not also fire it.
            Touch_Tap = true;
        }
        Reset();

    }

    void Reset()
    {
        startTouch = swipeDelta = Vector2.zero;
        isDraging = false;
    }
}
