/*
 * Swings a pole by one degree per physics step: toward -90 while TrigerCheck is active and back to
 * 0 when it is not. StopCollider is disabled only while the pole is at -90. With DontWorkForPlayer
 * set, the pole moves only for colliders tagged Car_bot or StopCollider.
 */
using UnityEngine;

public class Ticket_Booth_Open : MonoBehaviour
{
  public TrigerCheck TrigerCheck;
  public GameObject Pole;
  public BoxCollider StopCollider;
  private int timer;
  private int Angles;
  public bool DontWorkForPlayer;

  private void FixedUpdate()
  {
    if (!this.DontWorkForPlayer)
    {
      this.WorkPole();
    }
    else
    {
      if (!(this.TrigerCheck.objectCollider != null) || !(this.TrigerCheck.objectCollider.tag == "Car_bot") && !(this.TrigerCheck.objectCollider.tag == "StopCollider"))
        return;
      this.WorkPole();
    }
  }

  private void WorkPole()
  {
    if (this.TrigerCheck.TrigerActivate && this.Angles != -90)
    {

      ++this.timer;
      // After a 30-step delay, 90 one-degree steps reach -90, about 120 steps in all.
      if (this.timer > 30)
        --this.Angles;
      if (this.Angles < -89.0)
      {
        this.Angles = -90;
        this.timer = 0;
        this.StopCollider.enabled = false;
      }
      this.Pole.transform.localEulerAngles = new Vector3(0.0f, 0.0f, this.Angles);
    }
    else
      this.timer = 0;
    if (this.TrigerCheck.TrigerActivate || this.Angles == 0)
      return;
    ++this.Angles;
    if (this.Angles >= 0)
    {
      this.Angles = 0;
      this.StopCollider.enabled = true;
    }
    this.Pole.transform.localEulerAngles = new Vector3(0.0f, 0.0f, this.Angles);
  }
}
