/*
 * Destroys its own game object once it loses UI selection.
 */
using UnityEngine;

public class LevelManager_DisableStartButton : MonoBehaviour, UnityEngine.EventSystems.IDeselectHandler
{
    public void OnDeselect(UnityEngine.EventSystems.BaseEventData eventData)
    {
        Destroy(gameObject);
    }


}
