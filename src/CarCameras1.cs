/*
 * Drives the player car's follow camera, which blends between preset views set by distance, height
 * and pitch, and also offers a free orbit controlled by swipes. Start loads the presets with
 * GetCameraParam. SetCamera then stores the current distance, height and pitch as the Last*
 * values, stores the chosen preset as the Target* values, and resets MathLerpCamMove. Each
 * LateUpdate advances that blend and calls SetPosition to place the camera. Update reads
 * SwipeControl to turn orbit mode (Data.mouseOrbit) on or off. Reversing swaps to camera 3 until
 * the car drives forward again, and cargo colliders between the car and the camera are marked
 * through Renderer_Transparency.
 */
using UnityEngine;

public class CarCameras1 : MonoBehaviour {

	public Transform target;
	/// <summary>
	/// Private copy of target, refreshed each LateUpdate from Data.PlayerCarTransormForCamera.
	/// </summary>
	private Transform mtarget;

	[Header("Camera #")]
	public int index;

	public float rotationDamping = 3.0f;

	public float distance = 12.0f;
	public float height = 12.0f;
	public float pitchAngle= -8.0f;

	public float t;

	/// <summary>
	/// Target* values are the end of the current blend and Last* values are its start, both
	/// captured by SetCamera.
	/// </summary>
	public float TargetCamDistance;
	public float TargetCamHeight;
	public float TargetCamPitchAngle;


	public float LastCamDistance;
	public float LastCamHeight;
	public float LastCamPitchAngle;

	/// <summary>
	/// Rate per second of MathLerpCamMove. At 3.0 a view switch finishes in about a third of a
	/// second.
	/// </summary>
	public float ChangeStep = 3.0f;

	private Vector3 angles;
	private float x = 0.0f;
	private float y = 0.0f;

	/// <summary>
	/// Camera yaw and pitch captured on a tap. The swipe delta is added to these while orbiting.
	/// </summary>
	private float stratX;
	private float stratY;

	private float xSpeed = 10.0f;
	private float ySpeed = 10.0f;

	private float yMinLimit = 5.0f;
	private float yMaxLimit = 80.0f;

	private float distanceMin = 4.0f;
	private float distanceMax = 30.0f;

	private float damping = 10f;
	private float Sdamping = 2f;

	private float currentYawRotationAngle;
	private float currentYawRotationAngleX;
	private float wantedYawRotationAngle;

	private Transform mTransform;

	[Header("Renderer Transparency Param")]
	public LayerMask TransparencyLayer;

	public Material simpleTownes;
	public Material Transparency;
	/// <summary>
	/// Slot 0 belongs to the full-length linecast and slot 1 to the quarter-length one in
	/// Transparency_Linecast.
	/// </summary>
	private GameObject[] hitObjects = new GameObject[2];

	[Header("*** OffRoad Truck Camera ***")]
	[Header("Camera 1 Param")]
	public float FreeRide_Cam1Distance = 10.0f;
	public float FreeRide_Cam1Height   =  9.0f;
	public float FreeRide_Cam1PitchAngle = -6.2f;


	[Header("Camera 3 Param")]
	public float FreeRide_Cam3Distance = 1.0f;
	public float FreeRide_Cam3Height = 30.0f;
	public float FreeRide_Cam3PitchAngle = -4.5f;

	[Header("*** OffRoad Truck Portation Camera ***")]
	[Header("Camera 1 Param")]
	public float FreeRide_Portation_Cam1Distance = 17.0f;
	public float FreeRide_Portation_Cam1Height   = 16.5f;
	public float FreeRide_Portation_Cam1PitchAngle = -11.5f;


	[Header("Camera 3 Param")]
	public float FreeRide_Portation_Cam3Distance = 1.0f;
	public float FreeRide_Portation_Cam3Height = 30.0f;
	public float FreeRide_Portation_Cam3PitchAngle = -100f;


	[Header("*** Current Cameras Param ***")]
	[Header("Camera 1 Param")]
	public float Cam1Distance = 12.4f;
	public float Cam1Height   = 12f;
	public float Cam1PitchAngle = -7.5f;


	[Header("Camera 3 Param")]
	public float Cam3Distance = 1.0f;
	public float Cam3Height = 28.0f;
	public float Cam3PitchAngle = -4.5f;


