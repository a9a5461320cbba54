/*
 * Switches the camera among preset views: a chase view, a side view, a mouse orbit with scroll
 * zoom and a map mode that tracks the car from above. Update refreshes the target from Data each
 * frame and cycles cameraIndex through 1, 2 and 3 on the C key; CameraSwitch does the same from
 * outside. SetCamera fills in distance, height, pitch and yaw for the chosen index, and LateUpdate
 * places the camera from those values, turning it to face back from ahead of the car while
 * reversing.
 */
using UnityEngine;

// Старый скрипт камер. В новом осталась только MouseOrbit
// Прикрепляетсям к камере

public class CarCameras12 : MonoBehaviour {

	public Transform target;
	private Transform mtarget;

	[HideInInspector]
	public string[] Cameras = new string[] { "external", "onboard", "flybird", "look at the rear left wheel", "bottom right","lateral","mouse orbit" };

	public float yawAngle = 0;
	/// <summary>
	/// When true, the camera sits at the car's origin with the car's rotation plus viewYawAngle.
	/// </summary>
	private bool locked;

	private float rotationDamping = 3.0f;
	public float distance = 10.0f;
	public float height = 7.0f;
	public float pitchAngle= -4.0f;


	/// <summary>
	/// Map mode, set by index 4: follows the car's x, z and yaw while keeping its own height.
	/// </summary>
	private bool mapCamera;

	private Vector3 angles;
	private float x = 0.0f;
	private float y = 0.0f;

	private float xSpeed = 10.0f;
	private float ySpeed = 10.0f;

	private float yMinLimit = -20f;
	private float yMaxLimit = 80f;

	private float distanceMin = 4f;
	private float distanceMax = 30f;

	private float damping = 10f;
	private bool mouseOrbit;

	private float currentYawRotationAngle;
	private float wantedYawRotationAngle;
	/// <summary>
	/// Yaw added to the car's heading: the preset yawAngle, or 180 while reversing.
	/// </summary>
	private float viewYawAngle;

	private Transform mTransform;

	/// <summary>
	/// Starts at 0, so the first switch selects 1. Indices 4 and 10 are reached only by calling
	/// SetCamera directly.
	/// </summary>
	private int cameraIndex=0;

	// Use this for initialization
	void Start () {

		target = Data.PlayerCarTransormForCamera;

		mTransform = transform;
		mtarget = target;


	}
 
	public void SetCamera(int index)
	{
	    mouseOrbit = false;
	    mapCamera = false;

		// Every branch needs a target. Without one, only the mode flags are cleared and the
		// previous distance and height stay.
		if (index == 1 && target != null)
	    {
	        locked = false;
	        mtarget = target;
	        rotationDamping = 3.0f;
	        distance = 10;
	        height = 9;
	        pitchAngle = -6.5f;
	        yawAngle = 0;
	    } else if (index == 2 && target != null)
	    {

	        locked = false;
	        mtarget = target;
	        distance = 5;
	        height = 2;
	        pitchAngle = -2;
	        yawAngle = 90;
	    }  else if (index == 3 && target != null)
	    {
	        mouseOrbit = true;
	        mtarget = target;

	        // A distance outside 4..30 from an earlier preset is reset to 5 before orbiting.
	        if (distance < distanceMin || distance > distanceMax)
	        {
	            distance = 5;
	        }

	        // Orbit starts from the current rotation, so switching does not snap the view.
	        angles = mTransform.eulerAngles;
	        x = angles.y;
	        y = angles.x;


	    } else if (index == 4 && target != null) {
	        mapCamera = true;

	        mtarget = target;
	        distance = 0;
	        height = 0;
	        pitchAngle = 0;
	        yawAngle = 0;

	    } else if (index == 10 && target != null)
	    {
	        locked = false;
	        mtarget = target;
	        rotationDamping = 3.0f;
	        distance = 9;
	        height = 7;
	        yawAngle = 0;
	        pitchAngle = -4.5f;
	    }
	}

