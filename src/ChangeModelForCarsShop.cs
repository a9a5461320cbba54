/*
 * Shows the player's selected car in the shop, or one the player is previewing there. It swaps the
 * body and wheel meshes from the Cars_Parameters_MeshAndIcon asset in Resources. It also drives
 * exhaust particles and body lights, and bobs the model vertically between preset points. Awake
 * does the full setup and records the selection it used. FixedUpdate compares that record with
 * Data.SelectedCarsGroupNum and Data.SelectedCarIconNum and calls Awake again when they differ.
 * While the shop is open and the car is being dragged, FixedUpdate lights the body and plays
 * exhaust, and it stops them otherwise. Update, NextPoint and the two positioning methods share
 * Offset, CurrentPoint and TargetPoint to animate the height.
 */
using UnityEngine;

public class ChangeModelForCarsShop : MonoBehaviour
{
	/// <summary>
	/// GasSystem groups the exhaust particle systems of one body variant. AllGasSystem and
	/// AllLightsForBody are indexed together: index 0 serves car groups 0 and 1, and any other
	/// group uses the shop page number as the index.
	/// </summary>
	public int GasSystemParametr = 0;

	[System.Serializable]
	public class GasSystem
	{
		public ParticleSystem[] Gas = new ParticleSystem[2];
	}

    public MeshFilter PlayerBodyMesh;
    public MeshFilter[] PlayerWheels;
	public GasSystem[] AllGasSystem;
	public GameObject[] AllLightsForBody;
	public AlarmMision[] AlarmMision;

	private SwipeControl swipeControl;
    /// <summary>
    /// The selection Awake last applied; FixedUpdate compares it with Data to detect a change.
    /// </summary>
    int CarsGroupNum;
    int CarIconNum;
    public float time;

    Cars_Parameters_MeshAndIcon Cars_Parameters;

	public Transform[] MovePoints;
	public bool IsWorking;

	public int StartPoint;
	public int TargetPointNum = 1;
	
	/// <summary>
	/// Offset is the 0-to-1 progress from CurrentPoint to TargetPoint. With MoveTime 5 it reaches 1
	/// after about five seconds.
	/// </summary>
	public float Offset;
	public bool MoveAnimationForShop=true;
	public float MoveTime = 5f;
	
	private Vector3[] MovePositions;
	private Vector3 TargetPoint;
	private Vector3 CurrentPoint;
	private float y;


