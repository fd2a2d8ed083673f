// A plain stand-in for the Unity engine, not Unity itself: the objects of a scene, with only the members the game calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original)
		{
			// Only GameObjects can be copied here. Components are shallow member copies whose
			// fields still point at the original's objects, whereas Unity copies any Object and
			// repoints references inside the copied hierarchy.
			GameObject copy = Copy((GameObject)original);
			copy.name += "(Clone)";
			return copy;
		}

		static GameObject Copy(GameObject original)
		{
			GameObject copy = new GameObject(original.name);
			copy.SetActive(original.activeSelf);
			copy.transform.localPosition = original.transform.localPosition;
			foreach (Component component in original.components)
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject).transform.SetParent(copy.transform);
			return copy;
		}

		// As in Unity, the object goes at the end of the frame.
		public static void DestroyObject(Object obj)
		{
			Engine.destroyed.Add((GameObject)obj);
		}

		// The components of the objects active in the hierarchy.
		public static Object[] FindObjectsOfType(System.Type type)
		{
			List<Object> found = new List<Object>();
			Find(Engine.scene, type, found);
			return found.ToArray();
		}

		static void Find(Transform parent, System.Type type, List<Object> found)
		{
			foreach (Transform child in parent.children)
				if (child.gameObject.activeSelf)
				{
					found.AddRange(child.gameObject.components.Where(type.IsInstanceOfType));
					Find(child, type, found);
				}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			transform.SetParent(null);
		}

		public void SetActive(bool value)
		{
			// Only the flag changes, whereas Unity also calls OnEnable or OnDisable.
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();
		Vector3 angles;
		public Vector3 localPosition;

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// Rotation is only stored and position ignores it, unlike Unity, where a parent's rotation
		/// and scale move its children.
		/// </summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = value - parent.position; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform FindChild(string name)
		{
			return children.Find(child => child.name == name);
		}

		public void SetParent(Transform parent)
		{
			if (this.parent != null)
				this.parent.children.Remove(this);
			this.parent = parent ?? Engine.scene;
			this.parent.children.Add(this);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			angles += eulerAngles;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}
}
