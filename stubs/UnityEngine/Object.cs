// A stand-in for Unity's engine: objects, components and transforms, with only the members that the game's scripts call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {

		public string name;
		internal bool gone;

		public static implicit operator bool (Object o) => o != null && !o.gone && !(o is Component c && c.gameObject.gone);

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied and the rotation is ignored, while Unity copies any
			// Object and applies the rotation.
			GameObject copy = ((GameObject) original).Copy ();
			copy.transform.position = position;
			return copy;
		}

		public static void Destroy (Object obj, float t)
		{
			if (obj)
			{
				Host.Destroy ((GameObject) obj, t);
			}
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.scene.Add (this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public GameObject gameObject => this;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D> ();

		public void SetActive (bool value) => activeSelf = value;

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T GetComponentInChildren<T> () where T : Component
		{
			return GetComponent<T> () ?? transform.children.Select (h => h.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		}

		public static GameObject Find (string name) => Host.Active ().FirstOrDefault (o => o.name == name);

		public static GameObject FindWithTag (string tag) => Host.Active ().FirstOrDefault (o => o.tag == tag);

		internal GameObject Copy ()
		{
			GameObject copy = new GameObject (name) { tag = tag, activeSelf = activeSelf };
			copy.transform.localScale = transform.localScale;
			copy.components.AddRange (components.Skip (1).Select (c => c.Clone (copy)));
			foreach (Transform child in transform.children)
			{
				GameObject clone = child.gameObject.Copy ();
				clone.transform.parent = copy.transform;
				clone.transform.localPosition = child.localPosition;
			}
			return copy;
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		public T GetComponentInChildren<T> () where T : Component => gameObject.GetComponentInChildren<T> ();

		internal Component Clone (GameObject o)
		{
			// A shallow copy: a field pointing into the original's hierarchy still points there,
			// whereas Unity redirects such references to the copy.
			Component copy = (Component) MemberwiseClone ();
			copy.gameObject = o;
			if (copy is MonoBehaviour m)
			{
				m.started = false;
			}
			return copy;
		}
	}

	public class Behaviour : Component {

		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		internal bool started;
	}

	public class Transform : Component {

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 position
		{
			// Adds parent offsets only, where Unity also applies the parents' rotation and scale.
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				parentTransform?.children.Add (this);
				position = world;
			}
		}

		public void Rotate (float x, float y, float z) => eulerAngles += new Vector3 (x, y, z);
	}
}
