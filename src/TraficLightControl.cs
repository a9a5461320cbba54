/*
 * Gathers the TrafficLihgt children, starts them on red, and drives them each physics step. With
 * RegimeWork it runs one light; otherwise it runs the light at Number plus the next one. Each
 * light advances Number when its cycle ends.
 */
using UnityEngine;

public class TraficLightControl : MonoBehaviour
{
  [SerializeField]
  public TrafficLihgt[] Traficlight;
  [Range(0.0f, 50f)]
  [SerializeField]
  public int RedTimes = 1;
  [Range(0.0f, 50f)]
  [SerializeField]
  public int GreenTimes = 15;
  private int timerRed;
  private int timerGreen;
  private int Number;
  private int NextNumber;
  [SerializeField]
  public bool RegimeWork;

  private void Awake()
  {
    this.Traficlight = this.GetComponentsInChildren<TrafficLihgt>();
    if (this.Traficlight.Length != 0)
      return;
    // Without any lights the component removes itself.
    Object.Destroy(this);
  }

  private void Start()
  {
    for (int index = 0; index < this.Traficlight.Length; ++index)
    {
      if (this.Traficlight[index] != null)
        this.Traficlight[index].StartWork();
    }
    // Converts seconds to steps at 50 per second; for example, GreenTimes 15 gives 750.
    this.timerRed = this.RedTimes * 50;
    this.timerGreen = this.GreenTimes * 50;
  }

  private void FixedUpdate()
  {
    if (this.RegimeWork)
    {
      if (this.Number >= this.Traficlight.Length)
        this.Number = 0;
      if (!(this.Traficlight[this.Number] != null))
        return;
      this.Traficlight[this.Number].LightsWork(this.timerRed, this.timerGreen);
    }
    else if (this.Traficlight.Length > 2)
    {
      // Paired lights share a counter value and both call NumberPlus at cycle end, so Number moves
      // by 2. With 4 lights the pairs are (0,1) then (2,3); with 3 lights, light 2 runs alone and
      // then Number wraps to 0.
      if (this.Number >= this.Traficlight.Length)
        this.Number = 0;
      this.NextNumber = this.Number + 1;
      if (this.Traficlight[this.Number] != null)
      {
        this.Traficlight[this.Number].LightsWork(this.timerRed, this.timerGreen);
        if (this.NextNumber != this.Traficlight.Length)
          this.Traficlight[this.NextNumber].LightsWork(this.timerRed, this.timerGreen);
      }
    }
    else
    {
      if (this.Number >= this.Traficlight.Length)
        this.Number = 0;
      this.NextNumber = this.Number + 1;
      if (this.Traficlight[this.Number] != null)
      {
        this.Traficlight[this.Number].LightsWork(this.timerRed, this.timerGreen);
        if (this.NextNumber == this.Traficlight.Length)
          return;
        this.Traficlight[this.NextNumber].LightsWork(this.timerRed, this.timerGreen);
      }
    }
  }

  public void NumberPlus() => ++this.Number;
}
