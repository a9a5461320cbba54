// Stand-in for the car physics package: the arcade driving assist, switched on and off through enabled.
using UnityEngine;

public class Arcader : MonoBehaviour
{
}
