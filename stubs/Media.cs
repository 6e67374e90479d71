// Stand-in for the Unity engine's animation, rendering and sound (UnityEngine). Animation
// clips really run: time, speed, wrap modes and events. Nothing is drawn or heard: the parts
// keep their values and print, one line each, what a player would see or hear.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	public class AnimationState
	{
		public string name;
		public float length = 1, speed = 1, time;
		public WrapMode wrapMode;
		internal bool playing;
		internal List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();

		// An animation event: the method called on the object's scripts when the clip passes time.
		public AnimationState AddEvent(float time, string method)
		{
			events.Add(new KeyValuePair<float, string>(time, method));
			return this;
		}
	}

	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; }
		}

		public AnimationState AddClip(string name, float length, WrapMode wrapMode = WrapMode.Default)
		{
			return states[name] = new AnimationState { name = name, length = length, wrapMode = wrapMode };
		}

		// Plays the clip and stops the others; a clip already playing goes on from where it is.
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) { Engine.Say("error: no clip " + name + " on " + gameObject.name); return false; }
			foreach (AnimationState other in states.Values)
				if (other != s) { other.playing = false; other.time = 0; }
			s.playing = true;
			return true;
		}

		/// <summary>
		/// The fade length is ignored and the clip switches at once through Play, whereas Unity's
		/// CrossFade blends into the clip over fadeLength seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }

		public void Stop()
		{
			foreach (AnimationState s in states.Values) { s.playing = false; s.time = 0; }
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in new List<AnimationState>(states.Values))
			{
				if (!s.playing) continue;
				float from = s.time;
				s.time += dt * s.speed;
				for (; s.wrapMode == WrapMode.Loop && s.time >= s.length && s.length > 0; s.time -= s.length, from = -1)
					Events(s, from, s.length);
				Events(s, from, s.time);
				if (s.time < s.length || s.wrapMode == WrapMode.Loop) continue;
				// PingPong ends here like Once, stopping and rewinding, whereas Unity plays a
				// PingPong clip back and forth without end.
				if (s.wrapMode == WrapMode.ClampForever) s.time = s.length;
				else { s.playing = false; s.time = 0; }
			}
		}

		void Events(AnimationState s, float from, float to)
		{
			foreach (KeyValuePair<float, string> e in s.events)
				if (e.Key > from && e.Key <= to && s.playing) Engine.Send(gameObject, e.Value);
		}

		internal override Component Copy()
		{
			Animation a = (Animation)base.Copy();
			a.states = new Dictionary<string, AnimationState>();
			foreach (AnimationState s in states.Values)
				a.AddClip(s.name, s.length, s.wrapMode).events.AddRange(s.events);
			return a;
		}
	}

	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object
	{
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Font : Object
	{
		public Material material;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class TextMesh : Component
	{
		string shown = "";
		public Font font;

		public string text
		{
			get { return shown; }
			set
			{
				if (value != shown) Engine.Say("text " + gameObject.name + ": " + value.Replace("\n", " / "));
				shown = value;
			}
		}
	}

	public static class GUI
	{
		public static Color color = new Color(1, 1, 1, 1);
		public static int depth;
		/// <summary>
		/// Draws nothing and ignores both arguments, whereas Unity draws the texture in the
		/// rectangle during OnGUI.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class GUILayout
	{
		static string shown;

		public static void Label(string text)
		{
			if (text != shown) Engine.Say("label: " + text.Trim());
			shown = text;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, spatialBlend, dopplerLevel = 1;
		public bool loop;
		public AudioRolloffMode rolloffMode;

		public void Play()
		{
			if (clip != null) Engine.Say("sound: " + clip.name);
		}
	}

	public class AudioListener : Component
	{
		public static bool pause;
		public static float volume = 1;
	}

	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename, int superSize)
		{
			Engine.Say("screenshot: " + filename + " at " + superSize + "x");
		}
	}

	/// <summary>
	/// Empty here, while Unity's Gyroscope carries the device's rotation rate, attitude and an
	/// enabled switch.
	/// </summary>
	public class Gyroscope { }
}
