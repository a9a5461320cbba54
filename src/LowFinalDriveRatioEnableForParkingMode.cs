/// <summary>
/// Turns on Data.LowFinalDriveRatioEnable when this component wakes and never turns it off.
/// </summary>
public class LowFinalDriveRatioEnableForParkingMode : UnityEngine.MonoBehaviour {
	void Awake () {
		Data.LowFinalDriveRatioEnable=true;
    }
}