	[Header("Camera Finish Param")]
	public float Cam0Distance = 10.0f;
	public float Cam0Height = 7.0f;
	public float Cam0PitchAngle = -4.0f;
	public float Cam0RotateSpeed = 1f;


	/// <summary>
	/// Blend progress from Last* to Target*, reset to 0 by SetCamera. The speed widening and the
	/// raised orbit pivot apply only once it reaches 1.
	/// </summary>
	private float MathLerpCamMove = 0;
	private float MathLerpCamSpeed = 0;
	/// <summary>
	/// Car pitch folded into a magnitude in degrees, used to damp the speed widening on slopes.
	/// </summary>
	private float ClampAngleX = 0;

	private float Renderer_ProgressFloat;

	/// <summary>
	/// Index to restore once reversing ends.
	/// </summary>
	private int saveindexCam;

	/// <summary>
	/// Preset values before any speed widening, used as the base of the Lerps in LateUpdate.
	/// </summary>
	private float startTargetCamDistance;
	private float startTargetCamHeight;
	private float startTargetCamPitchAngle;

	SwipeControl swipeControl;

	// Use this for initialization
	void Start () {

		swipeControl = FindObjectOfType(typeof(SwipeControl)) as SwipeControl;

		Data.mouseOrbit = false;
		GetCameraParam ();

		index = 1;

		saveindexCam = index;

		// Without an inspector target, take the shared one; otherwise publish this target for
		// other readers of Data.
		if (target == null)
	       {
			target = Data.PlayerCarTransormForCamera;
	    } else {
			Data.PlayerCarTransormForCamera = target;
		}

	    mTransform = transform;
	    mtarget = target;

		distance = Cam1Distance;
		height = Cam1Height;
		pitchAngle = Cam1PitchAngle;
		// Runs one positioning pass at once. SetCamera then captures the resulting values as the
		// start of a fresh blend.
		LateUpdate ();

		MathLerpCamMove=0;

		SetCamera();

	}

	/// <summary>
	/// Resets the camera to the origin and reruns Start. It does nothing until Start has run once,
	/// because mTransform is null before that.
	/// </summary>
	public void StartCam() {

		if (mTransform!=null) {

			mTransform.eulerAngles =  mTransform.position = Vector3.zero;
			Data.ReversActive = false;

			Start();

		}

	}
	
	// Update is called once per frame
	void Update () {



	    // A drag outside the mouse zone leaves mouseOrbit as it was; only releasing the drag turns
	    // it off.
	    if (swipeControl.IsDraging && MousZonePanel.MouseZone == true) {
			Data.mouseOrbit = true;

			// On a tap, the base angles and the distance are measured from the same pivot
			// SetPosition orbits around, so orbiting starts without a jump.
			if (swipeControl.Tap) {
				stratX = mTransform.eulerAngles.y;
				stratY = mTransform.eulerAngles.x;
				if (Data.ReversActive == false && MathLerpCamMove >= 1) {
					distance = (new Vector3(mtarget.position.x, mtarget.position.y + height + pitchAngle, mtarget.position.z) - mTransform.position).magnitude;
				} else {
					distance = (mtarget.position - mTransform.position).magnitude;
				}
			}
	    } else if (!swipeControl.IsDraging) {
			Data.mouseOrbit = false;
		}

	}

