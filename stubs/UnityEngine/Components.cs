// Stand-in for the Unity engine's built-in components. Nothing is rendered or heard: each keeps the
// state the scripts set (enabled, colour, the clip or state last played, the sounds played) for the
// host to show.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class AnimationState
	{
		public float normalizedTime;
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string lastPlayed;

		/// <summary>
		/// Any clip name gets a state, created on first use. Unity returns null for a clip the
		/// component lacks.
		/// </summary>
		public AnimationState this[string clip] =>
			states.TryGetValue(clip, out AnimationState s) ? s : states[clip] = new AnimationState();

		/// <summary>
		/// Only records the name, and nothing animates; Unity plays the clip.
		/// </summary>
		public void Play(string clip) => lastPlayed = clip;

		public void CrossFade(string clip) => lastPlayed = clip;

		internal override Component CloneFor(GameObject owner)
		{
			var a = (Animation)base.CloneFor(owner);
			a.states = new Dictionary<string, AnimationState>();
			return a;
		}
	}

	public class Animator : Behaviour
	{
		public string lastState;

		public void Play(string stateName) => lastState = stateName;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public bool isPlaying;
		// Every sound started, in order: the clip of Play, or the clip given to PlayOneShot (null allowed).
		public List<AudioClip> played = new List<AudioClip>();

		public void Play()
		{
			// isPlaying never turns false again, unlike Unity, where it clears once the clip ends.
			isPlaying = true;
			played.Add(clip);
		}

		public void PlayOneShot(AudioClip oneShot) => played.Add(oneShot);

		internal override Component CloneFor(GameObject owner)
		{
			var a = (AudioSource)base.CloneFor(owner);
			a.played = new List<AudioClip>();
			return a;
		}
	}

	public class ParticleSystem : Component
	{
		public int plays, emitted;
		public void Play() => plays++;
		public void Emit(int count) => emitted += count;
	}

	public class Camera : Behaviour
	{
		public const float ScreenWidth = 1920, ScreenHeight = 1080;
		public float aspect = 16f / 9f;
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject go = Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy);
				return go?.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / ScreenWidth - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / ScreenHeight - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}
}
