// Stand-in for Unity's physics: rigid bodies moved by forces, gravity and drag over a ground at
// y = 0 with Unity's default friction, box colliders that report when they begin to overlap.
// Bodies pass through each other.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal static void Step(float dt)
		{
			List<Rigidbody> bodies = new List<Rigidbody>();
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in Scene.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c.destroyed) continue;
					if (c is Rigidbody) bodies.Add((Rigidbody)c);
					else if (c is Collider && ((Collider)c).enabled) colliders.Add((Collider)c);
					else if (c is ConstantForce && ((ConstantForce)c).enabled && go.rigidbody != null) go.rigidbody.AddForce(((ConstantForce)c).force);
				}
			}
			foreach (Rigidbody body in bodies) body.Integrate(dt);
			Collide(colliders);
		}

		/// <summary>
		/// Only OnCollisionEnter is sent; Unity also sends OnCollisionStay and OnCollisionExit, and
		/// trigger messages for colliders marked as triggers.
		/// </summary>
		static void Collide(List<Collider> colliders)
		{
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					bool moving = (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
					bool detect = (ra == null || ra.detectCollisions) && (rb == null || rb.detectCollisions);
					if (!moving || !detect) continue;
					long key = ((long)a.id << 32) | (uint)b.id;
					now.Add(key);
					if (!Scene.overlaps.Contains(key)) entered.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			Scene.overlaps.Clear();
			Scene.overlaps.UnionWith(now);
			foreach (KeyValuePair<Collider, Collider> pair in entered)
			{
				Collider a = pair.Key, b = pair.Value;
				Scene.Deliver(a.gameObject, "OnCollisionEnter", new Collision(b), true);
				Scene.Deliver(b.gameObject, "OnCollisionEnter", new Collision(a), true);
			}
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag = 0;
		/// <summary>
		/// Private here, with no way to change it; in Unity angularDrag is a public setting.
		/// </summary>
		float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic = false;
		public bool detectCollisions = true;
		public Vector3 velocity = Vector3.zero;
		public Vector3 angularVelocity = Vector3.zero;
		public Vector3 centerOfMass = Vector3.zero;
		public RigidbodyConstraints constraints = RigidbodyConstraints.None;
		Vector3 pendingVelocity = Vector3.zero, pendingAngular = Vector3.zero;

		static Vector3 Change(Vector3 f, ForceMode mode, float mass, float dt)
		{
			switch (mode)
			{
				case ForceMode.Force: return f * (dt / mass);
				case ForceMode.Acceleration: return f * dt;
				case ForceMode.Impulse: return f / mass;
				default: return f;
			}
		}

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { pendingVelocity += Change(force, mode, mass, Time.fixedStep); }
		public void AddRelativeForce(Vector3 force) { AddRelativeForce(force, ForceMode.Force); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		/// <summary>
		/// Torque is divided by mass here, while Unity turns torque into spin through the body's
		/// inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode) { pendingAngular += Change(torque, mode, mass, Time.fixedStep); }
		public void AddTorque(float x, float y, float z, ForceMode mode) { AddTorque(new Vector3(x, y, z), mode); }
		public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.rotation * torque, ForceMode.Force); }

		/// <summary>A push away from the point, weaker with distance and none beyond radius; the
		/// point is taken upwardsModifier lower, which lifts the body.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 away = transform.position - from;
			float distance = away.magnitude;
			if (distance > explosionRadius) return;
			AddForce(away.normalized * (explosionForce * (1 - distance / explosionRadius)));
		}

		internal void Integrate(float dt)
		{
			if (isKinematic)
			{
				pendingVelocity = pendingAngular = Vector3.zero;
				return;
			}
			velocity += pendingVelocity;
			angularVelocity += pendingAngular;
			pendingVelocity = pendingAngular = Vector3.zero;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity = velocity * Mathf.Clamp01(1 - drag * dt);
			angularVelocity = angularVelocity * Mathf.Clamp01(1 - angularDrag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0;

			Vector3 position = transform.position + velocity * dt;
			if (position.y < 0)
			{
				position.y = 0;
				if (velocity.y < 0)
				{
					// The ground stops the fall; its friction (Unity's default, 0.6) takes off at
					// most 0.6 of that push from the speed along the ground.
					Vector3 along = new Vector3(velocity.x, 0, velocity.z);
					velocity = along - along.normalized * Math.Min(along.magnitude, -0.6f * velocity.y);
				}
			}
			transform.position = position;
			float turn = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (turn > 0) transform.rotation = Quaternion.AngleAxis(turn, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		static int lastId;
		internal int id = ++lastId;
		public bool enabled = true;

		internal virtual Vector3 Center { get { return transform.position; } }
		internal virtual Vector3 HalfSize { get { return new Vector3(0.5f, 0.5f, 0.5f); } }

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
				return null;
			}
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 d = Center - other.Center, a = HalfSize, b = other.HalfSize;
			return Math.Abs(d.x) <= a.x + b.x && Math.Abs(d.y) <= a.y + b.y && Math.Abs(d.z) <= a.z + b.z;
		}

		internal override Component CloneFor(GameObject owner)
		{
			Collider c = (Collider)base.CloneFor(owner);
			c.id = ++lastId;
			return c;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1, 1, 1);
		internal override Vector3 Center { get { return transform.TransformPoint(center); } }
		internal override Vector3 HalfSize { get { return size * 0.5f; } }
	}

	public class Collision
	{
		internal Collision(Collider other) { collider = other; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force = Vector3.zero;
	}
}
