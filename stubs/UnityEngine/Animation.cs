// Stand-in for the Unity engine's Animator and AnimatorStateInfo (keeps the time a state was played at and
// the parameters set; nothing is animated), AnimationCurve with Keyframe (evaluated by cubic Hermite
// interpolation between keys, as the engine does; keys made from a time and a value have flat tangents)
// and ParticleSystem (keeps its settings; there are no particles).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        float stateTime;

        public float speed { get; set; } = 1f;

        public void Play(string stateName)
        {
            Play(stateName, -1, 0f);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            stateTime = normalizedTime;
        }

        // The state last played; its time stays where Play put it, since nothing is animated.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(stateTime);
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly float time;

        internal AnimatorStateInfo(float normalizedTime)
        {
            time = normalizedTime;
        }

        // The state's time in loops played (the fraction is the progress through the current loop).
        public float normalizedTime
        {
            get { return time; }
        }
    }

    // A key with flat tangents.
    public struct Keyframe
    {
        internal readonly float time;
        internal readonly float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = (Keyframe[])keys.Clone();
            System.Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time));
        }

        // Before the first key and after the last the curve holds their values; between two keys it follows
        // the cubic Hermite curve through their values with their (flat) tangents. An empty curve is 0.
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            Keyframe last = keys[keys.Length - 1];
            if (time >= last.time)
            {
                return last.value;
            }
            int i = 0;
            while (time > keys[i + 1].time)
            {
                i++;
            }
            Keyframe k0 = keys[i];
            Keyframe k1 = keys[i + 1];
            float t = (time - k0.time) / (k1.time - k0.time);
            float h01 = t * t * (3f - 2f * t);
            return k0.value + (k1.value - k0.value) * h01;
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor { get; set; } = Color.white;
        public int maxParticles { get; set; } = 1000;

        public void Play()
        {
        }
    }
}
