/*
 * Lowers a level crossing while the train published by OnActiveTrain is near. FixedUpdate compares
 * the barrier's distance to the shared head and last-car transforms against the shared thresholds
 * and sets Close. OpenBarrier lowers the poles while Close holds, then hands over to CloseBarrier
 * to raise them. StopColliders need one entry per pole, and the crossing lights and red lamps are
 * addressed as indices 0 and 1.
 */
using System.Collections;
using UnityEngine;

public class Trai_Barrier : MonoBehaviour
{
  public GameObject[] Barrier_Pole;
  public GameObject[] Barrier_CrossingLight;
  public GameObject[] CrossingLight_red;
  public Collider[] StopColliders;
  public Transform BarrierTransform;
  public bool Close;
  private float Angles;
  public float offseMagnitude_first;
  public float offseMagnitude_last;
  public static Transform trainTransform_first;
  public static Transform trainTransform_last;
  public static float offsetrain_first;
  public static float offsetrainT_last;
  public float publicoffsetrain_first;
  public float publicoffsetrainT_last;
  private AudioSource[] Trai_BarrierSound;
  public AudioClip Trai_BarrierClip;
  private int time;
  private bool headLightsOn;
  public float minTrainSoundVolume = 0.05f;
  public float maxTrainSoundVolume = 0.7f;

  private void Start()
  {
    this.Close = false;
    this.Angles = 90f;
    // Starts large so the first closing test passes before any last-car distance has been
    // measured.
    this.offseMagnitude_last = 100f;
    for (int index = 0; index < this.Barrier_Pole.Length; ++index)
      this.StopColliders[index].gameObject.SetActive(false);
    this.CrossingLight_red[0].SetActive(false);
    this.CrossingLight_red[1].SetActive(false);
    this.Trai_BarrierSound = new AudioSource[2];
    this.Trai_BarrierSound[0] = RCCCreateAudioSource.NewAudioSource(this.Barrier_CrossingLight[0], "Train Sound On AudioSource", 20f, 40f, 0.0f, this.Trai_BarrierClip, true, true, false);
    this.Trai_BarrierSound[1] = RCCCreateAudioSource.NewAudioSource(this.Barrier_CrossingLight[1], "Train Sound On AudioSource", 20f, 40f, 0.0f, this.Trai_BarrierClip, true, true, false);
  }

  private void FixedUpdate()
  {
    if (Trai_Barrier.trainTransform_first != null && this.BarrierTransform != null)
    {
      this.offseMagnitude_first = (Trai_Barrier.trainTransform_first.position - this.BarrierTransform.position).magnitude;
      // This uses last step's tail distance, since offseMagnitude_last is updated below. For
      // example, with 8 cars the crossing closes when the head is within 120 units and the tail is
      // more than 20 away.
      if (this.offseMagnitude_first < Trai_Barrier.offsetrain_first && this.offseMagnitude_last > Trai_Barrier.offsetrainT_last && !this.Close)
      {
        this.Close = true;
        this.StartCoroutine("OpenBarrier");
      }
    }
    if (Trai_Barrier.trainTransform_last != null && this.BarrierTransform != null)
    {
      this.offseMagnitude_last = (Trai_Barrier.trainTransform_last.position - this.BarrierTransform.position).magnitude;
      // Clearing Close here ends OpenBarrier's loop at its next resume.
      if (this.offseMagnitude_first > Trai_Barrier.offsetrain_first && this.offseMagnitude_last > Trai_Barrier.offsetrainT_last && this.Close)
        this.Close = false;
    }
    this.publicoffsetrain_first = Trai_Barrier.offsetrain_first;
    this.publicoffsetrainT_last = Trai_Barrier.offsetrainT_last;
  }

  /// <summary>
  /// Called once per coroutine step; every 25 calls the two red lamps swap.
  /// </summary>
  private void HeadLights()
  {
    ++this.time;
    if (this.time != 25)
      return;
    this.headLightsOn = !this.headLightsOn;
    if (this.headLightsOn)
    {
      this.CrossingLight_red[0].SetActive(true);
      this.CrossingLight_red[1].SetActive(false);
    }
    else
    {
      this.CrossingLight_red[0].SetActive(false);
      this.CrossingLight_red[1].SetActive(true);
    }
    this.time = 0;
  }

  private IEnumerator OpenBarrier()
  {
    for (int i = 0; i < this.Barrier_Pole.Length; ++i)
      this.StopColliders[i].gameObject.SetActive(true);
    for (int index = 0; index < 2; ++index)
      this.Trai_BarrierSound[index].enabled = true;
    this.Close = true;
    while (this.Close)
    {
      // Angles falls one degree per resume from wherever it stands and is clamped at 0.
      --this.Angles;
      if (this.Angles < 1.0)
        this.Angles = 0.0f;
      for (int index = 0; index < this.Barrier_Pole.Length; ++index)
        this.Barrier_Pole[index].transform.localEulerAngles = new Vector3(0.0f, 0.0f, this.Angles);
      for (int index = 0; index < 2; ++index)
      {
        // Volume heads toward 1 clamped to the range (0.7 by default), scaled by
        // Data.SoundEffects; pitch heads toward 0.8.
        this.Trai_BarrierSound[index].volume = Mathf.Lerp(this.Trai_BarrierSound[index].volume, Mathf.Clamp(1f, this.minTrainSoundVolume, this.maxTrainSoundVolume), Time.deltaTime * 50f) * Data.SoundEffects;
        this.Trai_BarrierSound[index].pitch = Mathf.Lerp(this.Trai_BarrierSound[index].pitch, Mathf.Lerp(0.2f, 0.8f, 1f), Time.deltaTime * 50f);
      }
      this.HeadLights();
      // A yielded bool waits one frame. The assignment also sets Close back to true, so the loop
      // ends only if FixedUpdate clears Close between two resumes.
      yield return (this.Close = true);
    }
    this.StartCoroutine("CloseBarrier");
    this.StopCoroutine("OpenBarrier");
  }

  /// <summary>
  /// Raises the pole one degree per frame; it stops early if Close is set again, leaving the colliders,
  /// sound and lamps on for the lowering; otherwise they are switched off after the loop.
  /// </summary>
  private IEnumerator CloseBarrier()
  {
    bool stopClose = false;
    this.Close = false;
    while (!this.Close && !stopClose)
    {
      this.HeadLights();
      ++this.Angles;
      if (this.Angles > 89.0)
      {
        this.Angles = 90f;
        stopClose = true;
        this.Close = false;
        for (int index = 0; index < this.Barrier_Pole.Length; ++index)
          this.StopColliders[index].gameObject.SetActive(false);
        for (int index = 0; index < 2; ++index)
          this.Trai_BarrierSound[index].enabled = false;
        this.CrossingLight_red[0].SetActive(false);
        this.CrossingLight_red[1].SetActive(false);
      }
      for (int index = 0; index < this.Barrier_Pole.Length; ++index)
        this.Barrier_Pole[index].transform.localEulerAngles = new Vector3(0.0f, 0.0f, this.Angles);
      yield return null;
    }
    // Close being set again means FixedUpdate has already started OpenBarrier, which continues
    // from the current angle.
    if (this.Close)
      yield break;
    for (int index = 0; index < this.Barrier_Pole.Length; ++index)
      this.StopColliders[index].gameObject.SetActive(false);
    for (int index = 0; index < 2; ++index)
      this.Trai_BarrierSound[index].enabled = false;
    this.CrossingLight_red[0].SetActive(false);
    this.CrossingLight_red[1].SetActive(false);
    this.StopCoroutine("CloseBarrier");
  }
}
