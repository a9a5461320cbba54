// Stand-in for the car physics package: one wheel of the car; it simulates nothing.
using UnityEngine;

public class Wheel : MonoBehaviour
{
}
