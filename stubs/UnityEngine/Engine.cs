// Stand-in for the Unity engine: the player loop that runs the scripts, the messages sent to them,
// Instantiate and Destroy, contacts, and the levels that the start registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// The builder of each level, by its index, that LoadLevel and Load run.
		/// </summary>
		public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static bool quit;
		internal static int levelToLoad = -1;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly Dictionary<GameObject, float> dying = new Dictionary<GameObject, float>();
		static readonly Dictionary<(Type, string), List<MethodInfo>> methods = new Dictionary<(Type, string), List<MethodInfo>>();
		static float time;
		static GameObject mouseWasOver;

		/// <summary>
		/// Clears the scene and builds the level.
		/// </summary>
		public static void Load(int level) {
			Engine.levelToLoad = -1;
			foreach (GameObject gameObject in Engine.scene.ToArray()) {
				Engine.Remove(gameObject);
			}
			Engine.mouseWasOver = Input.mouseOver = null;
			GUI.boxTexts.Clear();
			Application.loadedLevel = level;
			Engine.levels[level]();
		}

		/// <summary>
		/// Runs one frame of step seconds.
		/// </summary>
		public static void Frame(float step) {
			Time.deltaTime = step;
			List<MonoBehaviour> behaviours = Engine.Components<MonoBehaviour>();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.enabled && Engine.started.Add(behaviour)) {
					Engine.Send(behaviour, "Start", null);
				}
			}
			Engine.Mouse();
			Engine.Call(behaviours, "Update");
			Engine.Call(behaviours, "FixedUpdate");
			foreach (Rigidbody body in Engine.Components<Rigidbody>()) {
				body.velocity *= Math.Max(0, 1 - body.drag * step);
				body.transform.position += body.velocity * step;
			}
			foreach (Animation animation in Engine.Components<Animation>()) {
				if (animation.enabled) {
					animation.Advance(step);
				}
			}
			GUI.boxTexts.Clear();
			Engine.Call(behaviours, "OnGUI");
			Input.Clear();
			Engine.time += step;
			foreach (KeyValuePair<GameObject, float> due in Engine.dying.ToArray()) {
				if (due.Value <= Engine.time) {
					Engine.Remove(due.Key);
				}
			}
			if (Engine.levelToLoad >= 0) {
				Engine.Load(Engine.levelToLoad);
			}
		}

		/// <summary>
		/// A touches B: a trigger on either side sends OnTriggerEnter to both, else each gets OnCollisionEnter
		/// with one contact whose normal points from B to A.
		/// </summary>
		public static void Touch(Collider a, Collider b) {
			if (!a.enabled || !b.enabled) {
				return;
			}
			if (a.isTrigger || b.isTrigger) {
				a.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				b.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				return;
			}
			Vector3 normal = a.transform.position - b.transform.position;
			normal.Normalize();
			a.SendMessage("OnCollisionEnter", Engine.Contact(b, normal), SendMessageOptions.DontRequireReceiver);
			b.SendMessage("OnCollisionEnter", Engine.Contact(a, normal), SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// Takes an object and its children out of the running scene, as an original for Instantiate only.
		/// </summary>
		public static T Prefab<T>(T original) where T : Component {
			foreach (Transform part in Engine.Tree(original.transform)) {
				part.gameObject.inScene = false;
				Engine.scene.Remove(part.gameObject);
			}
			return original;
		}

		/// <summary>
		/// Every component of that type in the running scene.
		/// </summary>
		public static List<T> Components<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject gameObject in Engine.scene) {
				found.AddRange(gameObject.components.OfType<T>());
			}
			return found;
		}

		static void Call(List<MonoBehaviour> behaviours, string message) {
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.enabled && Engine.started.Contains(behaviour)) {
					Engine.Send(behaviour, message, null);
				}
			}
		}

		static void Mouse() {
			GameObject over = Input.mouseOver;
			if (over != Engine.mouseWasOver) {
				if (Engine.mouseWasOver) {
					Engine.mouseWasOver.SendMessage("OnMouseExit", null, SendMessageOptions.DontRequireReceiver);
				}
				if (over) {
					over.SendMessage("OnMouseEnter", null, SendMessageOptions.DontRequireReceiver);
				}
				Engine.mouseWasOver = over;
			}
			Collider collider = over ? over.GetComponent<Collider>() : null;
			if (Input.GetMouseButtonDown(0) && collider && collider.enabled) {
				over.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
			}
		}

		static Collision Contact(Collider other, Vector3 normal) {
			ContactPoint contact = new ContactPoint { normal = normal };
			return new Collision { collider = other, rigidbody = other.rigidbody, transform = other.transform, gameObject = other.gameObject, contacts = new[] { contact } };
		}

		internal static void Destroy(GameObject gameObject, float delay) {
			Engine.dying[gameObject] = Engine.time + delay;
		}

		static void Remove(GameObject gameObject) {
			if (gameObject.transform.parentTransform != null) {
				gameObject.transform.parentTransform.children.Remove(gameObject.transform);
			}
			foreach (Transform part in Engine.Tree(gameObject.transform)) {
				part.gameObject.destroyed = true;
				part.gameObject.inScene = false;
				foreach (Component component in part.gameObject.components) {
					component.destroyed = true;
					Engine.started.Remove(component as MonoBehaviour);
				}
				Engine.scene.Remove(part.gameObject);
				Engine.dying.Remove(part.gameObject);
			}
		}

		static List<Transform> Tree(Transform root) {
			List<Transform> tree = new List<Transform> { root };
			for (int i = 0; i < tree.Count; i++) {
				tree.AddRange(tree[i].children);
			}
			return tree;
		}

		/// <summary>
		/// Calls every method of that name, public or private, declared on the script's class or a base class,
		/// whose parameters fit: none, or one that takes the value. Returns whether any was called.
		/// </summary>
		internal static bool Send(GameObject gameObject, string name, object value) {
			bool received = false;
			foreach (Component component in gameObject.components.ToArray()) {
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null) {
					received |= Engine.Send(behaviour, name, value);
				}
			}
			return received;
		}

		internal static bool Send(MonoBehaviour behaviour, string name, object value) {
			bool received = false;
			foreach (MethodInfo method in Engine.Methods(behaviour.GetType(), name)) {
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length == 0) {
					method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
					received = true;
				}
				else if (value != null && parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(value)) {
					method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
					received = true;
				}
			}
			return received;
		}

		/// <summary>
		/// A method that a derived class declares again, with the same parameters, hides the base class's.
		/// </summary>
		static List<MethodInfo> Methods(Type type, string name) {
			List<MethodInfo> found;
			if (!Engine.methods.TryGetValue((type, name), out found)) {
				found = new List<MethodInfo>();
				HashSet<string> signatures = new HashSet<string>();
				for (Type declaring = type; declaring != typeof(MonoBehaviour); declaring = declaring.BaseType) {
					foreach (MethodInfo method in declaring.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (method.Name == name && signatures.Add(string.Join(",", method.GetParameters().Select(p => p.ParameterType)))) {
							found.Add(method);
						}
					}
				}
				Engine.methods[(type, name)] = found;
			}
			return found;
		}

		/// <summary>
		/// Clones the original's object tree with its components and their fields; a field that refers to
		/// something inside the tree refers to its twin in the clone. The clones get Awake.
		/// </summary>
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			List<Transform> tree = Engine.Tree(root.transform);
			Dictionary<Object, Object> twins = new Dictionary<Object, Object>();
			foreach (Transform part in tree) {
				twins[part.gameObject] = (Object)RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
				foreach (Component component in part.gameObject.components) {
					twins[component] = (Object)RuntimeHelpers.GetUninitializedObject(component.GetType());
				}
			}
			foreach (KeyValuePair<Object, Object> pair in twins) {
				for (Type type = pair.Key.GetType(); type != typeof(object); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						field.SetValue(pair.Value, Engine.Twin(field.GetValue(pair.Key), twins));
					}
				}
			}
			GameObject clone = (GameObject)twins[root];
			clone.name = root.name + "(Clone)";
			clone.transform.parentTransform = null;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Transform part in tree) {
				GameObject twin = (GameObject)twins[part.gameObject];
				twin.inScene = true;
				Engine.scene.Add(twin);
			}
			foreach (Transform part in tree) {
				Engine.Send((GameObject)twins[part.gameObject], "Awake", null);
			}
			return twins[original];
		}

		static object Twin(object value, Dictionary<Object, Object> twins) {
			Object twin;
			if (value is Object && twins.TryGetValue((Object)value, out twin)) {
				return twin;
			}
			IList list = value as IList;
			if (list == null || !value.GetType().IsGenericType) {
				return value;
			}
			IList copy = (IList)Activator.CreateInstance(value.GetType());
			foreach (object item in list) {
				copy.Add(Engine.Twin(item, twins));
			}
			return copy;
		}
	}
}
