/*
 * Moves the object a fixed distance each physics step, regardless of step time. SpeedX 1 gives
 * 0.38 units per step, which is 19 units per second at Unity's default 50 steps.
 */
using UnityEngine;

public class TransformMove : MonoBehaviour
{
    Transform Transform;
    public float SpeedX;
    public float SpeedY;
    public float SpeedZ;

    float Speed = 0.38f;
    void Start()
    {
        Transform = gameObject.GetComponent<Transform>();
    }

    void FixedUpdate()
    {
        Transform.position = new Vector3(
            Transform.position.x + SpeedX * Speed,
            Transform.position.y + SpeedY * Speed,
            Transform.position.z + SpeedZ * Speed);
    }
}
