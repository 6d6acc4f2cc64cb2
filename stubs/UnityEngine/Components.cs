// Stand-in for the Unity engine: what the scripts show, light, sound and animate. Nothing is drawn:
// sounds print their clip's name, and GUI.Box keeps its texts for the start to show.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return Object.FindObjectOfType(typeof(Camera)) as Camera; }
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour {
		public Color color = Color.white;
	}

	public static class GUI {
		/// <summary>
		/// The texts of the boxes drawn in the last frame.
		/// </summary>
		public static readonly List<string> boxTexts = new List<string>();

		public static void Box(Rect position, string text) {
			GUI.boxTexts.Add(text);
		}
	}

	public static class Screen {
		public static int width = 800;
		public static bool lockCursor;
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	/// <summary>
	/// Stands in for the speakers by printing the name of each clip that it plays.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play() {
			this.PlayOneShot(this.clip);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1) {
			Console.WriteLine("sound: " + clip.name + " (volume " + volumeScale.ToString(CultureInfo.InvariantCulture) + ")");
		}
	}

	public class AnimationEvent {
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object {
		public float length;
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt) {
			this.events.Add(evt);
		}
	}

	/// <summary>
	/// Plays one clip at a time; each event's function is sent to the object when its time passes.
	/// </summary>
	public class Animation : Behaviour {
		public AnimationClip clip;
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip playing;
		float playTime;

		public bool isPlaying { get { return this.playing != null; } }

		public void AddClip(AnimationClip clip, string newName) {
			this.clips[newName] = clip;
		}

		public bool Play() {
			return this.Play(this.clip);
		}

		public bool Play(string animation) {
			AnimationClip clip;
			return this.clips.TryGetValue(animation, out clip) && this.Play(clip);
		}

		bool Play(AnimationClip clip) {
			this.playing = clip;
			this.playTime = 0;
			return clip != null;
		}

		public void Stop() {
			this.playing = null;
		}

		internal void Advance(float step) {
			AnimationClip clip = this.playing;
			if (clip == null) {
				return;
			}
			float from = this.playTime;
			float to = this.playTime += step;
			foreach (AnimationEvent evt in clip.events) {
				if (evt.time > from && evt.time <= to) {
					this.SendMessage(evt.functionName);
				}
			}
			// An event may have started another clip; only the one that ran out stops.
			if (this.playing == clip && this.playTime >= clip.length) {
				this.playing = null;
			}
		}
	}
}
