/*
 * On start, searches every group's scenes in the Resources container for LevelName, stores the
 * match's load string statically and loads the container's loading scene.
 */
using UnityEngine;

public class LevelManager_LoadLevelOnStart : MonoBehaviour
{
    public string LevelName;

    void Start()
    {
        /// Load Containers
        LM_LevelsContainer Container = Instantiate(Resources.Load("LM_LevelsContainer", typeof(LM_LevelsContainer))) as LM_LevelsContainer;

        for (var i = 0; i < Container.Groups.Count; i++)
        {
            for (var l = 0; l < Container.Groups[i].SceneObject_.Count; l++)
            {
                // No match loads nothing; the search continues past a match, so a later match
                // overwrites the stored name.
                if (Container.Groups[i].SceneObject_[l].NameScene == LevelName)
                {
                    LevelManager_Data.LevelManager_SceneNameToLoad = Container.Groups[i].SceneObject_[l].SceneLoadString;
                    Application.LoadLevel(Container.LoadingScenestring);
                }
            }
        }
    }
}
