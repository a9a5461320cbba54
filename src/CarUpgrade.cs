/*
 * Drives a four-button upgrade screen. It loads per-group upgrade levels from a five-character
 * PlayerPrefs string into static fields, maps touches in four quarter-width strips at the top of
 * the screen to the four stats, and writes the string back. Update treats the first touch as a tap
 * or a long press, judged by pressure above 3 or by a stationary hold of 0.3 seconds. A long press
 * opens the info panel for the touched quarter, and a quick release goes through TouchRectUpgrade.
 * The static levels are shared with CarUpgradeApplyer and UpgradeBoard_Canvas, which reads them
 * when Start calls CheckImages after reloading.
 */
using UnityEngine;
using UnityEngine.UI;


public class CarUpgrade : MonoBehaviour
{
	public GameObject ConfirmWindows;
	public UpgradeBoard_Canvas _UpgradeBoard_Canvas;
	public Color DisableColor;
	public Color NoMoneyColor;
	public Color TextColorEnable;
	public Image AccUpImage;
	public Text AccUpButtonName;
	public Text AccelerationUpgradeText;
	public Image GripUpImage;
	public Text GripUpButtonName;
	public Text GripUpgradeText;
	public Image BrakeUpImage;
	public Text BrakeUpButtonName;
	public Text BrakeUpgradeText;
	public Image FuelUpImage;
	public Text FuelUpButtonName;
	public Text FuelTankUpgradeText;
	bool AccUpLockBool = false;
	bool GripUpLockBool = false;
	bool BrakeUpLockBool = false;
	bool FuelUpLockBool = false;
	public Animator InfoAccUpAnimator;
	public Animator InfoGripUpAnimator;
	public Animator InfoBrakeUpAnimator;
	public Animator InfoFuelUpAnimator;
	Animator AccUpAnimator;
	Animator GripUpAnimator;
	Animator BrakeUpAnimator;
	Animator FuelUpAnimator;


	Rect TouchAccUpRect;
	Rect TouchGripUpRect;
	Rect TouchBrakeUpRect;
	Rect TouchFuelUpRect;

	public int xFeatureUpgradeLevel;
	public int AccelerationUpgradeLevel;
	public int GripUpgradeLevel;
	public int BrakeUpgradeLevel;
	public int FuelTankUpgradeLevel;
	/// <summary>
	/// Five characters, one per stat in the order xFeature, Acceleration, Grip, Brake, FuelTank; a
	/// digit is the level and 'x' is level 10.
	/// </summary>
	public static string CarCongif;
	/// <summary>
	/// Levels decoded from CarCongif; being static, other components read the most recently loaded
	/// levels without a reference to this screen.
	/// </summary>
	public static int xFeature;
	public static int Acceleration;
	public static int Grip;
	public static int Brake;
	public static int FuelTank;
	int StartCoins;
	/// <summary>
	/// Prefix of the PlayerPrefs key; the group or car name is appended, so each one keeps its own
	/// string.
	/// </summary>
	public static string ConfigName = "CarConfig_";
	/// <summary>
	/// Factor for each level 0..10, growing by 0.1 per level: index 3 gives 1.3 and index 10 gives
	/// 2.
	/// </summary>
	public static float[] Stages = new float[]{ 1f, 1.1f , 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 1.9f, 2f };
	int xFeatureCost = 20;
	public static string SelectedCar;
	bool PressureSupported;
	float S_height;
	float S_width = 0.25f;
	public static char ch;
	/// <summary>
	/// Pressure sampled on the last Began or Stationary frame; Ended does not resample it, so the
	/// release decision uses this value.
	/// </summary>
	float touchpress;
	/// <summary>
	/// Set to 1 once the info panel has opened during the current touch, so it is not reopened on
	/// every frame.
	/// </summary>
	int oneOpenInfoMenu;
	/// <summary>
	/// Seconds the touch has stayed stationary; only Stationary frames add to it.
	/// </summary>
	float time;
	/// <summary>
	/// Stat chosen by the last tap (1 Acceleration, 2 Grip, 3 Brake, 4 FuelTank), kept for
	/// UpgradeWindows; 0 means none.
	/// </summary>
	int UpgradeIndex;
	bool Upgrade;

