/*
 * Sequences one light's lamps and its stop and pedestrian colliders from a counter.
 * TraficLightControl advances that counter by calling LightsWork once per step, and the light
 * hands over to the next one through NumberPlus at the end of each cycle.
 */
using UnityEngine;

public class TrafficLihgt : MonoBehaviour
{
  public int timer;
  private TraficLightControl Traficlightcontrol;
  public bool Light_onContact;
  public GameObject RedLights;
  public GameObject YellowLights;
  public GameObject GreenLights;
  public Collider StopColider;
  public Collider PedestrianColider;

  public void Start() => this.Light_onContact = false;

  public void StartWork()
  {
    this.Traficlightcontrol = this.GetComponentInParent<TraficLightControl>();
    this.RedLight();
    this.Light_onContact = false;
  }

  public void LightsWork(int timerRed, int timerGreen)
  {
    if (!this.Light_onContact)
    {
      ++this.timer;
      // These equality tests give the intended order only when 2 < timerRed and timerRed + 100 <
      // timerGreen. For example, 50 and 750 give red at 2, red-yellow at 50, green at 150, yellow
      // at 750, and red again with handover at 850.
      if (this.timer == 2)
        this.RedLight();
      if (this.timer == timerRed)
        this.RedYellowLight();
      if (this.timer == timerRed + 100)
        this.GreenLight();
      if (this.timer == timerGreen)
        this.YellowLight();
      if (this.timer != timerGreen + 100)
        return;
      this.RedLight();
      // The counter resets to 1, not 0, so the next cycle's red fires after a single increment.
      this.timer = 1;
      this.Traficlightcontrol.NumberPlus();
    }
    else
    {
      this.Traficlightcontrol.NumberPlus();
      // In contact mode the light hands over every step and switches everything off once;
      // StopLight also clears the counter.
      if (!this.RedLights.activeSelf && !this.YellowLights.activeSelf && !this.GreenLights.activeSelf && !this.StopColider.enabled && !this.PedestrianColider.enabled)
        return;
      this.StopLight();
    }
  }

  private void RedLight()
  {
    this.RedLights.SetActive(true);
    this.YellowLights.SetActive(false);
    this.GreenLights.SetActive(false);
    this.StopColider.enabled = true;
    this.PedestrianColider.enabled = false;
  }

  private void RedYellowLight()
  {
    this.RedLights.SetActive(true);
    // Red-yellow and yellow leave StopColider as red or green left it.
    this.YellowLights.SetActive(true);
    this.GreenLights.SetActive(false);
    this.PedestrianColider.enabled = true;
  }

  private void YellowLight()
  {
    this.RedLights.SetActive(false);
    this.YellowLights.SetActive(true);
    this.GreenLights.SetActive(false);
    this.PedestrianColider.enabled = true;
  }

  private void GreenLight()
  {
    this.RedLights.SetActive(false);
    this.YellowLights.SetActive(false);
    this.GreenLights.SetActive(true);
    this.StopColider.enabled = false;
    this.PedestrianColider.enabled = true;
  }

  private void StopLight()
  {
    this.RedLights.SetActive(false);
    this.YellowLights.SetActive(false);
    this.GreenLights.SetActive(false);
    this.StopColider.enabled = false;
    this.PedestrianColider.enabled = false;
    this.timer = 0;
  }
}
