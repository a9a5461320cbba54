/*
 * Shows one random train from its list when activeRun is set, and hides it whenever
 * OnActiveTrain.OnActive is true.
 */
using UnityEngine;

public class TrainSetActive : MonoBehaviour
{
  public GameObject[] trains;
  public bool activeRun;
  public bool Test;
  private int onechange;
  public int RanInt;

  private void Start() => this.onechange = 0;

  private void FixedUpdate()
  {
    if (this.activeRun && this.onechange != 1)
    {
      this.RanInt = Random.Range(0, this.trains.Length);
      this.trains[this.RanInt].SetActive(true);
      this.onechange = 1;
    }
    else if (this.activeRun && this.RanInt != 0 && this.onechange != 1 && this.Test)
    {
      this.trains[this.RanInt].SetActive(true);
      this.onechange = 1;
    }
    if (!OnActiveTrain.OnActive)
      return;
    // While OnActive stays true, a new pick is made and hidden each step, so the train ends every
    // such step hidden.
    this.onechange = 0;
    this.trains[this.RanInt].SetActive(false);
  }
}
