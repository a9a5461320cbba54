/*
 * Controls one unlock popup through the Animator's "Open" bool. Start and OnEnable reset it to
 * closed, with the unlock and no buttons shown and both fuel buttons hidden. The onClicked flag is
 * set and cleared from outside, and CloseInfoWindows_Touch reads it to avoid closing the popup on
 * a tap.
 */
using UnityEngine;
using UnityEngine.UI;


public class Open_UnlockedLevel : MonoBehaviour {


    public Animator UI_Menu;
    public Text MenuText;
    public GameObject Unlock_button;
    public GameObject No_button;
    public GameObject Fuel_button_No;
    public GameObject BuyFuel_button_Yes;
    public bool onClicked;

	public void Start () {

        UI_Menu.SetBool("Open", false);
        Unlock_button.SetActive(true);
        No_button.SetActive(true);
        Fuel_button_No.SetActive(false);
        BuyFuel_button_Yes.SetActive(false);
    }
	void OnEnable()
	{
		UI_Menu.SetBool("Open", false);
		Unlock_button.SetActive(true);
		No_button.SetActive(true);
		Fuel_button_No.SetActive(false);
		BuyFuel_button_Yes.SetActive(false);
	}

    public void UIOpen()
    {
        UI_Menu.SetBool("Open", true);
    }
	public void UIClose()
	{
		UI_Menu.SetBool("Open", false);
	}

    public void UnlockedLevel()
   {
       
		// Both UnlockedLevel and Open_BuyFuel only close the popup.
		UIClose();      

   }

    public void Open_BuyFuel()
    {
        

		UIClose();
    }

    void FixedUpdate()
    {
    }

    public void onClick()
    {
        onClicked = true;
    }
    public void offClick()
    {
        onClicked = false;
    }
}
