// Stand-in for Unity's object model (UnityEngine): objects, components, transforms, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string name_;

		public virtual string name { get { return name_; } set { name_ = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) {
			// Only a GameObject can be cloned: a component throws InvalidCastException here,
			// whereas Unity clones its object and returns the copied component.
			GameObject src = (GameObject)original;
			// Rotation is one z angle in degrees carried in the Quaternion's z field, not a real
			// quaternion as in Unity.
			return Instantiate(original, src.transform.position, new Quaternion { z = src.transform.eulerAngles.z });
		}

		// Clones the whole hierarchy: each component a new instance with the serialized fields copied,
		// references inside the hierarchy pointing at the clones, as Unity does.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject src = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> clones = new List<GameObject>();
			List<Component[]> pairs = new List<Component[]>();
			GameObject root = Clone(src, null, map, clones, pairs);
			foreach (Component[] pair in pairs) {
				CopyFields(pair[0], pair[1], map);
			}
			root.transform.position = position;
			root.transform.SetAngle(rotation.z);
			Engine.Add(clones);
			return root;
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> clones, List<Component[]> pairs) {
			GameObject go = new GameObject(src.name, false);
			go.tag = src.tag;
			go.activeSelf = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			clones.Add(go);
			Transform t = go.transform;
			t.parentT = parent;
			if (parent != null) {
				parent.children.Add(t);
			}
			t.localPos = src.transform.localPos;
			t.localScaleV = src.transform.localScaleV;
			t.angle = src.transform.angle;
			foreach (Component c in src.components) {
				if (c is Transform) {
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
				pairs.Add(new Component[] { c, copy });
			}
			foreach (Transform child in src.transform.children) {
				Clone(child.gameObject, t, map, clones, pairs);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Public fields marked NonSerialized are copied too, and a reference that is
					// neither an array nor a UnityEngine Object, such as a List, is shared with
					// the original; Unity copies only serialized data and gives the clone its own.
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) {
						continue;
					}
					object value = f.GetValue(from);
					if (value is Object o && map.ContainsKey(o)) {
						value = map[o];
					} else if (value is Array a) {
						Array copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++) {
							if (copy.GetValue(i) is Object e && map.ContainsKey(e)) {
								copy.SetValue(map[e], i);
							}
						}
						value = copy;
					}
					f.SetValue(to, value);
				}
			}
		}

		// At the end of the frame, as in Unity.
		public static void Destroy(Object obj) {
			if (obj != null) {
				Engine.destroyQueue.Add(obj);
			}
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target is Component c ? c.gameObject : (GameObject)target;
			go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal bool keepOnLoad;
		internal bool inScene;
		internal List<Component> components = new List<Component>();
		Transform transform_;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool register) {
			this.name = name;
			transform_ = new Transform();
			transform_.gameObject = this;
			components.Add(transform_);
			if (register) {
				Engine.Add(new List<GameObject> { this });
			}
		}

		public Transform transform { get { return transform_; } }
		public GameObject gameObject { get { return this; } }

		// Unity 3: each object has its own flag; a child of an inactive parent still runs.
		public bool active {
			get { return activeSelf; }
			set {
				activeSelf = value;
				if (value) {
					Engine.Wake(this);
				}
			}
		}

		public void SetActiveRecursively(bool state) {
			List<GameObject> all = new List<GameObject>();
			transform.Collect(all);
			foreach (GameObject go in all) {
				go.activeSelf = state;
			}
			if (state) {
				foreach (GameObject go in all) {
					Engine.Wake(go);
				}
			}
		}

		public T AddComponent<T>() where T : Component {
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			if (activeSelf) {
				Engine.Wake(this);
			}
			return c;
		}

		public T GetComponent<T>() where T : class {
			T[] all = GetComponents<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponents<T>() where T : class {
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T t && !c.destroyed) {
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : class {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : class {
			List<GameObject> all = new List<GameObject>();
			transform.Collect(all);
			List<T> found = new List<T>();
			foreach (GameObject go in all) {
				found.AddRange(go.GetComponents<T>());
			}
			return found.ToArray();
		}

		// Calls every method of that name, public or not, on the object's behaviours.
		public void SendMessage(string methodName) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, Type.EmptyTypes);
				if (m != null && !c.destroyed) {
					received = true;
					Engine.Invoke(c, m, null);
				}
			}
			if (!received) {
				Engine.Error("SendMessage " + methodName + " has no receiver on " + name + "!");
			}
		}

		/// <summary>
		/// Compares the whole name; a path with slashes is not walked down the hierarchy as Unity
		/// does.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.objects) {
				if (go.activeSelf && !go.destroyed && go.name == name) {
					return go;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that no object has, defined or not, gives null here, while Unity throws for a tag
		/// not defined in its tag manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in Engine.objects) {
				if (go.activeSelf && !go.destroyed && go.tag == tag) {
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object {
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		// Runs to the first yield now; goes on after Update, frame by frame, while the object is active.
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeSelf) {
				Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			co.Step();
			if (!co.done) {
				Engine.coroutines.Add(co);
			}
			return co;
		}

		public void StopAllCoroutines() {
			foreach (Coroutine co in Engine.coroutines) {
				if (co.owner == this) {
					co.done = true;
				}
			}
		}
	}

	public class Transform : Component, IEnumerable {
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPos;
		internal Vector3 localScaleV = Vector3.one;
		internal float angle;

		public Transform parent {
			get { return parentT; }
			set {
				Vector3 pos = position;
				Vector3 scale = lossyScale;
				float worldAngle = WorldAngle;
				if (parentT != null) {
					parentT.children.Remove(this);
				}
				parentT = value;
				if (value != null) {
					value.children.Add(this);
				}
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScaleV = new Vector3(Div(scale.x, ps.x, localScaleV.x), Div(scale.y, ps.y, localScaleV.y), Div(scale.z, ps.z, localScaleV.z));
				angle = worldAngle - (value == null ? 0 : value.WorldAngle);
				position = pos;
			}
		}

		static float Div(float a, float b, float keep) { return b == 0 ? keep : a / b; }

		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return localScaleV; } set { localScaleV = value; } }
		internal Vector3 lossyScale { get { return parentT == null ? localScaleV : Vector3.Scale(parentT.lossyScale, localScaleV); } }
		internal float WorldAngle { get { return parentT == null ? angle : parentT.WorldAngle + angle; } }

		public Vector3 position {
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		/// <summary>
		/// Only the z angle is kept; x and y are dropped, unlike Unity's full 3D rotation.
		/// </summary>
		public Vector3 localEulerAngles { get { return new Vector3(0, 0, angle); } set { angle = value.z; } }
		public Vector3 eulerAngles {
			get { return new Vector3(0, 0, WorldAngle); }
			set { angle = value.z - (parentT == null ? 0 : parentT.WorldAngle); }
		}
		internal void SetAngle(float z) { eulerAngles = new Vector3(0, 0, z); }

		static Vector3 Rotate(Vector3 v, float degrees) {
			double r = degrees * Math.PI / 180;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}

		internal Vector3 TransformPoint(Vector3 p) { return position + Rotate(Vector3.Scale(lossyScale, p), WorldAngle); }

		internal Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 v = Rotate(p - position, -WorldAngle);
			Vector3 s = lossyScale;
			return new Vector3(Div(v.x, s.x, 0), Div(v.y, s.y, 0), Div(v.z, s.z, 0));
		}

		// Space.Self turns the move with the object's rotation, as Unity does.
		public void Translate(Vector3 translation, Space relativeTo) {
			position = position + (relativeTo == Space.Self ? Rotate(translation, WorldAngle) : translation);
		}

		internal void Collect(List<GameObject> all) {
			all.Add(gameObject);
			foreach (Transform child in children) {
				child.Collect(all);
			}
		}
	}

	public class Collider : Component {
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds {
			get {
				Vector3 s = Vector3.Scale(transform.lossyScale, size);
				// The box is not widened for the object's rotation, whereas Unity's bounds enclose
				// the rotated box.
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}
}
