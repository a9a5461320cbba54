/*
 * Finds the scene's CarCameras12, retrying every physics step while none exists, and forwards
 * SwitchCamera to its CameraSwitch method.
 */
using UnityEngine;

public class FindCamera : MonoBehaviour
{
  private CarCameras12 CarCameras;

  private void Start() => this.CarCameras = Object.FindObjectOfType(typeof (CarCameras12)) as CarCameras12;

  private void FixedUpdate()
  {
    if (this.CarCameras == null)
      this.CarCameras = Object.FindObjectOfType(typeof (CarCameras12)) as CarCameras12;
  }

  public void SwitchCamera() => this.CarCameras.CameraSwitch();
}