	void LateUpdate ()
	{

	    if (mtarget)
	    {

			// Если едем задним ходом, то камера разворачивается
            if (Data.ReversActive == true)
            {
                // Yaw 180 puts the camera ahead of the vehicle facing back. Forward, the yawAngle
                // set by SetCamera is used.
                viewYawAngle   = 180;
            }
            else
            {
                viewYawAngle = yawAngle;
            }

			// Если задействован режим mouseorbit,то камера свободно двигается за машиной
	        if (mouseOrbit)
	        {

	            // Mouse Y is subtracted, so moving the mouse up lowers the pitch angle.
	            x += Input.GetAxis("Mouse X") * xSpeed;
	            y -= Input.GetAxis("Mouse Y") * ySpeed;

	            y = ClampAngle(y, yMinLimit, yMaxLimit);

	            Quaternion rotation = Quaternion.Slerp(mTransform.rotation, Quaternion.Euler(y, x, 0), Time.deltaTime * damping);

	            // Each scroll unit zooms by 5, kept within 4..30.
	            distance -= Input.GetAxis("Mouse ScrollWheel") * 5;

	            distance = Mathf.Clamp(distance, distanceMin, distanceMax);


	            Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
	            Vector3 position = rotation * negDistance + mtarget.position;

	            mTransform.rotation = rotation;
	            mTransform.position = position;


	        } else {

				// И тут отслеживаем карту
	            if (mapCamera)
	            {
	                mTransform.position = new Vector3(mtarget.position.x, mTransform.position.y, mtarget.position.z);
	                mTransform.eulerAngles = new Vector3(mTransform.eulerAngles.x, mtarget.eulerAngles.y, mTransform.eulerAngles.z);
	            } else {


	                // Example: a car yaw of 30 with the side view's 90 gives 120, looking at the
	                // car from its side.
	                wantedYawRotationAngle = mtarget.eulerAngles.y + viewYawAngle;
	                currentYawRotationAngle = mTransform.eulerAngles.y;


	                currentYawRotationAngle = Mathf.LerpAngle(currentYawRotationAngle, wantedYawRotationAngle, rotationDamping * Time.deltaTime);

	                Quaternion currentRotation = Quaternion.Euler(0, currentYawRotationAngle, 0);

	                mTransform.position = mtarget.position;

	                mTransform.position -= currentRotation * Vector3.forward * distance;

	                if (locked)
	                {
	                    mTransform.position = mtarget.position;
	                    mTransform.eulerAngles = new Vector3(mtarget.eulerAngles.x, mtarget.eulerAngles.y + viewYawAngle, mtarget.eulerAngles.z);
	                } else {

	                    float Y = mtarget.position.y + height;

	                    mTransform.position = new Vector3(mTransform.position.x, Y, mTransform.position.z);

	                }

	                // For the chase preset, 9 + (-6.5) puts the aim point 2.5 units above the car.
	                mTransform.LookAt(new Vector3(mtarget.position.x, mtarget.position.y + height+pitchAngle, mtarget.position.z));
	            }
	        }
	    }
	}






	// Update is called once per frame
	void Update () {

		target = Data.PlayerCarTransormForCamera;

		mtarget = target;

	    // An object tagged or named MapCamera ignores the C key.
	    if (transform.tag!="MapCamera" && transform.gameObject.name!="MapCamera")
	        if (Input.GetKeyDown(KeyCode.C))
	        {
	            cameraIndex++;
	            if (cameraIndex>=4)
	            {
	                cameraIndex = 1;
	            }
	            SetCamera(cameraIndex);

	        }

	}

    // Переключение вида камер
    public void CameraSwitch()
    {
        cameraIndex++;
        if (cameraIndex >= 4)
        {
            cameraIndex = 1;
        }
        SetCamera(cameraIndex);

    }

    /// <summary>
    /// Unwraps one turn beyond ±360, then clamps the orbit pitch to -20..80.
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
