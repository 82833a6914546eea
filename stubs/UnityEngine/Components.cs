// Stand-in for the Unity engine's built-in components (not the engine itself): nothing is drawn,
// heard or simulated beyond what the game's scripts count on. Renderers keep the colour, texture
// and offsets that they were given so that a test can read what would be shown; textures and
// clips are blank placeholders; colliders are spheres whose radius the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Every caller names "_Color" and "_MainTex", the material's main colour and texture.
	/// </summary>
	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		public void SetColor(string name, Color value) { color = value; }
		public void SetTextureOffset(string name, Vector2 value) { mainTextureOffset = value; }
		public void SetTextureScale(string name, Vector2 value) { mainTextureScale = value; }

		internal Material Clone() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	/// <summary>
	/// Draws nothing; keeps the line's first point so that a test can read where it starts.
	/// </summary>
	public class LineRenderer : Renderer
	{
		public Vector3 start;

		public void SetPosition(int index, Vector3 position)
		{
			if (index == 0)
				start = position;
		}
	}

	public class GUITexture : Behaviour
	{
	}

	public class Collider : Behaviour
	{
		public float radius = 0.5f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool mute;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Plays its clip; no sound is made.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	/// <summary>
	/// Clips by name with the lengths the host gives them, advanced in scaled time while the object
	/// is active.
	/// </summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, float> clips = new Dictionary<string, float>();
		readonly Queue<string> queued = new Queue<string>();
		string playing;
		float played;

		public void AddClip(string name, float length) { clips[name] = length; }

		public void Play(string name)
		{
			queued.Clear();
			playing = name;
			played = 0;
		}

		/// <summary>
		/// Starts when the clips before it have ended, at once when none plays.
		/// </summary>
		public void PlayQueued(string name)
		{
			if (playing == null)
				Play(name);
			else
				queued.Enqueue(name);
		}

		public bool IsPlaying(string name) { return playing == name; }

		internal void Advance(float seconds)
		{
			played += seconds;
			while (playing != null && played >= clips[playing])
			{
				played -= clips[playing];
				playing = queued.Count > 0 ? queued.Dequeue() : null;
			}
		}
	}
}