	// Устанавливаем камеру при смене
	public void SetCamera()
	{
		// An index other than 0, 1 or 3 keeps the old targets but still restarts the blend from
		// the current values.
		if (index == 0)
	    {
	        TargetCamDistance = Cam0Distance;
	        TargetCamHeight = Cam0Height;
	        TargetCamPitchAngle = Cam0PitchAngle;

	        LastCamDistance = distance;
	        LastCamHeight = height;
	        LastCamPitchAngle = pitchAngle;

	    }

	    if (index == 1)
	    {
	        TargetCamDistance = Cam1Distance;
	        TargetCamHeight = Cam1Height;
	        TargetCamPitchAngle = Cam1PitchAngle;

	        LastCamDistance = distance;
	        LastCamHeight = height;
	        LastCamPitchAngle = pitchAngle;
	    }

	    if (index == 3)
	    {
	        TargetCamDistance = Cam3Distance;
	        TargetCamHeight = Cam3Height;
	        TargetCamPitchAngle = Cam3PitchAngle;

	        LastCamDistance = distance;
	        LastCamHeight = height;
	        LastCamPitchAngle = pitchAngle;
	    }

		// Saved so that LateUpdate's speed widening always starts from the preset rather than from
		// an already widened value.
		startTargetCamDistance = TargetCamDistance;
		startTargetCamHeight = TargetCamHeight;
		startTargetCamPitchAngle = TargetCamPitchAngle;

	    MathLerpCamMove = 0;

	}

	
	// Подготавливаем параметры камеры
	// Если активирован режим перевозки груза,
	// то корректируем стандартное положение камер
	private void GetCameraParam()
	{
		// Only Cam1 and Cam3 switch between normal and portation presets; Cam0 keeps its own
		// values.
		if (Data.PortationMode) {
			Cam1Distance  = FreeRide_Portation_Cam1Distance;
			Cam1Height    = FreeRide_Portation_Cam1Height;
			Cam1PitchAngle= FreeRide_Portation_Cam1PitchAngle;

			Cam3Distance  = FreeRide_Portation_Cam3Distance;
			Cam3Height    = FreeRide_Portation_Cam3Height;
			Cam3PitchAngle= FreeRide_Portation_Cam3PitchAngle;
		} else {
			Cam1Distance  = FreeRide_Cam1Distance;
			Cam1Height    = FreeRide_Cam1Height;
			Cam1PitchAngle= FreeRide_Cam1PitchAngle;

			Cam3Distance  = FreeRide_Cam3Distance;
			Cam3Height    = FreeRide_Cam3Height;
			Cam3PitchAngle= FreeRide_Cam3PitchAngle;
		}


	}


	void LateUpdate ()
	{

		// Only index changes here. The index 0 branch of SetPosition then circles the car at the
		// current distance.
		if (Data.LevelFinished) {
			index = 0;
		}

		target = Data.PlayerCarTransormForCamera;
	    mtarget = target;

	    // The speed adjustment runs only when driving forward after a blend has finished.
	    if (Data.ReversActive == false && MathLerpCamMove >= 1 && mtarget != null) {

			ClampAngleX = mtarget.eulerAngles.x;

			// Folds pitch into a signed range: 350 becomes -10, and Abs then gives 10.
			if (ClampAngleX>180) {
				ClampAngleX -= 360;
			}

			ClampAngleX = Mathf.Abs(ClampAngleX);

			if (Data.CarSpeed > 15) {
				// Mathf.Lerp clamps its t, so each term lies in 0..1. Example: speed 62.5 and
				// pitch 20 give 0.5 − 0 = 0.5. A pitch of 50 or more cancels even full speed.
				MathLerpCamSpeed = Mathf.Lerp (0, 1, ((Data.CarSpeed - 15)/95))-Mathf.Lerp(0,1,(ClampAngleX-20)/30);
			} else {
				// Below speed 15 the widening fades by 0.5 per second, down to 0.
				MathLerpCamSpeed -= 0.5f * Time.deltaTime;
				if (MathLerpCamSpeed < 0) MathLerpCamSpeed = 0f;
			}

			if (Data.PortationMode == false) {
				// At a factor of 0.5 the distance grows by 1.25, the height moves halfway toward
				// 10 and the pitch halfway toward -8. A negative factor is clamped by Lerp to the
				// preset.
				TargetCamDistance = Mathf.Lerp (startTargetCamDistance, startTargetCamDistance + 2.5f, MathLerpCamSpeed);
				TargetCamHeight = Mathf.Lerp (startTargetCamHeight, 10f, MathLerpCamSpeed);
				TargetCamPitchAngle = Mathf.Lerp (startTargetCamPitchAngle, -8.0f, MathLerpCamSpeed);
			}
	    }

		// While orbiting, distance keeps the value measured on the tap; height and pitch still
		// blend.
		if (Data.mouseOrbit == true) {


	    } else	{

	       if (MathLerpCamMove < 1) {
	            // Increments can carry MathLerpCamMove slightly past 1, which is harmless because
	            // Mathf.Lerp clamps t.
	            MathLerpCamMove += ChangeStep*Time.deltaTime;
	        }


	        distance = Mathf.Lerp(LastCamDistance, TargetCamDistance, MathLerpCamMove);
	    }


	    height = Mathf.Lerp(LastCamHeight, TargetCamHeight, MathLerpCamMove);
	    pitchAngle = Mathf.Lerp(LastCamPitchAngle, TargetCamPitchAngle, MathLerpCamMove);

			if (mtarget != null) {
	            SetPosition();
	        }

	}

