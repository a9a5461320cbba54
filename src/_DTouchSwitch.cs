/*
 * Drives an on/off option for pressure-touch controls in a settings UI. Start shows the option
 * when the device reports pressure support or Show_3DTouch is set, loads the stored value from
 * PlayerPrefs and writes it back through Save. Otherwise it forces the setting off, hides the row
 * and moves OtheControlSwitch up to the hidden row's height. Next and Prev step the value, and
 * Save keeps it in 0 to 1, stores it in Data and PlayerPrefs, and updates the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class _DTouchSwitch : MonoBehaviour {
    public bool Show_3DTouch;

    public RectTransform _DTouchSupported;

    public RectTransform OtheControlSwitch;

    public int Parametr = 0;
    public Text text;

    private _dTouchControll dTouchControll;

    public void Start()
    {
        if (Input.touchPressureSupported || Show_3DTouch)
        {
            dTouchControll = FindObjectOfType(typeof(_dTouchControll)) as _dTouchControll;

            _DTouchSupported.gameObject.SetActive(true);
            Parametr = Data._dTouch_Control = PlayerPrefs.GetInt("3dTouch_Control", 0);
            Save();
        }
      else
        {
            Data._dTouch_Control = 0;
            _DTouchSupported.gameObject.SetActive(false);
            OtheControlSwitch.localPosition = new Vector3(OtheControlSwitch.localPosition.x, _DTouchSupported.localPosition.y, OtheControlSwitch.localPosition.z);
        }

    }

    void OnEnable()
    {
        // Reruns setup each time the object is enabled. On first activation Unity calls OnEnable
        // before Start, so the body runs twice.
        Start();
    }

    public void Next()
    {
        Parametr++;
            

        Save();
    }

    public void Prev()
    {
        Parametr--;
        

        Save();
    }

    public void Save()
    {
        // Wraps instead of clamping: Next from 1 gives 2, stored as 0; Prev from 0 gives -1,
        // stored as 1.
        if (Parametr > 1)
        {
            Parametr = 0;
        }

        if (Parametr < 0)
        {
            Parametr = 1;
        }
        Data._dTouch_Control = Parametr;
        PlayerPrefs.SetInt("3dTouch_Control", Parametr);


        if (Parametr == 0)
        {
            text.text = TextLocalizerFunctions.GetText("OFF");
        }
        else
        {
            text.text = TextLocalizerFunctions.GetText("ON");
            // When switched on, any existing _dTouchControll has its Start called again so it
            // redoes its setup.
            dTouchControll = FindObjectOfType(typeof(_dTouchControll)) as _dTouchControll;
            if (dTouchControll != null)
            {
                dTouchControll.Start();
            }
        }
    }

}
