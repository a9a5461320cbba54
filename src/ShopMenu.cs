/*
 * Holds the inspector references for the shop screen and has no logic of its own. It keeps four
 * coin buttons and three fuel buttons, and price, revenue and discount labels for six gold offers.
 * It also keeps price and revenue labels for coins and fuel, and the icons used on the buy-fuel
 * view. Other code must fill these in.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopMenu : MonoBehaviour {


    public Button Coins_0Button;
    public Button Coins_1Button;
    public Button Coins_2Button;
    public Button Coins_3Button;

	public Button Fuel_1Button;
	public Button Fuel_2Button;
	public Button Fuel_3Button;


	public Text Gold1Price;
	public Text Gold1Revenue;
	public Text Gold1Discount;

	public Text Gold2Price;
	public Text Gold2Revenue;
	public Text Gold2Discount;


	public Text Gold3Price;
	public Text Gold3Revenue;
	public Text Gold3Discount;

	public Text Gold4Price;
	public Text Gold4Revenue;
	public Text Gold4Discount;

	public Text Gold5Price;
	public Text Gold5Revenue;
	public Text Gold5Discount;

	public Text Gold6Price;
	public Text Gold6Revenue;
	public Text Gold6Discount;


	/// <summary>
	/// Coin offer 0 has a price label and a button text label but no revenue label, unlike offers 1
	/// to 3.
	/// </summary>
	public Text Coins0Price;
    public Text Coins_0ButtonText;

    public Text Coins1Price;
	public Text Coins1Revenue;

	public Text Coins2Price;
	public Text Coins2Revenue;

	public Text Coins3Price;
    public Text Coins3Revenue;


    public Text Fuel1Price;
	public Text Fuel1Revenue;


	public Text Fuel2Price;
    public Text Fuel2Revenue;


	public Text Fuel3Price;
	public Text Fuel3Revenue;

    /// <summary>
    /// The coin and gold icons and the three canister icons are separate images.
    /// </summary>
    public Image BuyFuelIconCoins;
    public Image BuyFuelIconGold;

    public Image BuyFuelIconCanster1;
    public Image BuyFuelIconCanster2;
    public Image BuyFuelIconCanster3;



	

}
