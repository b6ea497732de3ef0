// Plain stand-in for the Unity engine, written from its callers in src/ and example/: objects and their components.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int lastId;

		public string name;

		private int id = ++lastId;
		internal bool destroyed;

		public int GetInstanceID()
		{
			return id;
		}

		/// <summary>
		/// False when null or destroyed.
		/// </summary>
		public static implicit operator bool(Object aObject)
		{
			return aObject != null && !aObject.destroyed;
		}

		/// <summary>
		/// Clones the original's GameObject with its children and returns the copy of what was given.
		/// </summary>
		public static Object Instantiate(Object aOriginal, Vector3 aPosition, Quaternion aRotation)
		{
			GameObject root = aOriginal as GameObject ?? ((Component)aOriginal).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			List<GameObject> all = new List<GameObject>(Engine.prefabs);
			all.AddRange(Engine.objects);
			foreach (GameObject g in all) {
				if (g.transform.IsUnder(root.transform)) {
					GameObject gCopy = (GameObject)g.Copy();
					gCopy.components = new List<Component>();
					Engine.objects.Add(gCopy);
					copies[g] = gCopy;
					foreach (Component c in g.components) {
						Component cCopy = (Component)c.Copy();
						gCopy.Add(cCopy);
						copies[c] = cCopy;
					}
				}
			}
			foreach (Object o in copies.Values) {
				o.PointAt(copies);
			}
			GameObject rootCopy = (GameObject)copies[root];
			rootCopy.transform.position = aPosition;
			rootCopy.transform.rotation = aRotation;
			return copies[aOriginal];
		}

		/// <summary>
		/// The object and its children leave the scene at the end of the frame.
		/// </summary>
		public static void Destroy(Object aObject)
		{
			Engine.destroys.Add(aObject);
		}

		internal virtual Object Copy()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++lastId;
			return o;
		}

		/// <summary>
		/// Points each reference among the copies (fields and arrays) at the copy.
		/// </summary>
		internal void PointAt(Dictionary<Object, Object> aCopies)
		{
			for (System.Type t = GetType(); t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(this);
					Object copy;
					if (value is Object && aCopies.TryGetValue((Object)value, out copy)) {
						f.SetValue(this, copy);
					} else if (value is Object[]) {
						Object[] array = (Object[])((Object[])value).Clone();
						for (int i = 0; i < array.Length; i++) {
							if (array[i] != null && aCopies.TryGetValue(array[i], out copy)) {
								array[i] = copy;
							}
						}
						f.SetValue(this, array);
					}
				}
			}
		}
	}

	public class GameObject : Object
	{
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		/// <summary>
		/// Joins the running scene.
		/// </summary>
		public GameObject (string aName)
		{
			name = aName;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Add(c);
			return c;
		}

		internal void Add(Component aComponent)
		{
			aComponent.gameObject = this;
			components.Add(aComponent);
			if (aComponent is MonoBehaviour) {
				Engine.unawakened.Add((MonoBehaviour)aComponent);
			}
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the method of that name on every MonoBehaviour of the object, enabled or not.
		/// </summary>
		public void SendMessage(string aMethodName, SendMessageOptions aOptions)
		{
			Engine.CallAll(this, aMethodName);
		}
	}

	public enum SendMessageOptions
	{
		DontRequireReceiver
	}

	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : System.Attribute
	{
		public RequireComponent (System.Type aType)
		{
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string aMethodName, SendMessageOptions aOptions)
		{
			gameObject.SendMessage(aMethodName, aOptions);
		}

		/// <summary>
		/// What the view shows of it, or null.
		/// </summary>
		internal virtual string Shown()
		{
			return null;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	/// <summary>
	/// Position and rotation are the world ones, made through the parent's; scale doesn't compose.
	/// </summary>
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.rotation * localPosition + parent.position; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 TransformDirection(Vector3 aDirection)
		{
			return rotation * aDirection;
		}

		internal bool IsUnder(Transform aAncestor)
		{
			for (Transform t = this; t != null; t = t.parent) {
				if (t == aAncestor) {
					return true;
				}
			}
			return false;
		}
	}
}
