/*
 * Pauses and resumes the game through a Toggle or the Escape key: the pause menu is swapped in for
 * the game UI and controls, and time and audio are silenced.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    //UI, которые будут отключены при вкл. паузы и обратно
    public GameObject MenuPause;
    public GameObject GameUI;
    public GameObject Control;

    public Toggle m_MenuToggle;

    bool m_Paused;                        
    float m_TimeScaleRef = 1f;                        

    float m_MusicVolume;
    float m_SoundEffects;
    float m_VolumeRef = 1f;


    void Awake()
    {
        m_MenuToggle = GetComponent<Toggle>();
        m_Paused = false;
        m_MenuToggle.isOn = false;
    }

    //Это методы будут привязаны к кнопкам Toccle, которые находятся на всех UI кнопках, которые должны будут открывать меню паузы
    public void MenuOn()
    {
        MenuPause.SetActive(true);
        GameUI.SetActive(false);
        Control.SetActive(false);
        m_TimeScaleRef = Time.timeScale;
        // The time scale in effect is saved first, so MenuOff can put it back.
        Time.timeScale = 0.0000001f;

        //Сохраняем текущую громкость
        m_MusicVolume = Data.MusicVolume;
        m_SoundEffects = Data.SoundEffects;
        // MenuOff restores these saved levels. It relies on MenuOn having run first, or it
        // restores the field defaults, with music and effects at 0.
        m_VolumeRef = AudioListener.volume;

        Data.MusicVolume = 0;
        Data.SoundEffects = 0;
        AudioListener.volume = 0;

        m_Paused = true;
    }

    public void MenuOff()
    {
        MenuPause.SetActive(false);
        GameUI.SetActive(true);
        Control.SetActive(true);
        Time.timeScale = m_TimeScaleRef;

        //Вкл звук
        Data.MusicVolume = m_MusicVolume;
        Data.SoundEffects = m_SoundEffects;
        AudioListener.volume = m_VolumeRef;

        m_Paused = false;
        m_MenuToggle.isOn = false;
    }

    public void OnMenuStatusChange()
    {

        // The m_Paused checks keep MenuOn from running twice, which would overwrite the saved
        // volumes and time scale with the zeroed values.
        if (m_MenuToggle.isOn == true && m_Paused == false)
        {
            MenuOn();
        }
        if (m_MenuToggle.isOn == false && m_Paused == true)
        {
            MenuOff();
        }
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape flips the toggle and applies it directly; if the toggle's change event also
            // calls this method, the m_Paused check makes that second call do nothing.
            m_MenuToggle.isOn = !m_MenuToggle.isOn;
            OnMenuStatusChange();
        }
    }

}
