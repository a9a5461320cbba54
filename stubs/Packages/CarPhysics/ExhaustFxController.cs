// Stand-in for the car physics package: the exhaust smoke effect, switched on and off through enabled.
using UnityEngine;

public class ExhaustFxController : MonoBehaviour
{
}
