// Stand-in for Unity's scene objects: objects, game objects, components, transforms and scripts.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool _destroyed;

		/// <summary>
		/// Instantiate here copies only GameObjects; Unity's also accepts a component and clones
		/// its object with it.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			return (T)(Object)((original as GameObject).Copy(null));
		}

		public static void Destroy(Object obj) {
			Engine._dying.Add(obj);
		}

		internal virtual void Kill() {
			_destroyed = true;
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a._destroyed, bNull = (object)b == null || b._destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object o) {
			return base.Equals(o);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		private bool _active = true;
		private List<Component> _components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine._objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			_active = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			_components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return _components.OfType<T>().ToArray();
		}

		public static GameObject Find(string name) {
			return Engine._objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// A message that no script handles is skipped silently here; Unity's SendMessage logs an
		/// error by default.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) {
				b.Call(methodName, value);
			}
		}

		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject(name) { tag = tag, _active = _active };
			copy._components = _components.Select(c => c.Clone(copy)).ToList();
			copy.transform = copy.GetComponent<Transform>();
			copy.transform._children = new List<Transform>();
			copy.transform.parent = parent;
			foreach (Transform child in transform._children) {
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}

		internal override void Kill() {
			base.Kill();
			Engine._objects.Remove(this);
			foreach (Component c in _components) {
				c.Kill();
			}
			foreach (Transform child in transform._children) {
				child.gameObject.Kill();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return gameObject.GetComponents<T>();
		}

		internal Component Clone(GameObject owner) {
			// MemberwiseClone leaves fields pointing at the original objects; Unity's Instantiate
			// remaps references inside the copied hierarchy to the copies.
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour b) {
				b._started = false;
			}
			return c;
		}
	}

	public class Transform : Component {
		private Transform _parent;
		private Vector3 _local;
		internal List<Transform> _children = new List<Transform>();

		public Transform parent {
			get { return _parent; }
			set {
				_parent?._children.Remove(this);
				_parent = value;
				_parent?._children.Add(this);
			}
		}

		/// <summary>
		/// World position is the parent's position plus a local offset, with none of the rotation
		/// or scale that Unity applies.
		/// </summary>
		public Vector3 position {
			get { return _parent == null ? _local : _parent.position + _local; }
			set { _local = _parent == null ? value : value - _parent.position; }
		}
	}

	public class MonoBehaviour : Component {
		internal bool _started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartRoutine(new Engine.Routine { owner = this, steps = routine });
		}

		internal void Call(string method, params object[] args) {
			try {
				GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args.Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}

	public class WaitForSeconds {
		internal float _seconds;

		public WaitForSeconds(float seconds) {
			_seconds = seconds;
		}
	}
}
