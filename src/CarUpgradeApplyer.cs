/*
 * Scales a car's engine, grip and brake values by the upgrade levels stored for it. Awake loads
 * the levels into CarUpgrade's statics, records the unscaled Drivetrain and Axles values, and
 * applies factors from CarUpgrade.Stages at once and again after one second. Each pass multiplies
 * the recorded base values, so repeated passes do not compound. When the Arcader preference is 1
 * it also enables the Arcader component after one second.
 */
using UnityEngine;

public class CarUpgradeApplyer : MonoBehaviour {
	public _TargetCarID TargetCar;
	string CarCongif;
	char ch;
	int xFeature;
	int Acceleration;
	int Grip;
	int Brake;
	int FuelTank;
	public bool ArcadeMode;
	float StartxFeature;
	float StartAcceleration;
	float StartAccelerationTorque;
	float StartfrontAxleGrip;
	float StartrearAxleGrip;
	/// <summary>
	/// Sized for three entries while the loops run over otherAxles, so the Axles component must
	/// have no more than three other axles.
	/// </summary>
	float[] StartotherAxlesGrip = new float[3];
	float StartfrontAxleBrake; 
	float StartrearAxleBrake;  
	float[] StartotherAxlesBrake = new float[3];

	//Car Name in CAR UPGRADE LIST
	public enum _TargetCarID
	{
		Taxi = 0,
		Ambulance = 1,
		Bus = 2,
		Fire_Truck = 3,
		Tow_Truck = 4,
		Pizza = 5,
		FreeRide = 6,
		Truck = 7
	}

	void Awake (){

		// A missing preference is stored as 1, so arcade mode is on unless the value has been set
		// to something else.
		if (!PlayerPrefs.HasKey ("Arcader"))
		{
			PlayerPrefs.SetInt ("Arcader", 1);
		}

		if (PlayerPrefs.GetInt ("Arcader") == 1)
		{
			Invoke ("Arcader", 1);
			ArcadeMode = true;
		}

		// Chooses the PlayerPrefs key suffix and Data.CarName from the target; Pizza shares Taxi's
		// levels and Truck shares Fire_Truck's.
		switch(TargetCar){
		case _TargetCarID.Taxi :
			CarUpgrade.ReadCarUpgradeConfig (_TargetCarID.Taxi.ToString());
			Data.CarName = _TargetCarID.Taxi.ToString();
			break;
		case _TargetCarID.Bus :
			CarUpgrade.ReadCarUpgradeConfig (_TargetCarID.Bus.ToString());
			Data.CarName = _TargetCarID.Bus.ToString();
			break;
		case _TargetCarID.Fire_Truck :
			CarUpgrade.ReadCarUpgradeConfig (_TargetCarID.Fire_Truck.ToString());
			Data.CarName = _TargetCarID.Fire_Truck.ToString();

			break;
		case _TargetCarID.Tow_Truck :
			CarUpgrade.ReadCarUpgradeConfig (_TargetCarID.Tow_Truck.ToString());
			Data.CarName = _TargetCarID.Tow_Truck.ToString();
			break;
		case _TargetCarID.Ambulance :
			CarUpgrade.ReadCarUpgradeConfig (_TargetCarID.Ambulance.ToString());
			Data.CarName = _TargetCarID.Ambulance.ToString();
			break;
		case _TargetCarID.Pizza :
			CarUpgrade.ReadCarUpgradeConfig (_TargetCarID.Taxi.ToString());
			Data.CarName = _TargetCarID.Taxi.ToString();
			break;
		case _TargetCarID.FreeRide :
			CarUpgrade.ReadCarUpgradeConfig (_TargetCarID.FreeRide.ToString());
			Data.CarName = _TargetCarID.FreeRide.ToString();
			break;
		case _TargetCarID.Truck :
			CarUpgrade.ReadCarUpgradeConfig (_TargetCarID.Fire_Truck.ToString());
			Data.CarName = _TargetCarID.Fire_Truck.ToString();
			break;

		}

		// Base values are read before any scaling so every apply starts from them.
		StartAcceleration = GetComponent<Drivetrain>().maxPower;
		StartAccelerationTorque = GetComponent<Drivetrain>().maxTorque;

		StartfrontAxleGrip = GetComponent<Axles>().frontAxle.sidewaysGripFactor;
		StartrearAxleGrip = GetComponent<Axles>().rearAxle.sidewaysGripFactor;
		for (int i=0; i<GetComponent<Axles>().otherAxles.Length; i++)
		{
			StartotherAxlesGrip[i] = GetComponent<Axles>().otherAxles[i].sidewaysGripFactor;
		}
		StartfrontAxleBrake = GetComponent<Axles>().frontAxle.brakeFrictionTorque;
		StartrearAxleBrake = GetComponent<Axles>().rearAxle.brakeFrictionTorque;
		for (int i=0; i<GetComponent<Axles>().otherAxles.Length; i++)
		{
			StartotherAxlesBrake[i] = GetComponent<Axles>().otherAxles[i].brakeFrictionTorque;
		}

		ApplyTupicalConfig();
		// Reapplies one second later with whatever CarUpgrade's statics hold then.
		Invoke("ApplyConfig", 1f);
	}

	/// <summary>
	/// The float level is truncated to an index, so it must lie within 0..10.
	/// </summary>
	float GetUpgradeFactor (float Stage)
	{
		return CarUpgrade.Stages[(int)Stage];
	}

	void ApplyTupicalConfig (){

		GetComponent<Drivetrain>().maxPower = StartAcceleration * GetUpgradeFactor(CarUpgrade.Acceleration); 
		// Torque gets one seventh of the power boost: at Acceleration 7 the factor is 1.7, so
		// maxPower becomes 1.7 times its base and maxTorque base plus base times 0.7/7, that is
		// 1.1 times.
		GetComponent<Drivetrain>().maxTorque = StartAccelerationTorque + ((StartAccelerationTorque*(GetUpgradeFactor(CarUpgrade.Acceleration)-1))/7);


		GetComponent<Axles>().frontAxle.sidewaysGripFactor = StartfrontAxleGrip * GetUpgradeFactor(CarUpgrade.Grip);
		GetComponent<Axles>().rearAxle.sidewaysGripFactor = StartrearAxleGrip * GetUpgradeFactor(CarUpgrade.Grip);
		for (int i=0; i<GetComponent<Axles>().otherAxles.Length; i++)
		{
			GetComponent<Axles>().otherAxles[i].sidewaysGripFactor = StartotherAxlesGrip[i] * GetUpgradeFactor(CarUpgrade.Grip);
		}
		GetComponent<Axles>().frontAxle.brakeFrictionTorque = StartfrontAxleBrake * GetUpgradeFactor(CarUpgrade.Brake);
		GetComponent<Axles>().rearAxle.brakeFrictionTorque = StartrearAxleBrake * GetUpgradeFactor(CarUpgrade.Brake);
		for (int i=0; i<GetComponent<Axles>().otherAxles.Length; i++)
		{
			GetComponent<Axles>().otherAxles[i].brakeFrictionTorque = StartotherAxlesBrake[i] * GetUpgradeFactor(CarUpgrade.Brake);
		}
	}

	void ApplyConfig (){
		ApplyTupicalConfig();
	}

	void Arcader (){
		GetComponent<Arcader>().enabled = true;
	}
}
