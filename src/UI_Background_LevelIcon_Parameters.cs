/*
 * A ScriptableObject asset, created from the editor's Create menu, that holds a serialized list of
 * name and sprite pairs for other code to read.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "UI_Background_LevelIcon_Parameters", menuName = "UI_Background_LevelIcon_Parameters")]

public class UI_Background_LevelIcon_Parameters : ScriptableObject
{
	public List<UI_Background_Icons> UI_All_Background_Icon = new List<UI_Background_Icons>(1);


	[System.Serializable]
	public class UI_Background_Icons
	{
		public string Background_IconsName = "value";
		public Sprite UI_Background_Icon;
	}
}
