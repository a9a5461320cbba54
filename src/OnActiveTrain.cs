/*
 * Cycles a train made of separate car objects along an SWS path. The head is hidden near the
 * path's end, and cars appear one by one as a step counter passes their timeAdd thresholds. Once
 * the head is gone, the cars are hidden in the same order. When the last car is hidden, the head
 * returns and OnActive is raised. Each step the class publishes head, tail and distance thresholds
 * to Trai_Barrier. Stop pauses every car for a random number of steps.
 */
using SWS;
using UnityEngine;

public class OnActiveTrain : MonoBehaviour
{
  public bool revers;
  public GameObject[] trains;
  public int[] timeAdd;
  public int timer;
  public bool stoptimer;
  public static bool OnActive = false;
  public static float trainSpeed;
  private bool StopMove = false;
  private int onechange = 0;
  private int timerStopMove = 0;
  private int ranInt = 0;
  private AudioSource[] TrainSound;
  public AudioClip TrainClip;
  private PathManager _PathManager;
  public float minTrainSoundPitch = 0.25f;
  public float maxTrainSoundPitch = 2.75f;
  public float minTrainSoundVolume = 0.05f;
  public float maxTrainSoundVolume = 1.2f;

  private void Start()
  {
    this._PathManager = (PathManager) Object.FindObjectOfType(typeof (PathManager));
    this.StopMove = false;
    // Sounds sit on the first car, the middle car (Length / 2, for example 2 of 5) and the last
    // car.
    int index = this.trains.Length / 2;
    this.TrainSound = new AudioSource[3];
    this.TrainSound[0] = RCCCreateAudioSource.NewAudioSource(this.trains[0], "Train Sound On AudioSource", 40f, 150f, 0.0f, this.TrainClip, true, true, false);
    this.TrainSound[1] = RCCCreateAudioSource.NewAudioSource(this.trains[index], "Train Sound On AudioSource", 40f, 150f, 0.0f, this.TrainClip, true, true, false);
    this.TrainSound[2] = RCCCreateAudioSource.NewAudioSource(this.trains[this.trains.Length - 1], "Train Sound On AudioSource", 40f, 150f, 0.0f, this.TrainClip, true, true, false);
  }

  private void FixedUpdate()
  {
    // With revers set, the head is checked against the first waypoint instead of the last, within
    // 5 units.
    if (this.revers)
    {
      if ((this.trains[0].transform.position - this._PathManager.waypoints[0].position).magnitude < 5.0)
        this.trains[0].SetActive(false);
    }
    else if ((this.trains[0].transform.position - this._PathManager.waypoints[this._PathManager.waypoints.Length - 1].position).magnitude < 5.0)
      this.trains[0].SetActive(false);
    // The counter runs while the head is out and cars are still arriving, or while the head is
    // hidden and cars are still leaving; otherwise it is frozen at 0.
    if (this.trains[0].activeSelf && !this.stoptimer)
      ++this.timer;
    if (!this.trains[0].activeSelf && this.stoptimer)
      ++this.timer;
    for (int index = 1; index < this.timeAdd.Length; ++index)
    {
      if (this.timer > this.timeAdd[index] && !this.trains[index].activeSelf)
        this.trains[index].SetActive(true);
    }
    for (int index = 0; index < this.timeAdd.Length; ++index)
    {
      if (this.timer > this.timeAdd[index] && this.trains[index].activeSelf && !this.trains[0].activeSelf)
      {
        this.trains[index].GetComponent<splineMove>().Stop();
        this.trains[index].SetActive(false);
      }
    }
    // The last car is trains[timeAdd.Length - 1], so trains needs at least as many entries as
    // timeAdd.
    if (this.trains[this.timeAdd.Length - 1].activeSelf && !this.stoptimer)
    {
      this.timer = 0;
      this.stoptimer = true;
    }
    if (!this.trains[this.timeAdd.Length - 1].activeSelf && this.stoptimer)
    {
      this.timer = 0;
      this.stoptimer = false;
      this.trains[0].SetActive(true);
      OnActiveTrain.OnActive = true;
    }
    Trai_Barrier.trainTransform_first = this.trains[0].transform;
    Trai_Barrier.trainTransform_last = this.trains[this.timeAdd.Length - 1].transform;
    // Thresholds scale with the entry count; for example, 8 entries give 120 and 20.
    Trai_Barrier.offsetrain_first = this.timeAdd.Length * 15;
    Trai_Barrier.offsetrainT_last = this.timeAdd.Length * 2.5f;
    if (this.StopMove)
    {
      ++this.timerStopMove;
      // ranInt comes from Random.Range(250, 500), so the pause lasts 250 to 499 steps, which is 5
      // to 10 seconds at Unity's default 0.02 s step. onechange keeps Resume from firing twice.
      if (this.timerStopMove > this.ranInt && this.onechange != 1)
      {
        for (int index = 0; index < this.trains.Length; ++index)
          this.trains[index].GetComponent<splineMove>().Resume();
        this.timerStopMove = 0;
        this.onechange = 1;
        this.StopMove = false;
      }
    }
    for (int index = 0; index < 3; ++index)
    {
      // In FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s the Lerp factor is 1 and
      // each value jumps to its target. Volume becomes 1 clamped to the min/max range, scaled by
      // Data.SoundEffects. Pitch runs from 0.25 at trainSpeed 0 to 2.75 at 25, for example 1.5 at
      // 12.5.
      this.TrainSound[index].volume = Mathf.Lerp(this.TrainSound[index].volume, Mathf.Clamp(1f, this.minTrainSoundVolume, this.maxTrainSoundVolume), Time.deltaTime * 50f) * Data.SoundEffects;
      this.TrainSound[index].pitch = Mathf.Lerp(this.TrainSound[index].pitch, Mathf.Lerp(this.minTrainSoundPitch, this.maxTrainSoundPitch, OnActiveTrain.trainSpeed / 25f), Time.deltaTime * 50f);
    }
  }

  public void Stop()
  {
    this.ranInt = Random.Range(250, 500);
    for (int index = 0; index < this.trains.Length; ++index)
      this.trains[index].GetComponent<splineMove>().Pause(0.0f);

    this.onechange = 0;
    this.StopMove = true;
  }
}
