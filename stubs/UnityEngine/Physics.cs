// A plain stand-in for the Unity engine's physics, spheres without gravity. It is not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	// A sphere at its transform's position
	public class Collider : Component {
		public float radius = .5f;
		public bool isTrigger;
		
		public Rigidbody attachedRigidbody {
			get { return GetComponent<Rigidbody>(); }
		}
	}
	
	public class Rigidbody : Component {
		public bool isKinematic;
		internal Vector3 lastPosition;
		internal bool moved;
		
		public bool IsSleeping () {
			// Sleeps as soon as a non-kinematic body's position stays the same over one step,
			// where Unity waits until its kinetic energy falls below a threshold.
			return !isKinematic && !moved;
		}
	}
	
	public struct LayerMask {
		public int value;
	}
	
	public struct Ray {
		public Vector3 origin, direction;
		
		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction * (1 / MathF.Sqrt(Vector3.Dot(direction, direction)));
		}
	}
	
	public struct RaycastHit {
		public Transform transform;
	}
	
	public static class Physics {
		static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		
		// The nearest collider in the mask that the swept sphere touches
		public static bool SphereCast (Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			
			foreach (Collider collider in Host.All<Collider>()) {
				Vector3 toCenter = collider.transform.position - ray.origin;
				float along = Vector3.Dot(toCenter, ray.direction);
				float reach = radius + collider.radius;
				float across = Vector3.Dot(toCenter, toCenter) - along * along;
				float distance = along - MathF.Sqrt(reach * reach - across);
				
				if ((layerMask & 1 << collider.gameObject.layer) != 0 && across <= reach * reach && distance >= 0 && distance <= nearest) {
					nearest = distance;
					hitInfo.transform = collider.transform;
				}
			}
			return hitInfo.transform != null;
		}
		
		// Once a frame: trigger messages, and which bodies moved
		internal static void Step () {
			List<Collider> colliders = Host.All<Collider>();
			
			foreach (Collider trigger in colliders) {
				foreach (Collider other in colliders) {
					if (!trigger.isTrigger || other == trigger || other.attachedRigidbody == null) {
						continue;
					}
					Vector3 between = other.transform.position - trigger.transform.position;
					float reach = trigger.radius + other.radius;
					bool touching = Vector3.Dot(between, between) <= reach * reach;
					
					if (touching ? overlaps.Add((trigger, other)) : overlaps.Remove((trigger, other))) {
						foreach (MonoBehaviour behaviour in trigger.gameObject.components.OfType<MonoBehaviour>()) {
							// Only the trigger's scripts get the message, unlike Unity, which also
							// sends it to the other collider's object.
							Host.Send(behaviour, touching ? "OnTriggerEnter" : "OnTriggerExit", other);
						}
					}
				}
			}
			foreach (Rigidbody body in Host.All<Rigidbody>()) {
				body.moved = !body.transform.position.Equals(body.lastPosition);
				body.lastPosition = body.transform.position;
			}
		}
	}
}
