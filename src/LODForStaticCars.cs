/*
 * Switches StaticCarAlarm objects on or off by their distance from the main camera, compared
 * against Data.StaticCarSpawnDistance. Start finds the cars and deactivates every one not tagged
 * Car. The first FixedUpdate checks all cars at once; after that each FixedUpdate checks a single
 * car, walking the list with the shared cursor i. StaticCars_Active mirrors each car's state (0
 * off, 1 on), so SetActive is only called on a change. Setting the static flag
 * LOD_Restart_StaticCars makes the next FixedUpdate rebuild the list through Start_newStaticCars.
 */
using UnityEngine;

public class LODForStaticCars : MonoBehaviour
{
    private GameObject GameCamera;
    public StaticCarAlarm[] StaticCars;
    private int i;
    /// <summary>
    /// Index-aligned with StaticCars. Entries for cars tagged Car start at the default 0 even
    /// though those cars stay active.
    /// </summary>
    private int[] StaticCars_Active;
    private bool FirstStarts = true;
    public static bool LOD_Restart_StaticCars = false;

    void Start()
    {
        GameCamera = GameObject.FindGameObjectWithTag("MainCamera");
        // This overload finds only active objects, so cars already disabled elsewhere are not in
        // the list.
        StaticCars = (FindObjectsOfType(typeof(StaticCarAlarm)) as StaticCarAlarm[]);
        StaticCars_Active = new int[StaticCars.Length];

        // Destroy takes effect after the frame, so Start still finishes; with an empty array the
        // loop does nothing.
        if (StaticCars.Length == 0)
        {
            Destroy(this);
        }

     
            while (StaticCars.Length >= i + 1)
            {
                if (StaticCars[i].tag != "Car")
            {
                 StaticCars[i].gameObject.GetComponent<StaticCarAlarm>().Camera = GameCamera.transform;
                  StaticCars[i].gameObject.SetActive(false);
                StaticCars_Active[i] = 0;
            }
           
                i++;
            }
        

        i = 0;
        FirstStarts = true;

    }
 /// <summary>
 /// Rebuilds the list including inactive objects, so cars switched off earlier are found again. It
 /// then sets them all off as Start does, resets the cursor and clears the restart flag.
 /// </summary>
 public void  Start_newStaticCars()
    {
        // Assigned but not read anywhere.
        int all = StaticCars.GetLength(0);
        StaticCars = (FindObjectsOfType(typeof(StaticCarAlarm), true) as StaticCarAlarm[]);
        StaticCars_Active = new int[StaticCars.Length];

        if (StaticCars.Length == 0)
        {
            Destroy(this);
        }

        i = 0;

        while (StaticCars.Length >= i + 1)
        {

            if (StaticCars[i].tag != "Car")
            {
                StaticCars[i].gameObject.GetComponent<StaticCarAlarm>().Camera = GameCamera.transform;
                StaticCars[i].gameObject.SetActive(false);
                StaticCars_Active[i] = 0;
            }
            i++;
        }


        i = 0;
        FirstStarts = true;
        LOD_Restart_StaticCars = false;
    }

     void FixedUpdate()
    {
        // One full pass right after setup, so nearby cars appear at once instead of waiting for
        // the cursor to reach them.
        if (FirstStarts)
        {
            for (int a = 0; a < StaticCars.Length; a++)
            {
                if (StaticCars[a] != null && GameCamera != null)
                {
                    if (Vector3.Distance(GameCamera.transform.position, StaticCars[a].transform.position) > Data.StaticCarSpawnDistance)
                    {
                        // Cars tagged Car are never switched off here, only on.
                        if (StaticCars[a].tag != "Car" && StaticCars_Active[a] != 0)
                        {
                            StaticCars[a].gameObject.SetActive(false);
                            StaticCars_Active[a] = 0;
                        }

                    }
                    else
                    {
                        if (StaticCars_Active[a] != 1)
                        {
                            StaticCars[a].gameObject.SetActive(true);
                            StaticCars_Active[a] = 1;
                        }
                    }
                }
            }
            FirstStarts = false;
        }

        if (LOD_Restart_StaticCars)
        {
            Start_newStaticCars();
        }


        // The bound check covers a list rebuilt with fewer entries. With 50 cars, each one is
        // rechecked every 50 physics steps.
        if (i < StaticCars.Length && StaticCars[i] != null)
        {
            if (Vector3.Distance(GameCamera.transform.position, StaticCars[i].transform.position) > Data.StaticCarSpawnDistance)
            {
                if (StaticCars[i].tag != "Car" && StaticCars_Active[i] != 0)
                {
                    StaticCars[i].gameObject.SetActive(false);
                    StaticCars_Active[i] = 0;
                }

            }
            else
            {
                if (StaticCars_Active[i] != 1)
                {
                    StaticCars[i].gameObject.SetActive(true);
                    StaticCars_Active[i] = 1;
                }
            }
        }

        i++;

        if (i > StaticCars.Length - 1)
        {
            i = 0;
        }
    }
}
