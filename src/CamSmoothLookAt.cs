/*
 * Drives a menu camera that eases its position, rotation and field of view toward goals each frame
 * while looking at one entry of Targets, picked by which main-menu panel is open. Update and
 * LateUpdate both pick that target and publish it through targetStatic. m_Pos is the goal
 * position, reset on enable and set by MoveCam, and m_fov is the zoom goal fed by the scroll
 * wheel. Start saves the starting field of view so OnDisable can restore it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CamSmoothLookAt : MonoBehaviour
{
    //Create list for Target group on Mission Menu
    [Header("Group Target Selected for Cam")]
    [SerializeField]
    public List<MissionSelected_Cam> MissionTarget = new List<MissionSelected_Cam>();

    /// <summary>
    /// Shared copy of the current look target, rewritten every Update and LateUpdate.
    /// </summary>
    public static Transform targetStatic = null;
    [System.Serializable]
    public class MissionSelected_Cam
    {
        public Transform target;
        public float TargetFOV;
        public float TargetAngulaRotation;
        public Transform Position_for_Canvas;
        public float CanvasFOV;
        public Transform targetAngulaRotation;
        public string nameValue = "value";
    }

    Transform target;
    public Transform[] Targets;
    public float[] TargetFOV;
    public Transform[] Position_for_Canvas;
    public float damping = 6.0f;
    public Vector3 m_Pos;
    public Vector3 Start_m_Pos;
    public float minFov = 10.0f;
    public float maxFov = 60.0f;
    public float fovSensitivity = 20f;
    public float fovDamping = 4.0f;
    public float m_fov;
    float m_savedFov;
    public float moveSpeed = 2f;
    public float moveDamping = 5.0f;
    public Camera m_Camera;

    public static bool MoveCam_bool;
    public float ScreenHeight;
    public float ScreenWidth;
    public float RatioFactor;
    public int camposition;

    void Start()
    {
        Start_m_Pos = m_Pos = transform.position;
        m_Camera = GetComponent<Camera>();

        if (m_Camera)
        {
            m_fov = m_Camera.fieldOfView;
            m_savedFov = m_Camera.fieldOfView;
        }
        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;
        }
    }

    private void Update()
    {
        ScreenHeight = Screen.height;
        ScreenWidth = Screen.width;
        // Height over width scaled by 1.33, then averaged with 1; at 1080 by 1920 this gives
        // 0.748, then 0.874.
        RatioFactor = ScreenHeight / ScreenWidth * 1.33f;
        RatioFactor = (RatioFactor + 1) / 2;

        if (UI_MainMenuCanvasController.MissionSelectisOpened)
        {
            camposition = 0;
        }


        // Checked after the mission flag, so the car shop wins if both are open; with neither
        // open, the previous index stays.
        if (UI_MainMenuCanvasController.CarsShopisOpened)
        {
            camposition = 1;
        }

        // Targets needs an entry for each index used; LateUpdate returns early while target is
        // still null, so the first assignment happens here.
        target = targetStatic = Targets[camposition];
    }

    void OnEnable()
    {
        // Resetting the goal to the current position keeps the camera from easing back toward an
        // old goal after re-enabling.
        Start_m_Pos = m_Pos = transform.position;

        if (m_Camera)
            m_fov = m_Camera.fieldOfView;
    }

    void OnDisable()
    {
        if (m_Camera)
            m_Camera.fieldOfView = m_savedFov;
    }

    void LateUpdate()
    {
        if (!target)
            return;


        if (UI_MainMenuCanvasController.MissionSelectisOpened)
        {
            camposition = 0;
        }

       
        if (UI_MainMenuCanvasController.CarsShopisOpened)
        {
            camposition = 1;
        }

        target = targetStatic = Targets[camposition];

        Vector3 lookPosition;

        if (target.GetComponent<Rigidbody>())
            lookPosition = target.GetComponent<Rigidbody>().worldCenterOfMass;
        else
            lookPosition = target.position;

        float deltaSpeed = moveSpeed * Time.deltaTime;
        m_Pos += transform.right * deltaSpeed;
        m_Pos += transform.up * deltaSpeed;

        Vector3 m_forward = new Vector3(transform.forward.x, 0, transform.forward.z).normalized;
        m_Pos += m_forward * deltaSpeed;

        // Each frame closes moveDamping times deltaTime of the gap, about a twelfth at 60 fps with
        // the default of 5.
        transform.position = Vector3.Lerp(transform.position, m_Pos, moveDamping * Time.deltaTime);

        Quaternion rotation = Quaternion.LookRotation(lookPosition - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);


        if (m_Camera)
        {
            // Scrolling up lowers the goal to zoom in; a 0.1 wheel step at sensitivity 20 takes 2
            // degrees off.
            m_fov = m_fov - (Input.GetAxis("Mouse ScrollWheel") * fovSensitivity);
            m_fov = Mathf.Clamp(m_fov, minFov, maxFov);

            m_Camera.fieldOfView = Mathf.Lerp(m_Camera.fieldOfView, m_fov, fovDamping * Time.deltaTime);
        }

        if (!m_Camera.enabled)
        {
            m_Camera.GetComponent<AudioListener>().enabled = false;
        }
    }
   
    public void MoveCam(Vector3 StartPosition, Vector3 FinishPosition)
    {
        if (StartPosition != FinishPosition)
        {

            this.m_Camera.transform.position = StartPosition;
            // The camera jumps to the start, then eases to the finish at damping 3, which stays in
            // effect afterwards.
            this.m_Pos = FinishPosition;
            this.moveDamping = 3;
        }
    }
}
