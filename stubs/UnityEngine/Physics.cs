// Stand-in for the Unity engine: rigid bodies, box colliders, raycasts and contacts.
// There is no gravity and no collision response; the start and the tests say what touches what.
using System;

namespace UnityEngine {
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public float drag;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			this.velocity += this.Change(force, mode);
		}

		/// <summary>
		/// The stand-in takes the body's inertia to be its mass.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) {
			this.angularVelocity += this.Change(torque, mode);
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) {
			this.AddForce(force, mode);
			this.AddTorque(Vector3.Cross(position - this.transform.position, force), mode);
		}

		Vector3 Change(Vector3 force, ForceMode mode) {
			switch (mode) {
				case ForceMode.Force: return force * Time.deltaTime / this.mass;
				case ForceMode.Acceleration: return force * Time.deltaTime;
				case ForceMode.Impulse: return force / this.mass;
				default: return force;
			}
		}
	}

	/// <summary>
	/// A box centred on its object's world position and sized by its localScale; rotation is ignored.
	/// </summary>
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;
	}

	public struct ContactPoint {
		public Vector3 normal;
	}

	public class Collision {
		public Collider collider;
		public Rigidbody rigidbody;
		public Transform transform;
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public static class Physics {
		/// <summary>
		/// The nearest enabled collider, on a layer in the mask, that the ray enters within distance.
		/// A ray that starts inside a box doesn't hit that box.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			direction.Normalize();
			float nearest = distance;
			foreach (Collider collider in Engine.Components<Collider>()) {
				if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0) {
					continue;
				}
				Vector3 offset = origin - collider.transform.position;
				float enter = float.NegativeInfinity;
				float exit = float.PositiveInfinity;
				int face = -1;
				for (int axis = 0; axis < 3; axis++) {
					float half = Math.Abs(collider.transform.localScale[axis]) / 2;
					if (Math.Abs(direction[axis]) < 1e-9f) {
						if (Math.Abs(offset[axis]) > half) {
							exit = float.NegativeInfinity;
						}
						continue;
					}
					float near = (-half - offset[axis]) / direction[axis];
					float far = (half - offset[axis]) / direction[axis];
					if (near > far) {
						(near, far) = (far, near);
					}
					if (near > enter) {
						enter = near;
						face = axis;
					}
					exit = Math.Min(exit, far);
				}
				if (face < 0 || enter > exit || enter < 0 || enter > nearest) {
					continue;
				}
				nearest = enter;
				hitInfo.collider = collider;
				hitInfo.point = origin + direction * enter;
				hitInfo.normal = Vector3.zero;
				hitInfo.normal[face] = direction[face] > 0 ? -1 : 1;
			}
			return hitInfo.collider != null;
		}
	}
}
