/*
 * Slides this object back and forth along local x, one unit per frame from its start; offset and
 * direction are static, so all instances share and step them.
 */
using UnityEngine;

public class LevelManager_ArrowAnim : MonoBehaviour {
    GameObject Arrow;
    float StartPosX;
    float ButtonOffset = 25f;
    float ButtonMoveSpeed = 1f;

    public static bool GoRevers;
    public static float postion;

    void Start()
    {
        Arrow = gameObject;
        StartPosX = Arrow.transform.localPosition.x;
        GoRevers = false;
    }


    void Update()
    {
        // Bounds are checked before the step, so the applied offset runs from -1 up to 26 and
        // back.
        if(postion < 0)
        {
            GoRevers = false;
        }
        if (postion > ButtonOffset)
        {
            GoRevers = true;
        }

        if (GoRevers == false)
        {
            postion++;
        }
        else {
            postion--;
        }
        Arrow.transform.localPosition = new Vector3(StartPosX + postion, Arrow.transform.localPosition.y, Arrow.transform.localPosition.z);

    }
}
