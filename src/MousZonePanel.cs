/*
 * Holds one static flag, MouseZone, that MoveUp sets and that Awake, OnEnable, OnDisable and
 * NoMove clear, so other scripts can read it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MousZonePanel : MonoBehaviour {
    public static bool MouseZone;

    void Awake()
    {
        NoMove();
    }

    void OnEnable()
    {
        NoMove();
    }

    void OnDisable()
    {
        NoMove();
    }

    public void MoveUp()
    {
        MouseZone = true;

    }

    public void NoMove()
    {
        MouseZone = false;

    }
}
