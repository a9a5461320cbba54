/*
 * Halts a NavMeshAgent pedestrian when its TrigerCheck reports a collider tagged StopCollider,
 * Car_bot, LoadLevelTrigger or Player, and resumes it at speed 2 once the trigger clears. The
 * cached speed field records which state was applied last, so the agent's speed and tag are
 * written only when the state changes.
 */
using UnityEngine;
using UnityEngine.AI;
using SWS;

public class PedestrianCityMoveRaycast : MonoBehaviour
{
    public NavMeshAgent NavMeshAgentController;
    public TrigerCheck TrigerCheck;
    
    private float speed;
    

    
    /// <summary>
    /// Public because PedestrianRandomSpawn calls it directly on each new instance.
    /// </summary>
    public  void Start ()
    {
        NavMeshAgentController = GetComponent<NavMeshAgent>();
        speed = NavMeshAgentController.speed = 2f;
        TrigerCheck.TrigerActivate = false;
    }

    void OnEnable()
    {
        // Resetting on both enable and disable means a reused pedestrian starts walking with a
        // cleared trigger.
        TrigerCheck.TrigerActivate = false;
        speed   = NavMeshAgentController.speed = 2f;
    }
    void OnDisable()
    {
        TrigerCheck.TrigerActivate = false;
        speed=NavMeshAgentController.speed = 2f;
    }

   
    void FixedUpdate()
    {
        if (TrigerCheck.TrigerActivate)
        { 
           if (speed != 0)
            {
                if (TrigerCheck.objectCollider.tag == "StopCollider"||
                    TrigerCheck.objectCollider.tag == "Car_bot" ||
                    TrigerCheck.objectCollider.tag == "LoadLevelTrigger" ||
                    TrigerCheck.objectCollider.tag == "Player")
                {
                    NavMeshAgentController.speed = 0;
                    // While stopped the pedestrian takes the StopCollider tag, which is itself one
                    // of the tags that halts others running this script.
                    gameObject.tag = "StopCollider";
                    speed = 0;
                }
            }
        }
        else
        {
           
            if (speed != 2f)
            {
                
                NavMeshAgentController.speed = 2;
                gameObject.tag = "Pedestrian";
                speed = 2f;
            }
        }
        
    }

    
}