    // Use this for initialization
    void Awake()
    {

        // Every mesh lookup in ChangeMesh and RandomChangeMesh goes through this asset, loaded
        // again each time Awake runs.
        Cars_Parameters = Resources.Load("Cars_Parameters_MeshAndIcon", typeof(Cars_Parameters_MeshAndIcon)) as Cars_Parameters_MeshAndIcon;
		
		if(MoveAnimationForShop)
		{
		
			// Only the Y of these cached positions is used by Update.
			MovePositions = new Vector3[MovePoints.Length];
			for(int i = 0; i < MovePoints.Length; i++)
			{
				MovePositions[i] = MovePoints[i].position;
			}
			
			// The start index is forced to 1 whatever the inspector holds, so MovePoints needs at
			// least two entries. Current and target are set to the same point, so the model starts
			// at rest.
			StartPoint=1;
			
			CurrentPoint = MovePositions[StartPoint];
			TargetPoint = MovePositions[StartPoint];
			TargetPointNum = StartPoint;
		}
		
		

        swipeControl = GameObject.FindObjectOfType(typeof(SwipeControl)) as SwipeControl;
        // Every light and exhaust is reset to off before the branch below switches on only the
        // ones for the current car. This stops effects from a previous selection lingering when
        // Awake is rerun.
        for (int i = 0; i < AllLightsForBody.Length; i++)
        {
            AllLightsForBody[i].SetActive(false);
        }
       
        PlayerBodyMesh.gameObject.SetActive(false);

        for (int i = 0; i < AllGasSystem.Length; i++)
        {
            for (int j = 0; j < AllGasSystem[i].Gas.Length; j++)
            {
                if (AllGasSystem[i].Gas[j].gameObject.GetComponent<ExhaustFxController>() !=null)
                {
                    AllGasSystem[i].Gas[j].gameObject.GetComponent<ExhaustFxController>().enabled = false;
                }
				AllGasSystem[i].Gas[j].Stop();
            }

            
        }
        PlayerBodyMesh.gameObject.SetActive(true);

        // Inside the shop an unsaved preview selection takes precedence; outside it, the saved
        // selection is always shown.
        if (UI_MainMenuCanvasController.CarsShopisOpened)
        {
            if (!UI_CarsShop_Menu.changeMeshNoSave)
            {
                ChangeMesh(Data.SelectedCarsGroupNum, Data.SelectedCarIconNum);
            }
            else
            {
                ChangeMesh(UI_CarsShop_Menu.corentSelectedCarsGroupNum, UI_CarsShop_Menu.corentSelectedCarIconNum);
            }
        }
        else
        {
            ChangeMesh(Data.SelectedCarsGroupNum, Data.SelectedCarIconNum);
        }


        if (Data.SelectedCarsGroupNum < 2)
        {
            for (int i = 0; i < AllGasSystem[0].Gas.Length; i++)
            {
                if (AllGasSystem[0].Gas[i].gameObject.GetComponent<ExhaustFxController>() != null)
                {
                    AllGasSystem[0].Gas[i].gameObject.GetComponent<ExhaustFxController>().enabled = true;

                    if (Data.SelectedCarsGroupNum == 1 && Data.SelectedCarIconNum == 1)
                    {
						// The tint depends on the icon within group 1. For example, icon 1 lerps
						// black to red by 0.5, giving (0.5, 0, 0). Icon 2 gives (1, 0.3, 0.3).
						// Icon 4 uses the public time field as the factor. Any other car in groups
						// 0 and 1 gets plain grey.
						AllGasSystem[0].Gas[i].startColor = Color.LerpUnclamped(Color.black,Color.red,0.5f);
                    }
                    else if (Data.SelectedCarsGroupNum == 1 && Data.SelectedCarIconNum == 2)
                    {
						AllGasSystem[0].Gas[i].startColor = Color.LerpUnclamped(Color.red,Color.white,0.3f);
                    }
					else if (Data.SelectedCarsGroupNum == 1 && Data.SelectedCarIconNum == 3)
					{
						AllGasSystem[0].Gas[i].startColor = Color.LerpUnclamped(Color.black,Color.grey,0.3f);
					}
                    else if (Data.SelectedCarsGroupNum == 1 && Data.SelectedCarIconNum == 4)
                    {
                        AllGasSystem[0].Gas[i].startColor = Color.LerpUnclamped(Color.yellow, Color.red, time);
                    }

                    else
                    {
                        AllGasSystem[0].Gas[i].startColor = Color.grey;
                    }

					AllGasSystem[0].Gas[i].Play();
                    
					// The light is only switched on from inside this loop, so it stays off if no
					// exhaust has an ExhaustFxController.
					AllLightsForBody[0].SetActive(true);
                }




            }
				for (int i = 0; i < AlarmMision.Length; i++)
				{
					AlarmMision[i].Alarm = false;
				}

        }
		else
        {
			// Groups 2 and above pick the exhaust and light set by the shop page number, not by
			// the car group.
			for (int i = 0; i < AllGasSystem[UI_CarsShop_Menu.UI_CarsShop_Menu_PageNum].Gas.Length; i++)
			{
				if (AllGasSystem[UI_CarsShop_Menu.UI_CarsShop_Menu_PageNum].Gas[i].gameObject.GetComponent<ExhaustFxController>() != null)
				{
					AllGasSystem[UI_CarsShop_Menu.UI_CarsShop_Menu_PageNum].Gas[i].gameObject.GetComponent<ExhaustFxController>().enabled = true;
					AllGasSystem[UI_CarsShop_Menu.UI_CarsShop_Menu_PageNum].Gas[i].Play();

					AllLightsForBody[UI_CarsShop_Menu.UI_CarsShop_Menu_PageNum].SetActive(true);
				}
				
			}

			if(AlarmMision.Length > 0)
			{
				for (int i = 0; i < AlarmMision.Length; i++)
				{
					AlarmMision[i].Alarm = false;
				}
			}

        }

        // Recording the applied selection last means the comparison in FixedUpdate only triggers
        // again on a new change.
        CarsGroupNum = Data.SelectedCarsGroupNum;
        CarIconNum = Data.SelectedCarIconNum;




    }


