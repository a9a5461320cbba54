/*
 * Switches traffic light objects on near the main camera and off beyond Data.StreetLightsLOD.
 * Start deactivates every controller it finds, the first FixedUpdate sorts them all at once, and
 * later steps recheck one controller per fixed step with a wrapping cursor.
 * TraficLightControlt_Active mirrors each object's state, 0 for off and 1 for on, so SetActive is
 * called only on a change. Setting the static LOD_Restart_TraficLightControl makes the next step
 * rescan the scene and start over.
 */
using UnityEngine;

public class LOD_traffic_light : MonoBehaviour {

    [HideInInspector]
    GameObject GOcamera;
    public TraficLightControl[] TraficLightControl;
    /// <summary>
    /// Read on each fixed step; Start_newTraficLightControl clears it, so one request causes one
    /// rescan.
    /// </summary>
    public static bool LOD_Restart_TraficLightControl = false;
    int i;
    int[] TraficLightControlt_Active;
    bool FirstStart = true;


    void Start () {
       
   
    GOcamera = GameObject.FindGameObjectWithTag("MainCamera");

        // Only active objects are returned here, which is why everything found is switched off and
        // tracked as 0 before the first pass.
        TraficLightControl = FindObjectsOfType(typeof(TraficLightControl)) as TraficLightControl[];
        if (TraficLightControl.Length == 0)
        {
            // Destroy takes effect later, so the rest of Start still runs on the empty array.
            Destroy(this);
        }

        TraficLightControlt_Active = new int[TraficLightControl.Length];
        while (TraficLightControl.Length >= i+1)
        {
            TraficLightControl[i].gameObject.SetActive(false);
            TraficLightControlt_Active[i] = 0;
            i++;
        }
        i = 0;
        FirstStart = true;


    }

    public void Start_newTraficLightControl()
    {
        TraficLightControl.GetLength(0);
        // Inactive objects are included, so controllers switched off by this class are found again.
        TraficLightControl = FindObjectsOfType(typeof(TraficLightControl), true) as TraficLightControl[];

        if (TraficLightControl.Length == 0)
        {
            Destroy(this);
        }

        TraficLightControlt_Active = new int[TraficLightControl.Length];
        i = 0;
        while (TraficLightControl.Length >= i + 1)
        {
            TraficLightControl[i].gameObject.SetActive(false);
            TraficLightControlt_Active[i] = 0;
            i++;
        }
        i = 0;
        FirstStart = true;
        LOD_Restart_TraficLightControl = false;
    }


    void FixedUpdate () {
        

        if (FirstStart)
        {
            // This loop's i is local, so the round-robin cursor stays where it was.
            for (int i = 0; i < TraficLightControl.Length; i++)
            {
                if(TraficLightControl[i] != null && GOcamera != null)
                {
                    if (Vector3.Distance(GOcamera.transform.position, TraficLightControl[i].transform.position) > Data.StreetLightsLOD)
                    {
                        if (TraficLightControlt_Active[i]!= 0)
                        {
                            TraficLightControl[i].gameObject.SetActive(false);
                            TraficLightControlt_Active[i] = 0;
                        }
                        
                    }
                    else if (TraficLightControlt_Active[i] != 1)
                    {
                        TraficLightControl[i].gameObject.SetActive(true);
                        TraficLightControlt_Active[i] = 1;
                    }

                }
                
            }
            FirstStart = false;
        }

        // A rescan resets the cursor to 0 and FirstStart to true, so the next step sorts all the
        // lights again.
        if (LOD_Restart_TraficLightControl)
        {
            Start_newTraficLightControl();
        }

        // Skipped when no controllers were found.
        if (i < TraficLightControl.Length)
        {
            if (TraficLightControl[i] != null)
            {
                if (Vector3.Distance(GOcamera.transform.position, TraficLightControl[i].transform.position) > Data.StreetLightsLOD)
                {
                    if (TraficLightControlt_Active[i] != 0)
                    {
                        TraficLightControl[i].gameObject.SetActive(false);
                        TraficLightControlt_Active[i] = 0;
                    }

                }
                else if (TraficLightControlt_Active[i] != 1)
                {
                    TraficLightControl[i].gameObject.SetActive(true);
                    TraficLightControlt_Active[i] = 1;
                }


            }

        }

        // With 40 controllers at 50 fixed steps per second, each is rechecked every 0.8 seconds.
        i++;
        if (i > TraficLightControl.Length - 1)
        {
            i = 0;
        }


    }
}
