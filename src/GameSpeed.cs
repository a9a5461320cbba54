/*
 * Keyboard control of game speed: P resets Time.timeScale to 1, '=' multiplies it by 1.5, '-'
 * divides it by 1.5, and speed mirrors the result.
 */
using UnityEngine;

public class GameSpeed : MonoBehaviour
{
    public float speed;

    void Start()
    {
        Time.timeScale = 1f;
    }

    void Update()
    {
        if (Input.GetKeyDown (KeyCode.P))
        {
            Time.timeScale = 1f;
        }

        if (Input.GetKeyDown("="))
        {
            Time.timeScale = Time.timeScale * 1.5f;
        }

        if (Input.GetKeyDown("-"))
        {
            Time.timeScale = Time.timeScale / 1.5f;
        }

        // 5.0625 is 1.5 to the fourth power, reached by four presses from 1.
        if (Time.timeScale > 5.0625f)
        {
            Time.timeScale = 5.0625f;
        }

        speed = Time.timeScale;
    }
}
