// Stand-in for UnityEngine.Animator (Unity 4) with no controller asset: parameters are kept by name,
// and the clip that the host last played is the current one. The host fires the animation events.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object { }

    public struct AnimationInfo
    {
        public AnimationClip clip;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        AnimationClip current;

        public float speed = 1f;
        public bool applyRootMotion;

        public void SetTrigger(string name) { bools[name] = true; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { int v; ints.TryGetValue(name, out v); return v; }

        public void Play(string stateName) { current = new AnimationClip { name = stateName }; }

        public AnimationInfo[] GetCurrentAnimationClipState(int layerIndex)
        {
            if (current == null) return new AnimationInfo[0];
            return new AnimationInfo[] { new AnimationInfo { clip = current } };
        }
    }
}