	// Вычисляем положение камеры
	private void SetPosition()
	{

		var Offroad_CamActive = 3;


		// Отслеживаем переход на финишную камеру
		if (Data.LevelFinished == false) {

			// Переключаем камеры при смене направления хода
			if (Data.ReversActive == true && index != Offroad_CamActive) {
				// Remembers the current view before switching to camera 3. Each switch restarts
				// the blend through SetCamera.
				saveindexCam = index;
				index = Offroad_CamActive;
				SetCamera ();
			}

			// Если камера 3ьего лица, то переключаемся на первое
			if (Data.ReversActive == false && index != saveindexCam) {
				index = saveindexCam;
				SetCamera ();
			}
		}






		// Если курсор мыши перемещен - то камера свободная
	    if(Data.mouseOrbit == true)
	    {

			// x is yaw and y is pitch, and pitch is limited to 5..80 by ClampAngle.
			x = swipeControl.SwipeDelta.x + stratX;
	        y = swipeControl.SwipeDelta.y + stratY;

			y = ClampAngle(y, yMinLimit, yMaxLimit);

	        // Eases toward the swipe rotation at a rate scaled by damping and the frame time.
	        Quaternion orbitRotation = Quaternion.Slerp(mTransform.rotation, Quaternion.Euler(y, x, 0), Time.deltaTime * damping);

	        Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
	        Vector3 position = new Vector3();
	        // Uses the same pivot as the distance captured in Update: raised by height +
	        // pitchAngle only after a finished forward blend.
	        if (Data.ReversActive == false && MathLerpCamMove >= 1) {
	            position = orbitRotation * negDistance + new Vector3(mtarget.position.x, mtarget.position.y + height + pitchAngle, mtarget.position.z);
	        } else {
	            position = orbitRotation * negDistance + mtarget.position;
	        }

	        mTransform.rotation = orbitRotation;
	        mTransform.position = position;

	        // A zero vector makes both linecasts end exactly at the camera.
	        Transparency_Linecast(Vector3.zero, 0);


	    }
	    else
	    {
	        if (index == 0)
	        {

	            // Slerp clamps t, so damping 10 yields Euler(x, y, 0) directly. y grows by
	            // Cam0RotateSpeed degrees per second, so the finish camera circles the car.
	            Quaternion rotation = Quaternion.Slerp(mTransform.rotation, Quaternion.Euler(x, y, 0), damping);

	            y = y + Cam0RotateSpeed * Time.deltaTime;

	            Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
	            Vector3 position = rotation * negDistance + mtarget.position;

	            mTransform.rotation = rotation;
	            mTransform.position = position;

	        } else {

	            // Follows only the car's yaw, with damping; car pitch and roll are ignored here.
	            wantedYawRotationAngle = mtarget.eulerAngles.y;
	            currentYawRotationAngle = mTransform.eulerAngles.y;


	            currentYawRotationAngle = Mathf.LerpAngle(currentYawRotationAngle, wantedYawRotationAngle, rotationDamping * Time.deltaTime);

	            Quaternion currentRotation = Quaternion.Euler(0, currentYawRotationAngle, 0);

	            mTransform.position = mtarget.position;

	            mTransform.position -= currentRotation * Vector3.forward * distance;
	        }


	        // Height is applied after either branch, so the finish view is lifted too.
	        float Y = mtarget.position.y + height;

	        mTransform.position = new Vector3(mTransform.position.x, Y, mTransform.position.z);

			// Aims at height + pitchAngle above the car. With Cam1 defaults of 12 and -7.5 that is
			// 4.5 units up.
			mTransform.LookAt(new Vector3(mtarget.position.x, mtarget.position.y + height + pitchAngle, mtarget.position.z));

			if (Data.PortationMode == false) {
				// Linecast end points are raised above the camera: 20 and 5 normally, 30 and 7.5
				// in portation mode.
				Transparency_Linecast (Vector3.up, 20);
			} else {
				Transparency_Linecast (Vector3.up, 30);
			}
	    }
	}

