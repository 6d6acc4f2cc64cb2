// Stand-in for the Unity engine: objects, their components and the messages sent to them.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name {
			get { return this.objectName; }
			set { this.objectName = value; }
		}

		/// <summary>
		/// False for null and for an object that Destroy has removed.
		/// </summary>
		public static implicit operator bool(Object o) {
			return (object)o != null && !o.destroyed;
		}

		/// <summary>
		/// Clones the original's whole object tree into the scene; returns the clone's twin of the original.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Instantiate(original, position, rotation);
		}

		/// <summary>
		/// Removes the game object, with its children, at the end of the frame in which t seconds have passed.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) {
			Engine.Destroy((GameObject)obj, t);
		}

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject gameObject in Engine.scene) {
				Component found = gameObject.GetComponent(type);
				if (found != null) {
					return found;
				}
			}
			return null;
		}
	}

	public class GameObject : Object {
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool inScene;

		public GameObject(string name) {
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			this.inScene = true;
			Engine.scene.Add(this);
		}

		/// <summary>
		/// The first object in the scene with that name, or null.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.scene.Find(gameObject => gameObject.name == name);
		}

		/// <summary>
		/// A script added to an object in the scene gets Awake at once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			this.components.Add(component);
			if (this.inScene && component is MonoBehaviour) {
				Engine.Send((MonoBehaviour)(object)component, "Awake", null);
			}
			return component;
		}

		public Component GetComponent(Type type) {
			return this.components.Find(component => type.IsInstanceOfType(component));
		}

		public T GetComponent<T>() where T : Component {
			return (T)this.GetComponent(typeof(T));
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			this.Received(Engine.Send(this, methodName, value), methodName, options);
		}

		/// <summary>
		/// Sends to this object, then to each of its parents.
		/// </summary>
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool received = false;
			for (Transform t = this.transform; t != null; t = t.parent) {
				received |= Engine.Send(t.gameObject, methodName, value);
			}
			this.Received(received, methodName, options);
		}

		void Received(bool received, string methodName, SendMessageOptions options) {
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + this.name + "!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name {
			get { return this.gameObject.name; }
			set { this.gameObject.name = value; }
		}

		public Transform transform { get { return this.gameObject.transform; } }
		public Rigidbody rigidbody { get { return this.GetComponent<Rigidbody>(); } }
		public Collider collider { get { return this.GetComponent<Collider>(); } }
		public Renderer renderer { get { return this.GetComponent<Renderer>(); } }
		public AudioSource audio { get { return this.GetComponent<AudioSource>(); } }
		public Animation animation { get { return this.GetComponent<Animation>(); } }
		public Light light { get { return this.GetComponent<Light>(); } }
		public GUIText guiText { get { return this.GetComponent<GUIText>(); } }

		public Component GetComponent(Type type) {
			return this.gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component {
			return this.gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			this.gameObject.SendMessage(methodName, value, options);
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			this.gameObject.SendMessageUpwards(methodName, value, options);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}
}
