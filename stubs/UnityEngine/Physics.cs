// Stand-in for Unity (not the engine): the orthographic camera and box-collider raycasts.
using System;

namespace UnityEngine
{
	/// <summary>Orthographic only, looking along +z.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public bool orthographic = true;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.objects.ToArray())
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabledNow && go.tag == "MainCamera") return cam;
				}
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2 * HalfWidth, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
		}

		/// <summary>The z of the result is the camera's z plus the given z.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * HalfWidth) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			// Unity starts an orthographic ray at the near clip plane and points it along the
			// camera's forward. Here the ray starts at the camera's z and always points along +z.
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		/// <summary>Where the hit lies across the box's face, 0..1 along x and y.</summary>
		public Vector2 textureCoord;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

		/// <summary>The nearest enabled BoxCollider on an active object, within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			// Unity tests every collider type and gives a zero textureCoord for boxes. This stub
			// tests only BoxColliders and fills textureCoord from where the hit lies across the
			// box.
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					BoxCollider box = c as BoxCollider;
					if (box == null || !box.enabled) continue;
					Vector3 o = box.transform.InverseTransformPoint(ray.origin) - box.center;
					Vector3 d = box.transform.InverseTransformPoint(ray.origin + ray.direction) - box.center - o;
					float enter = 0, exit = float.PositiveInfinity;
					if (!Slab(o.x, d.x, box.size.x, ref enter, ref exit) || !Slab(o.y, d.y, box.size.y, ref enter, ref exit)
						|| !Slab(o.z, d.z, box.size.z, ref enter, ref exit) || enter > best) continue;
					Vector3 local = o + d * enter;
					best = enter;
					hitInfo.collider = box;
					hitInfo.distance = enter;
					hitInfo.point = ray.origin + ray.direction * enter;
					hitInfo.textureCoord = new Vector2(Across(local.x, box.size.x), Across(local.y, box.size.y));
				}
			}
			return hitInfo.collider != null;
		}

		static float Across(float v, float size) { return size == 0 ? 0.5f : Mathf.Clamp01(v / size + 0.5f); }

		/// <summary>Narrows [enter, exit] to where the ray lies between -size/2 and size/2 on one axis.</summary>
		static bool Slab(float origin, float dir, float size, ref float enter, ref float exit)
		{
			float half = Math.Abs(size) / 2 + 1e-5f;
			if (Math.Abs(dir) < 1e-9f) return origin >= -half && origin <= half;
			float t1 = (-half - origin) / dir, t2 = (half - origin) / dir;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}
	}
}
