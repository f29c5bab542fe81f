// Stand-in for the Unity engine's Camera, Ray, Physics.Raycast and box colliders (stubs/): a ray along +z against world boxes.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 pos)
		{
			// The ray here always points along +z from the camera, shifted by the pixel offset
			// from screen centre in world units, ignoring projection and rotation, unlike Unity.
			return new Ray(transform.position + new Vector3(pos.x - Screen.width / 2f, pos.y - Screen.height / 2f, 0), new Vector3(0, 0, 1));
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction / direction.magnitude; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		internal float distance;
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		// Nearest box on an active object that the ray crosses; a ray starting inside a box hits it at distance 0.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default;
			bool found = false;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				// Object rotation and scale are ignored here, unlike Unity.
				Vector3 c = box.transform.position + box.center, h = box.size / 2f;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				if (!Slab(ray.origin.x, ray.direction.x, c.x - h.x, c.x + h.x, ref near, ref far)) continue;
				if (!Slab(ray.origin.y, ray.direction.y, c.y - h.y, c.y + h.y, ref near, ref far)) continue;
				if (!Slab(ray.origin.z, ray.direction.z, c.z - h.z, c.z + h.z, ref near, ref far)) continue;
				if (far < 0) continue;
				float d = Math.Max(near, 0f);
				if (found && d >= hitInfo.distance) continue;
				hitInfo = new RaycastHit { collider = box, distance = d };
				found = true;
			}
			return found;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (d == 0) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
			near = Math.Max(near, t1);
			far = Math.Min(far, t2);
			return near <= far;
		}
	}
}
