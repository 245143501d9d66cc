// Stand-in for the Unity engine: rigidbodies, box colliders, ray casts, contacts and the camera.
// No collision solving: contacts are delivered by the host with SendMessage.
using System;
using System.Linq;

namespace UnityEngine {

	public enum ForceMode { Impulse, VelocityChange }

	/// <summary>
	/// No mass, gravity or collision response; Scene.Frame applies only velocity and drag.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float drag;
		/// <summary>Mass 1: an impulse and a velocity change both add the force to the velocity.</summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		internal virtual bool Hit(Ray ray, out float distance) { distance = 0; return false; }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		/// <summary>
		/// Tests an axis-aligned box using the object's own scale only. Rotation and parent scale
		/// are ignored here, though Unity's collider applies them.
		/// </summary>
		internal override bool Hit(Ray ray, out float distance) {
			Vector3 c = transform.position + Vector3.Scale(center, transform.localScale);
			Vector3 h = Vector3.Scale(size, transform.localScale) / 2;
			float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z }, e = { h.x, h.y, h.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-9f) { if (Math.Abs(o[i]) > e[i]) { distance = 0; return false; } continue; }
				float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near >= 0 && near <= far;
		}
	}

	public class Collider2D : Component {
		public bool enabled = true;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);
		internal bool Holds(Vector2 p) {
			Vector3 s = transform.localScale, c = transform.position;
			return Math.Abs(p.x - c.x - offset.x * s.x) <= size.x * s.x / 2 && Math.Abs(p.y - c.y - offset.y * s.y) <= size.y * s.y / 2;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
		public float distance;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (var c in Scene.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled))
				if (c.Hit(ray, out float d) && d <= maxDistance && d < hit.distance)
					hit = new RaycastHit { point = ray.origin + ray.direction * d, collider = c, distance = d };
			return hit.collider != null;
		}
	}

	public static class Physics2D {
		/// <summary>With a zero direction, the enabled box that holds the point; otherwise nothing.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => new RaycastHit2D {
			collider = direction.x != 0 || direction.y != 0 ? null : Scene.Live().SelectMany(g => g.components.OfType<BoxCollider2D>())
				.FirstOrDefault(c => c.enabled && c.Holds(origin))
		};
	}

	public struct ContactPoint {
		public Vector3 normal;
	}

	public class Collision {
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		/// <summary>The host's part: a contact with other, as the engine's physics would report it.</summary>
		public Collision(GameObject other, Vector3 relativeVelocity, Vector3 normal) {
			gameObject = other;
			this.relativeVelocity = relativeVelocity;
			contacts = new[] { new ContactPoint { normal = normal } };
		}
	}

	public class Camera : Behaviour {
		/// <summary>
		/// A fixed pixel size, where Unity reports the screen's. Every conversion below is
		/// orthographic whatever the projection, while a Unity camera defaults to perspective.
		/// </summary>
		public int pixelWidth = 480, pixelHeight = 800;
		public float orthographicSize = 3;

		public static Camera main => Scene.Live().Where(g => g.tag == "MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		float unit => 2 * orthographicSize / pixelHeight;
		Vector3 right => transform.rotation * new Vector3(1, 0, 0);
		Vector3 up => transform.rotation * new Vector3(0, 1, 0);

		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position
			+ right * ((p.x - pixelWidth / 2f) * unit) + up * ((p.y - pixelHeight / 2f) * unit) + transform.forward * p.z;

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 d = p - transform.position;
			return new Vector3(Vector3.Dot(d, right) / unit + pixelWidth / 2f, Vector3.Dot(d, up) / unit + pixelHeight / 2f, Vector3.Dot(d, transform.forward));
		}

		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
	}
}
