/*
 * Drives a traffic car along a randomly drawn chain of waypoints held in a ten-slot array.
 * Initialization must run first to find the AITraficCarController and allocate the arrays, and the
 * chain then grows from whatever slot 0 holds. Each RandomWaypoints or RandomFinishWaypoint picks
 * its successor through randomWay; that successor fills the next slot, and its MaxSpeedInWay is
 * stored at its own slot. AIrandomeNavigation steers toward the slot at waypointsInt and applies
 * the passed waypoint's speed limit. It redraws the chain from slot 0 when it passes a finish
 * waypoint or nears the end of the array.
 */
using UnityEngine;

public class AIRandomNavigation : MonoBehaviour {

        
		public Transform[] waypointsCont; 
        
        public int[] waypointsMaxSpeed;
        public int waypointsInt;
        
        public AIRandomTraficWaypointsContainer AIRandomTraficWaypointsContainer;
        private AITraficCarController AICarController;
        

       /// <summary>
       /// Chain length; the redraw loops stop at index 8, so slot 9 receives a transform but never
       /// a speed of its own.
       /// </summary>
       private int maxWaypoints = 10;

    public void Initialization()
    {

        AICarController = GetComponent<AITraficCarController>();

        waypointsCont = new Transform[maxWaypoints];
        waypointsMaxSpeed = new int[maxWaypoints];

    }


        /// <summary>
        /// Draws the chain from slot 0: each slot from 0 to 8 that holds a RandomWaypoints or
        /// RandomFinishWaypoint fills the next slot with its drawn successor. A null slot, or one
        /// with neither component, leaves the next slot as it was. The target then resets to slot
        /// 0, and that slot's speed becomes the car's limit.
        /// </summary>
        public void waypointsIntion()
    {
     
        waypointsInt = 0;
       
        for (int y = 0; y < maxWaypoints-1; y++)
        {
            

            if (waypointsCont[y] != null)
            {
                if (waypointsCont[y].GetComponent<RandomWaypoints>() != null)
                {
                    waypointsCont[y].GetComponent<RandomWaypoints>().randomWay();
                    waypointsCont[y + 1] = waypointsCont[y].GetComponent<RandomWaypoints>().randomWayTransform;
                    waypointsMaxSpeed[y] = waypointsCont[y].GetComponent<RandomWaypoints>().MaxSpeedInWay;



                }
                else if (waypointsCont[y].GetComponent<RandomFinishWaypoint>() != null)
                {
                    waypointsCont[y].GetComponent<RandomFinishWaypoint>().randomWay();
                    waypointsCont[y + 1] = waypointsCont[y].GetComponent<RandomFinishWaypoint>().randomWayTransform;
                    waypointsMaxSpeed[y] = waypointsCont[y].GetComponent<RandomFinishWaypoint>().MaxSpeedInWay;
                }
            }

           


        }

        AICarController.WayMaximumSpeed = waypointsMaxSpeed[waypointsInt];




    }


    /// <summary>
    /// Steering works as in the circle navigator: the target's local x times 0.16, clamped to
    /// -1..1. With a null target slot, nextWaypointPosition keeps its last value and the index does
    /// not advance.
    /// </summary>
    public void AIrandomeNavigation()
    {

        if (waypointsCont[waypointsInt] != null)
        {
            // distance ot waypoint.
            AICarController.nextWaypointPosition = AICarController.rigidTransform.InverseTransformPoint(waypointsCont[waypointsInt].position.x, AICarController.rigidTransform.position.y, waypointsCont[waypointsInt].position.z);

            // controlling
            AICarController.navigatorInput = Mathf.Clamp(AICarController.nextWaypointPosition.x * 0.16f, -1f, 1f);
        }

        // pass the waypoint
        if (AICarController.nextWaypointPosition.magnitude < AICarController.nextWaypointPassRadius && waypointsCont[waypointsInt] != null)
        {
            
            // A finish waypoint becomes slot 0 and the chain is drawn again, each speed at its
            // waypoint's slot as in waypointsIntion.
            if (waypointsCont[waypointsInt].GetComponent<RandomFinishWaypoint>() != null)
            {
              waypointsCont[0] = waypointsCont[waypointsInt];
              waypointsInt = 0;
              for (int j = 0; j < maxWaypoints-1; j++)
              {
                   
                
                if (waypointsCont[j].GetComponent<RandomWaypoints>() != null)
                {
                    waypointsCont[j].GetComponent<RandomWaypoints>().randomWay();
                    waypointsCont[j + 1] = waypointsCont[j].GetComponent<RandomWaypoints>().randomWayTransform;
                    waypointsMaxSpeed[j] = waypointsCont[j].GetComponent<RandomWaypoints>().MaxSpeedInWay;



                }
                else if (waypointsCont[j].GetComponent<RandomFinishWaypoint>() != null)
                {
                    waypointsCont[j].GetComponent<RandomFinishWaypoint>().randomWay();
                    waypointsCont[j + 1] = waypointsCont[j].GetComponent<RandomFinishWaypoint>().randomWayTransform;
                    waypointsMaxSpeed[j] = waypointsCont[j].GetComponent<RandomFinishWaypoint>().MaxSpeedInWay;
                }



               



            }

                // After the redraw waypointsInt is 0, so this reads the finish waypoint just moved
                // into slot 0; if it is a parking place, ParkingAI takes over the car.
                if (waypointsCont[waypointsInt].GetComponent<RandomFinishWaypoint>().parkingPlace == true)
                {
                    AICarController.ParkingAI();
                }
                
            }
          
       

            // The passed waypoint's limit governs the stretch to the next target: passing slot 3
            // applies waypointsMaxSpeed[3] and moves the target to slot 4.
            AICarController.WayMaximumSpeed = waypointsMaxSpeed[waypointsInt];
            waypointsInt++;
            
            // Reaching slot 8 moves the next target, the last slot, to slot 0 and rebuilds the chain.
            if (waypointsInt == waypointsCont.Length - 1)
            {
                waypointsCont[0] = waypointsCont[waypointsInt];
                waypointsInt = 0;
                for (int i = 0; i < waypointsCont.Length - 1; i++)
                {
                    // A slot carrying AI_EnablerCar stops the redraw there, so the slots after it
                    // keep their previous entries.
                    if (waypointsCont[i].GetComponent<AI_EnablerCar>() != null)
                    {
                        waypointsCont[i] = waypointsCont[i].transform;
                        
                        break;
                    }
                    else if (waypointsCont[i].GetComponent<RandomWaypoints>() != null)
                    {
                        waypointsCont[i].GetComponent<RandomWaypoints>().randomWay();
                        waypointsCont[i + 1] = waypointsCont[i].GetComponent<RandomWaypoints>().randomWayTransform;
                        waypointsMaxSpeed[i] = waypointsCont[i].GetComponent<RandomWaypoints>().MaxSpeedInWay;
                    }
                    else if (waypointsCont[i].GetComponent<RandomFinishWaypoint>() != null)
                    {
                        waypointsCont[i].GetComponent<RandomFinishWaypoint>().randomWay();
                        waypointsCont[i + 1] = waypointsCont[i].GetComponent<RandomFinishWaypoint>().randomWayTransform;
                        waypointsMaxSpeed[i] = waypointsCont[i].GetComponent<RandomFinishWaypoint>().MaxSpeedInWay;
                    }



                }


            }


       }


    }



}
