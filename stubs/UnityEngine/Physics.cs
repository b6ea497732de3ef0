// Plain stand-in for the Unity engine, written from its callers in src/ and example/: bodies, boxes and triggers.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public float mass = 1;
		public float drag;

		private Vector3 force;

		public void AddForce(Vector3 aForce)
		{
			force = force + aForce;
		}

		internal void Step(float aDeltaTime)
		{
			if (useGravity) {
				velocity.y -= 9.81f * aDeltaTime;
			}
			velocity = (velocity + force * (aDeltaTime / mass)) * Mathf.Max(0, 1 - drag * aDeltaTime);
			force = Vector3.zero;
			transform.position = transform.position + velocity * aDeltaTime;
			if (Physics.Ground(this) && velocity.y < 0) {
				velocity.y = 0;
			}
		}
	}

	/// <summary>
	/// A box, a center offset and a size, round its transform.
	/// </summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		public Bounds bounds
		{
			get {
				Bounds b = new Bounds();
				b.center = transform.position + center;
				b.extents = size * 0.5f;
				return b;
			}
		}
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;

		public void Move(Vector3 aMotion)
		{
			transform.position = transform.position + aMotion;
			isGrounded = Physics.Ground(this);
		}
	}

	public static class Physics
	{
		private static HashSet<long> touching = new HashSet<long>();

		/// <summary>
		/// Every collider whose box comes within aRadius of aPoint.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 aPoint, float aRadius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Engine.Running<Collider>()) {
				Bounds b = c.bounds;
				Vector3 d = aPoint - b.center;
				Vector3 outside = new Vector3(Mathf.Max(0, Mathf.Abs(d.x) - b.extents.x),
					Mathf.Max(0, Mathf.Abs(d.y) - b.extents.y), Mathf.Max(0, Mathf.Abs(d.z) - b.extents.z));
				if (outside.magnitude <= aRadius) {
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// Keeps aComponent's box, or its transform without one, above the ground plane y = 0, and
		/// says whether it ended on the ground.
		/// </summary>
		internal static bool Ground(Component aComponent)
		{
			Collider c = aComponent.collider;
			float bottom = c == null ? aComponent.transform.position.y : c.bounds.min.y;
			if (bottom > 0) {
				return false;
			}
			aComponent.transform.position = aComponent.transform.position - new Vector3(0, bottom, 0);
			return true;
		}

		/// <summary>
		/// Moves the bodies, then sends OnTriggerEnter for each pair, one at least a trigger, whose
		/// boxes have just begun to overlap.
		/// </summary>
		internal static void Step(float aDeltaTime)
		{
			foreach (Rigidbody r in Engine.Running<Rigidbody>()) {
				r.Step(aDeltaTime);
			}
			List<Collider> colliders = Engine.Running<Collider>();
			HashSet<long> nowTouching = new HashSet<long>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i];
					Collider b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && Overlap(a.bounds, b.bounds)) {
						long pair = (long)a.GetInstanceID() << 32 | (uint)b.GetInstanceID();
						nowTouching.Add(pair);
						if (!touching.Contains(pair)) {
							Engine.CallAll(a.gameObject, "OnTriggerEnter", b);
							Engine.CallAll(b.gameObject, "OnTriggerEnter", a);
						}
					}
				}
			}
			touching = nowTouching;
		}

		private static bool Overlap(Bounds a, Bounds b)
		{
			return Mathf.Abs(a.center.x - b.center.x) < a.extents.x + b.extents.x
				&& Mathf.Abs(a.center.y - b.center.y) < a.extents.y + b.extents.y
				&& Mathf.Abs(a.center.z - b.center.z) < a.extents.z + b.extents.z;
		}
	}
}
