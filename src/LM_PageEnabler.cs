/*
 * Switches a mission panel between its group info view and its levels page. It enables the panel's
 * GraphicRaycaster only when the levels page is shown, or while Data.DailyMissionFinish is set.
 * The raycaster is turned off whenever the info view opens or the object is disabled.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LM_PageEnabler : MonoBehaviour {
	
	public LM_MisionEnum ButtonName;
	public GameObject Group_info;
	public GameObject Levels_Page;
	private GraphicRaycaster thisRay;

	private LevelManager_LevelPage LM_LevelPage;

    void Awake()
    {
        thisRay = gameObject.GetComponent<GraphicRaycaster>();
    }

	public void Start()
	{
			// The level page reference is looked up only once, so an already set reference is
			// kept.
			if (Levels_Page.GetComponentInChildren<LevelManager_LevelPage>() !=null && LM_LevelPage==null)
			{
				LM_LevelPage = Levels_Page.GetComponentInChildren<LevelManager_LevelPage>();
			}
		if(thisRay != null)
		{
			thisRay.enabled = false;
		}
	}
	
	public void OpenGroup_info()
	{
		Group_info.SetActive(true);
		Levels_Page.SetActive(false);

		if(thisRay != null)
		{
			thisRay.enabled = false;
		}

	}
	
	public void OpenLevels_Page()
	{
		Group_info.SetActive(false);
		
		Levels_Page.SetActive(true);

		if(thisRay != null)
		{
			thisRay.enabled = true;
		}
	}

    void FixedUpdate()
    {
        // This keeps re-enabling the raycaster on every step while the flag is set, even after
        // OpenGroup_info turns it off.
        if (Data.DailyMissionFinish && gameObject.activeSelf)
        {
            if (thisRay != null)
            {
                thisRay.enabled = true;
            }
        }
    }

    void OnDisable()
    {

        if (thisRay != null)
        {
            thisRay.enabled = false;
        }

    }
}