	// Поиск объектов, которые перекрывают игрока
	// Объекты становяться прозрачными, а игрок всегда виден
	// Реализовано только для груза
	private void Transparency_Linecast(Vector3 vector, int height)
	{
	    // Both casts start 5 units above the car; the second ends at a quarter of the vertical
	    // offset.
	    Debug.DrawLine(mtarget.position + 5 * Vector3.up, mTransform.position + vector * height);
	    Debug.DrawLine(mtarget.position + 5 * Vector3.up, mTransform.position + vector * height / 4);

	    RaycastHit hit;
	    if (Physics.Linecast(mtarget.position + 5 * Vector3.up, mTransform.position + vector * height, out hit, TransparencyLayer.value))
	    {
	        Debug.DrawLine(mtarget.position, hit.point, Color.red);
	        HitCollider(hit.collider, 0);
	    }
	    else
	    {
	        // A cast that hits nothing clears the hit flag on the object remembered in its slot.
	        if (hitObjects[0] != null && hitObjects[0].GetComponent<Renderer_Transparency>() != null)
	            hitObjects[0].GetComponent<Renderer_Transparency>().hit = false;
	    }

	    RaycastHit hit2;
	    if (Physics.Linecast(mtarget.position + 5 * Vector3.up, mTransform.position + vector * height/4, out hit2, TransparencyLayer.value))
	    {
	        Debug.DrawLine(mtarget.position, hit2.point, Color.red);
	        HitCollider(hit2.collider,1);
	    }
	    else
	    {
	        if (hitObjects[1] != null && hitObjects[1].GetComponent<Renderer_Transparency>() != null)
	            hitObjects[1].GetComponent<Renderer_Transparency>().hit = false;
	    }
	}


	// Если препятствие по тэгам - Карго, тогда ставим скрипт на прозрачность.
	public void HitCollider(Collider collider,int num)
	{


		// Only colliders tagged "Cargo" are handled. On the first hit the component is only added
		// and given its materials; hit is set on later frames.
		if (collider.gameObject.tag == "Cargo") {

			if (collider.gameObject.GetComponent<Renderer_Transparency> () == null) {
				collider.gameObject.AddComponent<Renderer_Transparency> ();
				collider.GetComponent<Renderer_Transparency> ().simpleTownes = simpleTownes;
				collider.GetComponent<Renderer_Transparency> ().Transparency = Transparency;
			} else {

				// отнимаем прозрачность
				if (hitObjects [0] != null && hitObjects [0].GetComponent<Renderer_Transparency> () != null) {
					hitObjects [0].GetComponent<Renderer_Transparency> ().hit = false;
				}

				if (hitObjects [1] != null && hitObjects [1].GetComponent<Renderer_Transparency> () != null) {
					hitObjects [1].GetComponent<Renderer_Transparency> ().hit = false;
				}

				collider.gameObject.GetComponent<Renderer_Transparency> ().hit = true;

				hitObjects [num] = collider.gameObject;

			}

		}

	}

	void SmoothLookAt(Transform carTarget){

	    Vector3 wantedPosition;

	    // Places the camera past carTarget on the side away from target, at half their separation
	    // and 8 units above carTarget. It then eases its look toward a point 5 units below target.
	    wantedPosition = carTarget.position + (carTarget.position - target.position)/2;
	    wantedPosition.y = carTarget.position.y + 8;

	    mTransform.position = wantedPosition;

	    Vector3 lookTarget = new Vector3 (target.position.x, target.position.y - 5, target.position.z);
	    Quaternion rotation = Quaternion.LookRotation(lookTarget - transform.position);

	    transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * Sdamping);

	}




	/// <summary>
	/// Wraps at most one turn, then clamps. Example with limits 5..80: 370 becomes 10 and stays 10,
	/// while -20 is clamped to 5.
	/// </summary>
	private static float ClampAngle(float yawAngle, float min, float max)
	{
	    if (yawAngle < -360f)
	    {
	        yawAngle += 360f;
	    }
	    if (yawAngle > 360f)
	    {
	        yawAngle -= 360f;
	    }

	    return Mathf.Clamp(yawAngle, min, max);
	}
}
