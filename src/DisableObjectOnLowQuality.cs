/*
 * Deactivates its object only when the stored QualityLevel is -1; a missing key or any other value
 * leaves it active.
 */
using UnityEngine;

public class DisableObjectOnLowQuality: MonoBehaviour
{
    void Start ()
	{
       
        if (PlayerPrefs.HasKey("QualityLevel"))
        {
            int Quality = PlayerPrefs.GetInt("QualityLevel");
            if (Quality == -1)
            {
                gameObject.SetActive(false);
            }
        }
    }

}
