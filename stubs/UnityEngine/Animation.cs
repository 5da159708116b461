// Stand-in for Unity's animation: the Animator keeps its parameters (no state machine is played),
// the legacy Animation plays queued clips in turn and sends their events to the object.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimatorControllerParameter
    {
        public string name { get; internal set; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> values = new Dictionary<string, bool>();

        /// <summary>
        /// Lists only the names set so far through SetBool or SetTrigger, whereas Unity lists every
        /// parameter of the controller.
        /// </summary>
        public AnimatorControllerParameter[] parameters => values.Keys.Select(k => new AnimatorControllerParameter { name = k }).ToArray();

        public void SetBool(string name, bool value) => values[name] = value;

        public bool GetBool(string name) => values.TryGetValue(name, out bool value) && value;

        // A trigger stays set until something reads it off; here it is read with GetBool.
        public void SetTrigger(string name) => values[name] = true;

        internal override void OnCloned() => values = new Dictionary<string, bool>(values);
    }

    public sealed class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public float length;

        public void AddEvent(AnimationEvent evt) => events.Add(evt);
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        readonly Queue<AnimationClip> queue = new Queue<AnimationClip>();
        AnimationClip playing;
        float at;

        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            clips[newName] = clip;
        }

        public void PlayQueued(string animation) => queue.Enqueue(clips[animation]);

        internal override void Tick()
        {
            if (!enabled) return;
            if (playing == null && queue.Count > 0)
            {
                playing = queue.Dequeue();
                at = 0;
            }
            if (playing == null) return;
            float from = at;
            at += Time.deltaTime;
            foreach (var e in playing.events.Where(e => e.time >= from && e.time < at).ToList()) SendMessage(e.functionName);
            if (at >= playing.length) playing = null;
        }
    }
}
