// Stand-in for the Unity engine: Animator and ParticleSystem holding their parameters and state; nothing is
// animated or emitted.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public float speed = 1f;

        T Get<T>(string name)
        {
            object v;
            return parameters.TryGetValue(name, out v) && v is T t ? t : default;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return Get<bool>(name);
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public int GetInteger(string name)
        {
            return Get<int>(name);
        }

        // No state machine consumes it, so a trigger stays set; GetBool reads it.
        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public Color startColor = Color.white;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
