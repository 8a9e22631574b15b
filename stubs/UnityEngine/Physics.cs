// Stand-in for Unity's physics and camera: rigid bodies integrated each frame (no gravity; inertia taken
// as the mass), sphere colliders for rays, and a perspective camera projecting onto Screen.
using System.Linq;
using M = System.MathF;

namespace UnityEngine
{
	public enum ForceMode { Force }

	public class Rigidbody : Component
	{
		public float mass = 1, drag, angularDrag = 0.05f;
		public Vector3 velocity, angularVelocity;
		Vector3 force, torque;

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) => force += f;
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => torque += new Vector3(x, y, z);

		/// <summary>
		/// Moves the transform without testing for contacts, so bodies pass through colliders,
		/// unlike Unity, where the physics step resolves collisions and sends collision messages.
		/// </summary>
		internal void Step(float dt)
		{
			velocity = (velocity + force / mass * dt) * Mathf.Clamp01(1 - drag * dt);
			angularVelocity = (angularVelocity + torque / mass * dt) * Mathf.Clamp01(1 - angularDrag * dt);
			force = torque = Vector3.zero;
			transform.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 0)
				transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component { }

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		// The nearest sphere on a layer in the mask; one the ray starts inside is ignored.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			direction = direction.normalized;
			foreach (SphereCollider s in Object.FindObjectsOfType<SphereCollider>())
			{
				Vector3 to = s.transform.position - origin;
				float along = Vector3.Dot(to, direction), off = to.sqrMagnitude - along * along, r2 = s.radius * s.radius;
				if ((layerMask & 1 << s.gameObject.layer) == 0 || to.sqrMagnitude <= r2 || along < 0 || off > r2)
					continue;
				float d = along - M.Sqrt(r2 - off);
				if (d <= maxDistance && (hit.collider == null || d < hit.distance))
					hit = new RaycastHit { collider = s, point = origin + direction * d, distance = d };
			}
			return hit.collider != null;
		}
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;

		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float f = Screen.height / 2f / M.Tan(fieldOfView / 2 * Mathf.Deg2Rad);
			return new Vector3(Screen.width / 2f + v.x / v.z * f, Screen.height / 2f + v.y / v.z * f, v.z);
		}
	}
}
