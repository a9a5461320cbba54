/*
 * A component whose Start method does nothing.
 */
using UnityEngine;

public class LevelManager_SetStarsOnEnable : MonoBehaviour
{
    void Start()
    {
    }
}
