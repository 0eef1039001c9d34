// Stand-in for the Unity engine's audio, particles and animation components. Nothing is heard or
// drawn: a sound played while not muted prints "sound: <name>".
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1;
		[SerializeField] bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			// Nothing clears the playing flag when the clip would end, so isPlaying stays true
			// until Stop; in Unity it turns false once the clip finishes.
			playing = true;
			Announce(clip);
		}

		public void PlayOneShot(AudioClip sound) { Announce(sound); }

		public void Stop() { playing = false; }

		void Announce(AudioClip sound)
		{
			if (!mute) Debug.Log("sound: " + (sound != null ? sound.name : name));
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		[SerializeField] bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name;
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		[SerializeField] List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName }); }

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}
	}
}
