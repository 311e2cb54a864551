// Stand-in for Unity's vectors, 2D physics, camera, renderer, animator and audio: plain math, and what is seen or heard is written to the console.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator *(Vector2 a, float f) {
			return new Vector2(a.x * f, a.y * f);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString() {
			return string.Format("({0:0.00}, {1:0.00})", x, y);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float drag;
		public float gravityScale = 1;
		public float mass = 1;
		private Vector2 _force;

		public void AddForce(Vector2 force) {
			_force += force;
		}

		internal void Step() {
			float dt = Time.deltaTime;
			// Gravity is fixed at -9.81 on y, drag divides velocity by 1 + drag·dt, and nothing
			// collides; Unity takes gravity from its 2D physics settings and resolves contacts.
			velocity = (velocity + (_force * (1 / mass) + new Vector2(0, -9.81f * gravityScale)) * dt) * (1 / (1 + drag * dt));
			transform.position += (Vector3)(velocity * dt);
			_force = new Vector2();
		}
	}

	public class Collider : Component {
	}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		/// <summary>
		/// Raycast never hits here, unlike Unity, which tests the scene's colliders.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			return false;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Animator : Component {
		public void SetTrigger(string name) {
			Console.WriteLine("animation: " + gameObject.name + " " + name);
		}
	}

	public class AudioSource : Component {
		public string clip;

		public void Play() {
			Console.WriteLine("sound: " + gameObject.name + " " + clip);
		}

		public void Stop() {
		}
	}

	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera main {
			get { return Array.Find(Engine.objects, g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>(); }
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray { origin = ScreenToWorldPoint(position), direction = new Vector3(0, 0, 1) };
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) {
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 v = ScreenToViewportPoint(position);
			float h = orthographicSize * 2, w = h * Screen.width / Screen.height;
			return transform.position + new Vector3((v.x - 0.5f) * w, (v.y - 0.5f) * h, position.z);
		}
	}
}
