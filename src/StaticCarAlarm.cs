/*
 * Runs a parked car's alarm. Any collision sets Alarm, and while a Camera is assigned each fixed
 * step counts toward 4000, blinks both turn lights and enables the alarm sound only within 50
 * units of the camera. At 4000 everything resets. Without a Camera none of this runs.
 */
using UnityEngine;

public class StaticCarAlarm : MonoBehaviour
{
	public GameObject Turn_light_left;
	public GameObject Turn_light_right;
	bool Turn_light_isNull;

	public bool headLightsOn=false;
	public bool Alarm = false;
	int time = 0;
	int AlarmTimer;
	AudioSource AlarmSound;
	public AudioClip[] AlarmClip;
	bool m_StartedSound;
	Transform m_RigTransform; 
	public Transform Camera;
	int maxDistanceEnableSource = 50;


	void Start(){

		m_RigTransform = GetComponent<Transform>();

		if(Turn_light_left != null && Turn_light_right != null ){
			Turn_light_isNull = false;
			Turn_light_left.SetActive(false);
			Turn_light_right.SetActive(false);
		}else{
			Turn_light_isNull = true;
		}

		// AlarmClip must not be empty, since the chosen index is used directly.
		int clipIndex = Random.Range(0 , AlarmClip.Length);
		AlarmSound = RCCCreateAudioSource.NewAudioSource(gameObject, "Alarm Sound On AudioSource", 5f, maxDistanceEnableSource, 1f, AlarmClip[clipIndex], true, true, false);
		AlarmSound.enabled = false;
		AlarmSound.volume = Data.SoundEffects*0.65f; 

	}

	void OnCollisionEnter (Collision collision){
		Alarm = true;
	}

	void FixedUpdate (){

	if(Camera != null){

		if(Alarm){
				if(AlarmTimer < 4000){
					AlarmTimer ++;

					if(!Turn_light_isNull){
						HeadLights();
					}

					// At exactly 50 units neither check fires, so the sound keeps its current
					// state.
					float m_Distance = Vector3.Distance(Camera.position, m_RigTransform.position);

					if(m_StartedSound && m_Distance > maxDistanceEnableSource){

						m_StartedSound = false;
						AlarmSound.enabled = false;
					}

					// If the Audio Source is not playing.
					if(!m_StartedSound && m_Distance < maxDistanceEnableSource){

						m_StartedSound = true;
						AlarmSound.enabled = true;
					}

				}else{
					AlarmTimer = 0;
					Alarm = false;
					m_StartedSound = false;
					AlarmSound.enabled = false;
				}
		}else{
					AlarmTimer = 0;
					Alarm = false;
					m_StartedSound = false;
					AlarmSound.enabled = false;
		}
	}
	}

	/// <summary>
	/// The lights toggle every 10 fixed steps, so one on-off cycle takes 20 steps.
	/// </summary>
	void HeadLights(){

				time ++;

				if(time == 10){
					headLightsOn = !headLightsOn;
					
					if(headLightsOn){
						Turn_light_left.SetActive(true);
						Turn_light_right.SetActive(true);
					}else{

						Turn_light_left.SetActive(false);
						Turn_light_right.SetActive(false);
					}
					
					time = 0;
				}

	}
}
