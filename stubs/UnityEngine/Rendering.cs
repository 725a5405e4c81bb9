// A stand-in for Unity's engine: sprites, animators and the GUI, drawing nothing; the GUI keeps its labels for the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class SpriteRenderer : Component {

		public Bounds bounds;
		public Material material;
		public string sortingLayerName;
	}

	public class Material : Object {
	}

	public class Texture2D : Object {
	}

	public class GUISkin : Object {
	}

	public class GUIStyle {

		public static implicit operator GUIStyle (string name) => new GUIStyle ();
	}

	public struct AnimatorStateInfo {

		public int nameHash;
	}

	public class Animator : Behaviour {

		Dictionary<string, float> parameters = new Dictionary<string, float> ();
		List<(int state, Func<Animator, bool> when, float hold)> transitions = new List<(int, Func<Animator, bool>, float)> ();
		int state;
		float held;

		/// <summary>
		/// Uses string.GetHashCode, which can differ between runs, unlike Unity's hash, which is
		/// the same in every run.
		/// </summary>
		public static int StringToHash (string name) => name.GetHashCode ();

		public void SetBool (string name, bool value) => parameters[name] = value ? 1 : 0;
		public void SetFloat (string name, float value) => parameters[name] = value;
		public bool GetBool (string name) => GetFloat (name) != 0;
		public float GetFloat (string name) => parameters.GetValueOrDefault (name);

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) => new AnimatorStateInfo { nameHash = state };

		// The controller asset is missing: the scene gives the transitions that it would hold.
		// A state is entered while its condition holds, and kept at least hold seconds.
		public void AddTransition (string state, Func<Animator, bool> when, float hold = 0) => transitions.Add ((StringToHash (state), when, hold));

		internal void Step ()
		{
			if ((held -= Time.deltaTime) > 0)
			{
				return;
			}
			(state, _, held) = transitions.FirstOrDefault (t => t.when (this));
		}
	}

	public static class GUI {

		public static GUISkin skin;

		public static void Label (Rect position, string text, GUIStyle style) => Host.labels.Add (text);

		public static bool Button (Rect position, Texture2D image, GUIStyle style)
		{
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return Input.mouseDown && x >= position.x && x <= position.x + position.width && y >= position.y && y <= position.y + position.height;
		}
	}
}