    /// <summary>
    /// The indices must be valid for AllGroup and its Cars list; the call does nothing if AllGroup
    /// is empty or the slot is null.
    /// </summary>
    public void ChangeMesh(int CarsGroupNum, int CarIconNum)
    {
        if (Cars_Parameters.AllGroup.Count > 0)
        {
            if (Cars_Parameters.AllGroup[CarsGroupNum].Cars[CarIconNum] != null)
            {

                PlayerBodyMesh.mesh = Cars_Parameters.AllGroup[CarsGroupNum].Cars[CarIconNum].CarMesh;

                // When a CarDamage sits above the body, its first mesh filter and mesh collider
                // are pointed at the new body. The collider's shared mesh is replaced too, so
                // CarDamage works on the swapped mesh.
                if (PlayerBodyMesh.gameObject.GetComponentInParent<CarDamage>() != null)
                {
                    PlayerBodyMesh.GetComponent<MeshCollider>().sharedMesh = PlayerBodyMesh.mesh;
                    PlayerBodyMesh.gameObject.GetComponentInParent<CarDamage>().meshFilters[0] = PlayerBodyMesh;
                    PlayerBodyMesh.gameObject.GetComponentInParent<CarDamage>().meshCollider = PlayerBodyMesh.GetComponent<MeshCollider>();
                }

                // Wheel i takes wheelMesh[i], so each car entry needs at least as many wheel
                // meshes as PlayerWheels has.
                for (int i = 0; i < PlayerWheels.Length; i++)
                {
                    PlayerWheels[i].mesh = Cars_Parameters.AllGroup[CarsGroupNum].Cars[CarIconNum].wheelMesh[i];
                }
            }
		}
       
    }

    /// <summary>
    /// Random.Range with integers excludes the upper bound, so both draws stay within the lists. At
    /// least one group must hold cars, because the loop keeps redrawing until it lands on a
    /// non-empty group.
    /// </summary>
    public void RandomChangeMesh()
    {
        int rCarsGroupNum = UnityEngine.Random.Range(0, Cars_Parameters.AllGroup.Count);

        while (Cars_Parameters.AllGroup[rCarsGroupNum].Cars.Count == 0)
        {
            rCarsGroupNum = UnityEngine.Random.Range(0, Cars_Parameters.AllGroup.Count);
        }

        int rCarIconNum = UnityEngine.Random.Range(0, Cars_Parameters.AllGroup[rCarsGroupNum].Cars.Count);

        ChangeMesh(rCarsGroupNum, rCarIconNum);
        
    }

