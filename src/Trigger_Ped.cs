/*
 * Handles what a moving object hits through its trigger or collider. A pedestrian is replaced by a
 * spawned Pedestrian prefab posed the same way. Hydrants and light poles get their Contact call,
 * and loose "NoStatic" props get a Rigidbody. Light poles and props hit this way receive their own
 * Trigger_Ped with the same prefab, so a falling pole or prop can knock down pedestrians and other
 * objects in turn.
 */
using UnityEngine;


public class Trigger_Ped : MonoBehaviour {
    
public GameObject Pedestrian;

	void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Pedestrian") || col.gameObject.CompareTag("StopCollider"))
        {
            if(col.gameObject.GetComponent<CharacterRandomTexture>() != null)
            {
                    // The spawned copy is placed at the hit character's first root joint.
                    Vector3 pos = (col.gameObject.GetComponent<CharacterRandomTexture>().AllRoot_jnt[0]).transform.position;
                    GameObject phys = Instantiate(Pedestrian, new Vector3(pos.x, pos.y, pos.z), Quaternion.identity);
                    CharacterRandomTexture physTexture = phys.GetComponent<CharacterRandomTexture>();
                    CharacterRandomTexture hitTexture = col.GetComponent<CharacterRandomTexture>();

                    // Copies each joint position onto the copy, so the copy's joint array must be
                    // at least as long as the hit character's.
                    for (int i = 0; i < col.gameObject.GetComponent<CharacterRandomTexture>().AllRoot_jnt.Length ; i++)
                    {
                        physTexture.AllRoot_jnt[i].transform.position = hitTexture.AllRoot_jnt[i].transform.position;
                    }

                    // Indexes the copy's material array with the hit character's Argumentpub
                    // value.
                    physTexture.mash.GetComponent<Renderer>().material = physTexture.material[hitTexture.Argumentpub];
                    physTexture.Destroy_ped = true;
                    phys.transform.position = hitTexture.AllRoot_jnt[0].transform.position;
                    col.gameObject.SetActive(false);
                    // Sets Data.GameOver and counts the hit in PlayerPrefs for any pedestrian hit,
                    // whether by the car or by an object that received this component.
                    Data.GameOver = true;

                    PlayerPrefs.SetInt("TotalPedestrianHit", PlayerPrefs.GetInt("TotalPedestrianHit") + 1);
            }

        }

        if (col.GetComponent<WaterHydrant_onContact>() != null)
        {
            
            col.GetComponent<WaterHydrant_onContact>().enabled = true;
            col.GetComponent<WaterHydrant_onContact>().Contact();
        }

        if (col.GetComponent<Light_onContact>() != null)
        {
            // Checked first, so repeated hits do not add a second Trigger_Ped.
            if (col.gameObject.GetComponent<Trigger_Ped>()== null)
            {
                col.gameObject.AddComponent<Trigger_Ped>().Pedestrian = Pedestrian;
            }
            col.GetComponent<Light_onContact>().enabled = true;
            col.GetComponent<Light_onContact>().Contact();
        }
        // The Rigidbody check also guards the AddComponent below, so each prop is set up only
        // once.
        if (col.gameObject.CompareTag("NoStatic") && col.gameObject.GetComponent<Rigidbody>()==null)
        {
            col.gameObject.AddComponent<Rigidbody>();
            col.GetComponent <Rigidbody >().mass = 100;
            col.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
            col.gameObject.AddComponent<Trigger_Ped>().Pedestrian = Pedestrian;
        }

        
    }

    /// <summary>
    /// Solid collisions get the same prop setup as the trigger path, with each component added only
    /// if it is missing.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("NoStatic") )
        {
            if ( collision.gameObject.GetComponent<Rigidbody>() == null)
            {
                collision.gameObject.AddComponent<Rigidbody>();
                collision.gameObject.GetComponent<Rigidbody>().mass = 100;
                collision.gameObject.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
               
            }
            if(collision.gameObject.GetComponent<Trigger_Ped>() == null)
            {
                collision.gameObject.AddComponent<Trigger_Ped>().Pedestrian = Pedestrian;
            }
        }
    }


}
