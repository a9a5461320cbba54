/*
 * Logs a fixed error-level message whenever Debug_ is called.
 */
using UnityEngine;

public class testDebug : MonoBehaviour
{
    public void Debug_()
    {
        Debug.LogError("Buton ");
    }
}
