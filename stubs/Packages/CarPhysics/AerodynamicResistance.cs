// Stand-in for the car physics package: air drag on the car body; it holds the drag force only.
using UnityEngine;

public class AerodynamicResistance : MonoBehaviour
{
    public float dragForce;
}
