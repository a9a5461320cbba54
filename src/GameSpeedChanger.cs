/*
 * Steps Time.timeScale by a factor of 1.5 from the = and - keys or from the public PlusTime and
 * MinusTime, which can be bound to button clicks; Start resets the scale to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSpeedChanger : MonoBehaviour
{

    public Button Plus;
    public Button Minus;

    void Start()
    {
        Time.timeScale = 1f;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Equals))
        {
            Time.timeScale = Time.timeScale * 1.5f;
        }

        if (Input.GetKeyDown(KeyCode.Minus))
        {
            Time.timeScale = Time.timeScale / 1.5f;
        }
    }

    // Две публичные функции для быстрого изменения скорости
    public void PlusTime()
    {
        Time.timeScale = Time.timeScale * 1.5f;
    }

    public void MinusTime()
    {
        Time.timeScale = Time.timeScale / 1.5f;
    }

}