	/// <summary>
	/// Rebuilds the screen each time: localized labels, touch areas sized from the current screen,
	/// animator references, levels from PlayerPrefs and the level images. Unity also calls Start
	/// after the first OnEnable, so the first activation runs it twice, and SetConfigString calls
	/// it after every save to refresh the display.
	/// </summary>
	void Start ()
	{
		AccUpButtonName.text = TextLocalizerFunctions.GetText("ENGINE");
		GripUpButtonName.text = TextLocalizerFunctions.GetText("GRIP");
		BrakeUpButtonName.text = TextLocalizerFunctions.GetText("BRAKE");
		FuelUpButtonName.text = TextLocalizerFunctions.GetText("TANK");
		S_width = 0.25f;
		// Screen.height and Screen.width are ints, so their ratio is truncated before scaling:
		// 1080 wide by 1920 high gives 1 and a strip of 0.35 of the height, while 1920 by 1080
		// gives 0 and 0.2.
		S_height = (Screen.height / Screen.width) * 0.15f + 0.2f;

		// The four rects split the screen width into quarters, all in the strip along the top edge;
		// touch positions start at the bottom left, so the strip starts S_height below the top.
		TouchAccUpRect = new Rect(0f, Screen.height * (1f - S_height), Screen.width * S_width, Screen.height * S_height);
		TouchGripUpRect = new Rect(Screen.width / 4f, Screen.height * (1f - S_height), Screen.width * S_width, Screen.height * S_height);
		TouchBrakeUpRect = new Rect(Screen.width / 2f, Screen.height * (1f - S_height), Screen.width * S_width, Screen.height * S_height);
		TouchFuelUpRect = new Rect(Screen.width * 3 / 4f , Screen.height * (1f - S_height), Screen.width * S_width, Screen.height * S_height);

		AccUpAnimator = AccUpImage.gameObject.GetComponent<Animator>();
		GripUpAnimator = GripUpImage.gameObject.GetComponent<Animator>();
		BrakeUpAnimator = BrakeUpImage.gameObject.GetComponent<Animator>();
		FuelUpAnimator = FuelUpImage.gameObject.GetComponent<Animator>();

		// Both calls read the key ConfigName plus LevelManager_Data.SelectedGroups, so the statics
		// hold the selected group's levels before CheckImages reads them.
		ReadCarUpgradeConfig(LevelManager_Data.SelectedGroups);
		GetConfigString();
		Checkbuttons();
		_UpgradeBoard_Canvas.CheckImages();
		// Cached because Update chooses between the pressure path and the timer path on every
		// touch.
		PressureSupported = Input.touchPressureSupported;
	}

	void OnEnable()
	{	
		Start ();
	}

	void Update()
	{
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);

