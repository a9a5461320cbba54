// Stand-in for the Unity engine: physics components and queries. Nothing is simulated: rigidbodies and
// colliders hold their fields, queries find no hit, and collisions reach scripts only when the host or a
// test calls their messages.
using System;

namespace UnityEngine
{
    public enum RigidbodyInterpolation
    {
        Interpolate = 1
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public float drag;
        public bool freezeRotation;
        public RigidbodyInterpolation interpolation;

        public Vector3 worldCenterOfMass
        {
            get { return transform.position; }
        }

        // No simulation: the force changes the velocity as a continuous force would over one fixed step.
        public void AddForce(Vector3 force)
        {
            velocity += force * (Time.fixedDeltaTime / mass);
        }
    }

    public class PhysicMaterial : Object
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public PhysicMaterial material;
    }

    public class BoxCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex;
    }

    public class WheelCollider : Collider
    {
        public float motorTorque;
    }

    // What the engine hands to OnCollision* messages; the host or a test builds it.
    public class Collision
    {
        public Collider collider { get; set; }

        public GameObject gameObject
        {
            get { return collider == null ? null : collider.gameObject; }
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; }

        public Vector3 point { get; }

        public float distance { get; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            return false;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            return false;
        }
    }

    public struct LayerMask
    {
        // The layers of the game's project: Unity's built-in ones and those the scripts name.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "STOP" };

        public int value { get; set; }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }

        public static int NameToLayer(string layerName)
        {
            return layerName == "" ? -1 : Array.IndexOf(names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer != -1)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
    }
}
