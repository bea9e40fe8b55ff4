// Stand-ins for Unity's state-only components and assets: no rendering, sound or animation clips; each keeps the
// state the scripts set, readable back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, bool> parameters = new Dictionary<string, bool> ();

		/// <summary>No clip consumes a trigger here, so it stays set.</summary>
		public void SetTrigger (string name) { parameters [name] = true; }

		public void SetBool (string name, bool value) { parameters [name] = value; }

		public bool GetBool (string name) { return parameters.ContainsKey (name) && parameters [name]; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public bool loop;
		[NonSerialized] double playedAt = -1;

		public bool isPlaying {
			get { return playedAt >= 0 && (loop || Time.now < playedAt + (clip == null ? 0 : clip.length)); }
		}

		public void Play () { playedAt = Time.now; }
	}

	public class AudioListener : Behaviour
	{
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Every system lives for a fixed second after Play, and IsAlive ignores its argument;
		/// Unity goes by the system's own duration, looping and particles.
		/// </summary>
		const float duration = 1;
		[NonSerialized] double playedAt = -1;

		public void Play () { playedAt = Time.now; }

		public void Stop () { playedAt = -1; }

		public bool IsAlive (bool withChildren) { return playedAt >= 0 && Time.now < playedAt + duration; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Camera : Behaviour
	{
	}

	public class Sprite : Object
	{
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Text : Behaviour
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Button : Behaviour
	{
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}
}
