/*
 * Tracks the selected control-options page, clamped to 0..2. Swipes or button calls step it, and
 * the next and previous arrows are hidden at the ends. Start reads the page from PlayerPrefs into
 * both this field and Data._dTouch_Control.
 */
using UnityEngine;

public class Options_PageButtonsSwitch : MonoBehaviour
{
	public SwipeControl swipeControl;
    public GameObject PageNext_icon;
    public GameObject PagePrev_icon;
	int Parametr;
	

	public void Start()
	{
		
		Parametr = Data._dTouch_Control = PlayerPrefs.GetInt("OptionsMenuSelect_Control",0);
		
		Save ();
	}

	
	void OnEnable()
	{
		Start();
		
	}

	
	void Update()
	{
		if (swipeControl.SwipeLeft)
		{
			Next();
		}
		if (swipeControl.SwipeRight)
		{
			Prev();
		}
	}

	public void Next()
	{
		Parametr ++;
	
		Save ();

	}
	public void Prev()
	{
		Parametr --;

		Save ();
	}
	
	public void Save()
	{

		// Clamps out-of-range steps. For example, Next at page 2 makes 3, which is set back to 2,
		// and the next arrow stays hidden.
		if(Parametr >= 2)
		{
			Parametr = 2;
            PageNext_icon.SetActive(false);
        }
        else
        {
            PageNext_icon.SetActive(true);
        }
		
		if(Parametr <= 0)
		{
			Parametr = 0;
            PagePrev_icon.SetActive(false);
        }
        else
        {
            PagePrev_icon.SetActive(true);
        }

    }
	
}
