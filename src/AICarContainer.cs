/*
 * Holds eight public GameObject arrays, one per vehicle group that the field names, and has no
 * behaviour of its own.
 */
using UnityEngine;

public class AICarContainer : MonoBehaviour {
   
	public GameObject[] TestcarsContainer;
	public GameObject[] UteEmptyContainer;
	public GameObject[] VanSeperateContainer;
	public GameObject[] mail_milk_icecream_truckContainer;
	public GameObject[] LargeTruckContainer;
	public GameObject[] BusContainer;
	public GameObject[] LimoContainer;
	public GameObject[] OldCarContainer;
}
