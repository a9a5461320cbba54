/*
 * Draws four level bars from CarUpgrade's static levels. Every image is first set to DisableColor,
 * then the first N images of each bar, N being that stat's level, are shaded along a curve from
 * BottonEnableColor to TopEnableColor. The statics must be loaded before the call.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeBoard_Canvas : MonoBehaviour {

	public Color BottonEnableColor;
	public Color TopEnableColor;
	public Color DisableColor;
	public Image[] AccelerationUpgradeImages;
	public Image[] GripUpgradeImages;
	public Image[] BrakeUpgradeImages;
	public Image[] FuelTankUpgradeImages;

	public void CheckImages() {

		for (int i=0; i < AccelerationUpgradeImages.Length; i++){
			AccelerationUpgradeImages[i].color = DisableColor;
		}
		for (int i=0; i < GripUpgradeImages.Length; i++){
			GripUpgradeImages[i].color = DisableColor;
		}
		for (int i=0; i < BrakeUpgradeImages.Length; i++){
			BrakeUpgradeImages[i].color = DisableColor;
		}
		for (int i=0; i < FuelTankUpgradeImages.Length; i++){
			FuelTankUpgradeImages[i].color = DisableColor;
		}

		for (int i=0; i < CarUpgrade.Acceleration; i++){
			float E = i;
			float Ex = E/10;
			// Factor is i cubed over 500: i = 5 gives 0.25, i = 7 gives 0.686, and from i = 8 on
			// it passes 1, where Color.Lerp clamps it to TopEnableColor. Each array needs at least
			// as many images as the level, up to 10.
			float Factor = (E * (Ex*Ex)*2)/10;
			AccelerationUpgradeImages[i].color = Color.Lerp(BottonEnableColor, TopEnableColor, Factor);
		}
		for (int i=0; i < CarUpgrade.Grip; i++){
			float E = i;
			float Ex = E/10;
			float Factor = (E * (Ex*Ex)*2)/10;
			GripUpgradeImages[i].color = Color.Lerp(BottonEnableColor, TopEnableColor, Factor);
		}
		for (int i=0; i < CarUpgrade.Brake; i++){
			float E = i;
			float Ex = E/10;
			float Factor = (E * (Ex*Ex)*2)/10;
			BrakeUpgradeImages[i].color = Color.Lerp(BottonEnableColor, TopEnableColor, Factor);
		}
		for (int i=0; i < CarUpgrade.FuelTank; i++){
			float E = i;
			float Ex = E/10;
			float Factor = (E * (Ex*Ex)*2)/10;
			FuelTankUpgradeImages[i].color = Color.Lerp(BottonEnableColor, TopEnableColor, Factor);
		}
	}
}