			switch (touch.phase)
			{
			case TouchPhase.Began:
				if(PressureSupported){
					touchpress = touch.pressure;

				}else{
					time = 0;
				}
				TouchRectRunAnimationImage(touch);
				oneOpenInfoMenu = 0;
				break;

			case TouchPhase.Stationary:
				if(PressureSupported){
					touchpress = touch.pressure;

					// Pressure above 3 counts as a hard press; on release the upgrade runs only if
					// the last sampled pressure is below 3.
					if(touchpress > 3f && oneOpenInfoMenu != 1){
						TouchRectOpenInfoMenu(touch);
						oneOpenInfoMenu = 1;
					}

				}else if(oneOpenInfoMenu != 1){
					time  += Time.deltaTime;
					// The timer is clamped at 0.3, above the 0.2 second tap limit in
					// CanceledTouch, so a hold that opened the info panel does not upgrade on
					// release.
					if(time >= 0.3f){
						TouchRectOpenInfoMenu(touch);
						oneOpenInfoMenu = 1;
						time = 0.3f;
					}
				}

				break;

			case TouchPhase.Ended:
					CanceledTouch(touch);
				break;
			case TouchPhase.Canceled:
					CanceledTouch(touch);
				break;
			}
		}
	}

	/// <summary>
	/// Runs for Ended and Canceled alike. A short touch (pressure below 3, or under 0.2 seconds
	/// stationary) goes to TouchRectUpgrade, while a hold between 0.2 and 0.3 seconds does neither.
	/// Afterwards the hold state is cleared, all info panels close and all four panels return to
	/// white.
	/// </summary>
	public void CanceledTouch(Touch touch)
	{
		if(PressureSupported){
			if(touchpress < 3f){
				TouchRectUpgrade(touch);
			}

		}else{

			if (time < 0.2f)
			{
				TouchRectUpgrade(touch);
			}
		}

		time = oneOpenInfoMenu =  0;

		InfoAccUpAnimator.SetBool("Open", false);
		InfoGripUpAnimator.SetBool("Open", false);
		InfoBrakeUpAnimator.SetBool("Open", false);
		InfoFuelUpAnimator.SetBool("Open", false);

		AccUpImage.color = FuelUpImage.color  = BrakeUpImage.color = GripUpImage.color = Color.white;
	}

	/// <summary>
	/// Tints the panel under the touch with DisableColor only when its lock flag is set;
	/// CanceledTouch restores white on release.
	/// </summary>
	public void TouchRectRunAnimationImage(Touch touch)
	{

		if (TouchAccUpRect.Contains(touch.position) && AccUpLockBool)
		{
			AccUpImage.color = DisableColor;
		}
		if (TouchGripUpRect.Contains(touch.position) && GripUpLockBool)
		{
			GripUpImage.color = DisableColor;
		}
		if (TouchBrakeUpRect.Contains(touch.position) && BrakeUpLockBool)
		{
			BrakeUpImage.color = DisableColor;
		}
		if (TouchFuelUpRect.Contains(touch.position) && FuelUpLockBool)
		{
			FuelUpImage.color = DisableColor;
		}

	}

	/// <summary>
	/// Sets Open on the info animator of each quarter containing the touch; CanceledTouch clears
	/// all four.
	/// </summary>
	public void TouchRectOpenInfoMenu(Touch touch)
	{
		if (TouchAccUpRect.Contains(touch.position))
		{
			InfoAccUpAnimator.SetBool("Open", true);
		}

		if (TouchGripUpRect.Contains(touch.position))
		{
			InfoGripUpAnimator.SetBool("Open", true);
		}

		if (TouchBrakeUpRect.Contains(touch.position))
		{
			InfoBrakeUpAnimator.SetBool("Open", true);
		}
		if (TouchFuelUpRect.Contains(touch.position))
		{
			InfoFuelUpAnimator.SetBool("Open", true);
		}
	}

	/// <summary>
	/// Reloads the levels first so the below-10 checks use the stored values; a stat already at 10
	/// ('x') ignores the tap. UpgradeIndex is recorded before the call so UpgradeWindows can repeat
	/// the chosen action.
	/// </summary>
	public void TouchRectUpgrade(Touch touch)
	{
		GetConfigString();

		if (TouchAccUpRect.Contains(touch.position) && Acceleration < 10)
			{
				UpgradeIndex = 1;
				AccelerationUpgrade();
			}

			if (TouchGripUpRect.Contains(touch.position) && Grip < 10)
			{
			UpgradeIndex = 2;
				GripUpgrade();
			}

			if (TouchBrakeUpRect.Contains(touch.position) && Brake < 10)
			{
			UpgradeIndex = 3;
				BrakeUpgrade();
			}

			if (TouchFuelUpRect.Contains(touch.position) && FuelTank < 10)
			{
			UpgradeIndex = 4;
			FuelTankUpgrade();
		}
	}



	/// <summary>
	/// Repeats the action recorded by the last TouchRectUpgrade, then clears UpgradeIndex, so a
	/// second call without a new tap does nothing.
	/// </summary>
	public void UpgradeWindows(){

		Upgrade = true;

		if(UpgradeIndex == 1){
			AccelerationUpgrade();
		}

		if(UpgradeIndex == 2){
			GripUpgrade();
		}

		if(UpgradeIndex == 3){
			BrakeUpgrade();
		}
		if(UpgradeIndex == 4){
			FuelTankUpgrade();
		}

		UpgradeIndex = 0;
	}


	public void xFeatureUpgrade()
	{
			GetConfigString();

		SetConfigString();
	}

	/// <summary>
	/// Reloads the levels and writes them back; SetConfigString then re-runs Start, which refreshes
	/// the screen. The other stat methods follow the same sequence.
	/// </summary>
	public void AccelerationUpgrade()
	{
			GetConfigString();
			SetConfigString();

	}

	public void GripUpgrade()
	{
			GetConfigString();
			SetConfigString();
		
	}

	public void BrakeUpgrade()
	{
				GetConfigString();
				SetConfigString();



	}



	public void FuelTankUpgrade()
	{
				GetConfigString();
				SetConfigString();


	}

	/// <summary>
	/// Only reloads the levels into the statics.
	/// </summary>
	void Checkbuttons()
	{
			GetConfigString ();
	}



	/// <summary>
	/// Decodes the selected group's string into the five statics; a missing key gives "00000", all
	/// levels 0. The local ch hides the static one, so CarUpgrade.ch is left unchanged. Each
	/// character must be a digit or 'x' and the string at least five long, or int.Parse or the
	/// indexing throws.
	/// </summary>
	void GetConfigString()
	{
		CarCongif = PlayerPrefs.GetString(ConfigName+LevelManager_Data.SelectedGroups, "00000");

		char ch = CarCongif[0];
		if (ch == 'x')
		{
			xFeature = 10;
		}
		else
		{
			xFeature = int.Parse(ch.ToString());
		}

		 ch = CarCongif[1];
		if (ch == 'x')
		{
			Acceleration = 10;
		}
		else
		{
			Acceleration = int.Parse(ch.ToString());
		}

		ch = CarCongif[2];
		if (ch == 'x')
		{
			Grip = 10;
		}
		else
		{
			Grip = int.Parse(ch.ToString());
		}
		ch = CarCongif[3];
		if (ch == 'x')
		{
			Brake = 10;
		}
		else
		{
			Brake = int.Parse(ch.ToString());
		}
		ch = CarCongif[4];
		if (ch == 'x')
		{
			FuelTank = 10;
		}
		else
		{
			FuelTank = int.Parse(ch.ToString());
		}
	}

	/// <summary>
	/// Encodes each level as one character, with 10 as 'x', so levels 0, 3, 10, 1, 0 become
	/// "03x10". Each level must stay within 0..10 to keep one character per stat. The string is
	/// saved under the selected group's key, then Start reloads and redraws.
	/// </summary>
	void SetConfigString()
	{
		string xFeatureSTR;
		string AccelerationSTR;
		string GripSTR;
		string BrakeSTR;
		string FuelTankSTR;

		if (xFeature == 10)
		{
			xFeatureSTR = "x";
		}
		else
		{
			xFeatureSTR = xFeature.ToString(); 
		}


		if (Acceleration == 10)
		{
			AccelerationSTR = "x";
		}
		else
		{
			AccelerationSTR = Acceleration.ToString(); 
		}

		if (Grip == 10)
		{
			GripSTR = "x";
		}
		else
		{
			GripSTR = Grip.ToString(); 
		}
		if (Brake == 10)
		{
			BrakeSTR = "x";
		}
		else
		{
			BrakeSTR = Brake.ToString(); 
		}
		if (FuelTank == 10)
		{
			FuelTankSTR = "x";
		}
		else
		{
			FuelTankSTR = FuelTank.ToString(); 
		}


		CarCongif = xFeatureSTR + AccelerationSTR + GripSTR + BrakeSTR + FuelTankSTR;
		PlayerPrefs.SetString(ConfigName+LevelManager_Data.SelectedGroups, CarCongif);

		Start();

	}

	/// <summary>
	/// Static counterpart of GetConfigString for any key suffix, so callers without an instance,
	/// such as CarUpgradeApplyer, can load a car's levels into the shared statics; the last decoded
	/// character stays in CarUpgrade.ch.
	/// </summary>
	public static void ReadCarUpgradeConfig(string CarName)
	{
		CarCongif = PlayerPrefs.GetString(ConfigName+CarName, "00000");

		ch = CarCongif[0];
		if (ch == 'x')
		{
			xFeature = 10;
		}
		else
		{
			xFeature = int.Parse(ch.ToString());
		}

		ch = CarCongif[1];
		if (ch == 'x')
		{
			Acceleration = 10;
		}
		else
		{
			Acceleration = int.Parse(ch.ToString());
		}

		ch = CarCongif[2];
		if (ch == 'x')
		{
			Grip = 10;
		}
		else
		{
			Grip = int.Parse(ch.ToString());
		}
		ch = CarCongif[3];
		if (ch == 'x')
		{
			Brake = 10;
		}
		else
		{
			Brake = int.Parse(ch.ToString());
		}
		ch = CarCongif[4];
		if (ch == 'x')
		{
			FuelTank = 10;
		}
		else
		{
			FuelTank = int.Parse(ch.ToString());
		}
	}

	/// <summary>
	/// Level 4 gives 1.4; a level outside 0..10 throws IndexOutOfRangeException.
	/// </summary>
	public float GetUpgradeStageFactor(int UpgaradeStage){
		// The factor for an upgrade level 0..10 comes from Stages.
		return Stages[UpgaradeStage];
	}
}
