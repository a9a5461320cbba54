/*
 * Raises the static trigerActive flag and hides the Exclaimation object when a particle hits this
 * object. Because othercol is cleared again at once, LateUpdate drops the flag, so it stays true
 * only until this object's next LateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnTriggerEnterFire : MonoBehaviour {

public static bool trigerActive;
    GameObject othercol;
public GameObject Exclaimation;

    void OnParticleCollision(GameObject other) {

        if (Exclaimation.activeSelf)
        {
            Exclaimation.SetActive(false);
        }
        
        othercol = other;

        trigerActive = true;
        
        othercol = null;
        
    }
          
    public void LateUpdate()
    {
        if (othercol == null)
        {
            trigerActive = false;
        }
    }
    
}
