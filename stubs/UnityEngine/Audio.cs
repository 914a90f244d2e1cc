// Stand-in for UnityEngine.Audio (AudioMixer, AudioMixerSnapshot): no sound; the mixer keeps its exposed floats and current snapshot.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>The snapshot last transitioned to.</summary>
        public AudioMixerSnapshot currentSnapshot { get; internal set; }

        public bool SetFloat(string name, float value) { floats[name] = value; return true; }
        public bool GetFloat(string name, out float value) => floats.TryGetValue(name, out value);
    }

    public class AudioMixerSnapshot : Object
    {
        /// <summary>The mixer this snapshot belongs to (the host sets it).</summary>
        public AudioMixer audioMixer { get; set; }

        public void TransitionTo(float timeToReach)
        {
            if (audioMixer != null) audioMixer.currentSnapshot = this;
        }
    }
}
