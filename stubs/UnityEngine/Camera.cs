// Stands in for the Unity engine: Camera projections, colliders and Physics.Raycast against box colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;

		/// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				return EngineLoop.SceneObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		/// <summary>
		/// Read-only here and always the whole screen's width over height; Unity's Camera.aspect
		/// can also be set by code.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// Viewport (0..1) and depth of a world point.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (orthographic)
			{
				float halfHeight = orthographicSize, halfWidth = orthographicSize * aspect;
				return new Vector3(0.5f + local.x / (2f * halfWidth), 0.5f + local.y / (2f * halfHeight), local.z);
			}
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float depthValue = Mathf.Abs(local.z) < 1E-06f ? 1E-06f : local.z;
			return new Vector3(0.5f + local.x / (depthValue * tan * aspect) * 0.5f, 0.5f + local.y / (depthValue * tan) * 0.5f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 viewport = WorldToViewportPoint(position);
			return new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, viewport.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 local;
			if (orthographic)
				local = new Vector3((position.x - 0.5f) * 2f * orthographicSize * aspect, (position.y - 0.5f) * 2f * orthographicSize, position.z);
			else
			{
				float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				local = new Vector3((position.x - 0.5f) * 2f * position.z * tan * aspect, (position.y - 0.5f) * 2f * position.z * tan, position.z);
			}
			return transform.position + transform.rotation * local;
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }

		public Ray ViewportPointToRay(Vector3 position)
		{
			if (orthographic)
			{
				Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
				return new Ray(origin, transform.forward);
			}
			Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
			// Perspective rays start at the camera's position here, whereas Unity starts them on
			// the near clip plane; the direction through the viewport point is the same.
			return new Ray(transform.position, far - transform.position);
		}

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// The distance along the ray to this collider, or a negative number when it misses.
		internal virtual float Intersect(Ray ray, out Vector3 point) { point = Vector3.zero; return -1f; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override float Intersect(Ray ray, out Vector3 point)
		{
			point = Vector3.zero;
			Matrix4x4 toLocal = transform.worldToLocalMatrix;
			Vector3 origin = toLocal.MultiplyPoint(ray.origin) - center;
			Vector3 direction = toLocal.MultiplyVector(ray.direction);
			Vector3 half = size * 0.5f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z }, h = { Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z) };
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1E-09f)
				{
					if (o[i] < -h[i] || o[i] > h[i]) return -1f;
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				near = Mathf.Max(near, t1);
				far = Mathf.Min(far, t2);
				if (near > far) return -1f;
			}
			// A ray that starts inside the box gets a negative near value and so hits the far face
			// here; Unity's raycasts do not detect a collider that the ray starts inside.
			float hit = near >= 0f ? near : far;
			if (hit < 0f) return -1f;
			Vector3 localPoint = origin + direction * hit + center;
			point = transform.localToWorldMatrix.MultiplyPoint(localPoint);
			return Vector3.Distance(ray.origin, point);
		}
	}

	/// A mesh collider: the stand-in's meshes are blank, so it is never hit.
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	/// <summary>
	/// Empty here: none of Unity's Rigidbody members and no physics simulation.
	/// </summary>
	public class Rigidbody : Component { }

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		/// The nearest hit of the enabled colliders of active objects on the mask's layers.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject gameObject in EngineLoop.ActiveObjects())
			{
				if ((layerMask & (1 << gameObject.layer)) == 0) continue;
				foreach (Collider collider in gameObject.components.OfType<Collider>())
				{
					if (!collider.enabled) continue;
					float distance = collider.Intersect(ray, out Vector3 point);
					if (distance >= 0f && distance <= maxDistance) hits.Add(new RaycastHit { point = point, distance = distance, collider = collider });
				}
			}
			// Sorted nearest first here; Unity's RaycastAll gives its hits in no guaranteed order.
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}
}
