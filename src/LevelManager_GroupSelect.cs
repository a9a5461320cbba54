/*
 * On Awake, gathers every active LevelManager_LevelPage in the loaded scenes into both GroupsRaw
 * and Buttons, running two separate FindObjectsOfType searches.
 */
using UnityEngine;

public class LevelManager_GroupSelect : MonoBehaviour {
	public LevelManager_LevelPage[] GroupsRaw;
	public LevelManager_LevelPage[] Buttons;
	public GameObject[] Groups;
	private void Awake()
	{
		GroupsRaw = FindObjectsOfType(typeof(LevelManager_LevelPage)) as LevelManager_LevelPage[];
		Buttons = FindObjectsOfType(typeof(LevelManager_LevelPage)) as LevelManager_LevelPage[];
		for (int i = 0; i < GroupsRaw.Length; i++)
		{
		}
	}
	
	private void Update()
	{
	}
}