    void OnEnable()
    {
        // Resetting this to 0 means that, on enable, a saved selection in any group other than 0
        // fails the check in FixedUpdate, so Awake runs again.
        CarsGroupNum = 0;
    }
    void FixedUpdate()
    {
		// Lights and exhaust show only while the shop is open and the car is being dragged for
		// rotation.
		if(UI_MainMenuCanvasController.CarsShopisOpened)
		{
        if (Data.SelectedCarsGroupNum < 2)
        {
            if (swipeControl.IsDraging && UI_CarsShop_Menu.RotationActiveCar_bool)
            {
                AllLightsForBody[0].SetActive(true);

				for (int i = 0; i < AllGasSystem[0].Gas.Length; i++)
				{
                    if (Data.SelectedCarsGroupNum == 1 && Data.SelectedCarIconNum == 1)
                    {
						AllGasSystem[0].Gas[i].startColor = Color.LerpUnclamped(Color.black,Color.red,0.5f);
                    }
                    else if (Data.SelectedCarsGroupNum == 1 && Data.SelectedCarIconNum == 2)
                    {
						// For icons 2 and 3 the lerp factors here differ from the ones Awake uses,
						// and icon 4 uses a fixed 0.5 instead of the time field.
						AllGasSystem[0].Gas[i].startColor = Color.LerpUnclamped(Color.red,Color.white,0.25f);
                    }
					else if (Data.SelectedCarsGroupNum == 1 && Data.SelectedCarIconNum == 3)
					{
						AllGasSystem[0].Gas[i].startColor = Color.LerpUnclamped(Color.black,Color.grey,0.5f);
					}
                    else if (Data.SelectedCarsGroupNum == 1 && Data.SelectedCarIconNum == 4)
                    {
                        AllGasSystem[0].Gas[i].startColor = Color.LerpUnclamped(Color.yellow, Color.red, 0.5f);
                    }
                    else
                    {
                        AllGasSystem[0].Gas[i].startColor = Color.grey;
                    }

					AllGasSystem[0].Gas[i].Play();
                }
                  
            }
            else
            {
                AllLightsForBody[0].SetActive(false);
                for (int i = 0; i < AllGasSystem[0].Gas.Length; i++)
                {
					AllGasSystem[0].Gas[i].Stop();
                }
            }
        }
        else
        {
            if (swipeControl.IsDraging && UI_CarsShop_Menu.RotationActiveCar_bool)
            {
                for (int j = 0; j < AllLightsForBody.Length; j++)
                {
                    AllLightsForBody[j].SetActive(false);
                }
                for (int i = 0; i < AllGasSystem[UI_CarsShop_Menu.UI_CarsShop_Menu_PageNum].Gas.Length; i++)
                {
					AllGasSystem[UI_CarsShop_Menu.UI_CarsShop_Menu_PageNum].Gas[i].Play();
				}
                AllLightsForBody[UI_CarsShop_Menu.UI_CarsShop_Menu_PageNum].SetActive(true);
                   
            }
            else
            {
                for (int j = 0; j < AllLightsForBody.Length; j++)
                {
                    AllLightsForBody[j].SetActive(false);
                }

                for (int i = 0; i < AllGasSystem[UI_CarsShop_Menu.UI_CarsShop_Menu_PageNum].Gas.Length; i++)
                {
					AllGasSystem[UI_CarsShop_Menu.UI_CarsShop_Menu_PageNum].Gas[i].Stop();
				}
            }

            // For groups 2 and above the mesh is reapplied on every physics step, following the
            // preview or the saved selection.
            if (UI_CarsShop_Menu.changeMeshNoSave)
            {
                
                    
                ChangeMesh(UI_CarsShop_Menu.corentSelectedCarsGroupNum, UI_CarsShop_Menu.corentSelectedCarIconNum);
                }
            else
            {
                
                    
                ChangeMesh(Data.SelectedCarsGroupNum, Data.SelectedCarIconNum);
                }
            }
		}

        // This check runs whether or not the shop is open, so any change to the saved selection
        // rebuilds the model through Awake.
        if (Data.SelectedCarsGroupNum != CarsGroupNum || Data.SelectedCarIconNum != CarIconNum)
        {
            Awake();
        }

    }

	void Update()
	{
		
		if(MoveAnimationForShop)
		{
			// Only the height moves. Mathf.Lerp clamps Offset above 1, so the model rests at
			// TargetPoint until NextPoint is called.
			Offset += Time.deltaTime/MoveTime;
			
			// A step forward needs IsWorking set from elsewhere, and the next index must exist.
			// NextPoint clears IsWorking, so each flag set allows just one step.
			if(Offset > 1f & TargetPointNum < MovePositions.Length-1 && IsWorking)
			{
				NextPoint();
			}
			
			y = Mathf.Lerp(CurrentPoint.y,TargetPoint.y,Offset);
			transform.position = new Vector3(transform.position.x,y,transform.position.z);
			
		}
		
	}
		
	/// <summary>
	/// The old target becomes the start and the next point becomes the target. Offset is reset to
	/// 0, so the new leg starts from the beginning.
	/// </summary>
	public void NextPoint()
	{
		Offset = 0;
		
		CurrentPoint = MovePositions[TargetPointNum];
		TargetPoint = MovePositions[TargetPointNum+1];
		
		MoveAnimationForShop = true;
		TargetPointNum++;
		
		IsWorking = false;
	}
	
	/// <summary>
	/// Changes only the target, keeping CurrentPoint and Offset. If Offset is already past 1, the
	/// model jumps straight to the new height.
	/// </summary>
	public void StrartPosotion (int pos)
	{
		TargetPointNum = pos;
		TargetPoint = MovePositions[TargetPointNum];
		MoveAnimationForShop = true;
		
		IsWorking = false;
	}
	/// <summary>
	/// Sets current and target to the same point, so the model snaps there and holds still.
	/// </summary>
	public void SetPosotion (int TargetPointStart)
	{
		CurrentPoint = MovePositions[TargetPointStart];
		TargetPoint = MovePositions[TargetPointStart];
		TargetPointNum = TargetPointStart;
		

	}
	
}
