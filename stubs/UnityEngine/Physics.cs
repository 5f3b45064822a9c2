// Stand-in for Unity's physics and camera projection (UnityEngine): boxes from position, scale and
// BoxCollider center / size; Rigidbody motion from forces and velocity; trigger enter / stay / exit;
// raycasts; a plain perspective camera and the renderers' OnBecameVisible / OnBecameInvisible.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Each object's shape comes from its Collider box: Physics.Step moves rigidbodies and reports
	/// trigger contacts, Raycast and Camera query those boxes, and Camera.UpdateVisibility sends
	/// visibility messages.
	/// </summary>
	public class Collider : Component
	{
		public bool isTrigger;
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size { get { return Vector3.one; } }
		internal bool Live { get { return !destroyed && gameObject.active && !gameObject.destroyed; } }

		internal IEnumerable<Vector3> Corners()
		{
			Vector3 c = Center, h = Size / 2;
			for (int i = 0; i < 8; i++)
				yield return transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
		}

		internal void WorldBox(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			foreach (Vector3 p in Corners())
			{
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}

		internal bool Contains(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p) - Center, h = Size / 2;
			return Math.Abs(l.x) <= h.x && Math.Abs(l.y) <= h.y && Math.Abs(l.z) <= h.z;
		}

		// Distance along a ray of unit direction to this box; a ray that starts inside hits at 0.
		internal float Hit(Vector3 origin, Vector3 direction)
		{
			Vector3 o = transform.InverseTransformPoint(origin) - Center;
			Vector3 d = transform.InverseTransformPoint(origin + direction) - Center - o;
			Vector3 h = Size / 2;
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (Math.Abs(o[i]) > h[i]) return -1;
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return -1;
			}
			return near;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		private Vector3 force;

		/// <summary>
		/// In this stub a force acts as a raw acceleration with no mass, and Step applies no
		/// gravity; Unity divides the force by mass and applies gravity when useGravity is set.
		/// </summary>
		public void AddForce(Vector3 f) { force += f; }

		internal void Step(float dt)
		{
			velocity += force * dt;
			transform.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 0) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
			force = Vector3.zero;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		private static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Step(float dt)
		{
			foreach (Rigidbody r in Engine.Find<Rigidbody>().ToList()) r.Step(dt);
			List<Collider> colliders = Engine.Find<Collider>().Where(c => c.Live).ToList();
			var boxes = new Dictionary<Collider, Vector3[]>();
			foreach (Collider c in colliders)
			{
				Vector3 min, max;
				c.WorldBox(out min, out max);
				boxes[c] = new[] { min, max };
			}
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			List<Collider> moving = colliders.Where(c => c.rigidbody != null).ToList();
			// Trigger contact is tested on world axis-aligned bounds, so rotated boxes can report
			// contacts that Unity would not.
			foreach (Collider trigger in colliders.Where(c => c.isTrigger))
				foreach (Collider other in moving)
					if (other != trigger && Overlap(boxes[trigger], boxes[other])) now.Add(new KeyValuePair<Collider, Collider>(trigger, other));
			foreach (var p in now)
				Send(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in touching.Where(p => !now.Contains(p) && !p.Key.destroyed && !p.Value.destroyed).ToList())
				Send(p, "OnTriggerExit");
			touching = now;
		}

		private static void Send(KeyValuePair<Collider, Collider> p, string message)
		{
			Engine.SendMessage(p.Key.gameObject, message, p.Value);
			Engine.SendMessage(p.Value.gameObject, message, p.Key);
		}

		private static bool Overlap(Vector3[] a, Vector3[] b)
		{
			Vector3 amin = a[0], amax = a[1], bmin = b[0], bmax = b[1];
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}

		// The nearest collider along the ray within distance and layer mask.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			direction = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in Engine.Find<Collider>())
			{
				if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float d = c.Hit(origin, direction);
				// Unity does not detect a collider that contains the ray origin, while this stub
				// reports it at distance 0.
				if (d < 0 || d > distance || d >= best) continue;
				best = d;
				hit = new RaycastHit { collider = c, distance = d };
			}
			return hit.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(origin, direction, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray.origin, ray.direction, out hit, distance, DefaultRaycastLayers); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				Camera[] cams = Engine.objects.Where(g => g.active && !g.destroyed).Select(g => g.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToArray();
				// With no camera tagged MainCamera, this stub returns any enabled camera, while
				// Unity returns null.
				return cams.FirstOrDefault(c => c.tag == "MainCamera") ?? cams.FirstOrDefault();
			}
		}

		private float Focal { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformDirection(p - transform.position);
			float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
			return new Vector3(Screen.width / 2f + l.x / z * Focal, Screen.height / 2f + l.y / z * Focal, l.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 d = new Vector3((p.x - Screen.width / 2f) / Focal, (p.y - Screen.height / 2f) / Focal, 1);
			return new Ray(transform.position, transform.TransformDirection(d));
		}

		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }

		private bool InView(Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p);
			return s.z > 0 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
		}

		// A renderer is in view when a corner or the centre of its box is on the screen, or the camera is inside it.
		internal static void UpdateVisibility()
		{
			// Only the main camera is checked here, while Unity sends these messages for any
			// camera, the scene view included.
			Camera cam = main;
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Renderer r = go.GetComponent<Renderer>();
				if (r == null) continue;
				bool visible = false;
				if (cam != null && go.active && r.enabled)
				{
					Collider box = go.GetComponent<Collider>() ?? new Collider { gameObject = go };
					visible = box.Contains(cam.transform.position) || box.Corners().Any(cam.InView) || cam.InView(go.transform.position);
				}
				if (visible == r.visible) continue;
				r.visible = visible;
				Engine.SendMessage(go, visible ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
		}
	}
}
