// Stand-in for UnityEngine's Rigidbody and ForceMode (engine not available here).
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public class Rigidbody : Component
	{
		public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
		public bool useGravity = true, isKinematic, freezeRotation;
		public Vector3 velocity, angularVelocity;
		/// Local to the body (unscaled), the origin unless set.
		public Vector3 centerOfMass;
		Vector3? m_Inertia;
		// Accumulated since the last step (world space): velocity change, angular impulse, angular velocity change.
		internal Vector3 dv, dL, dw;

		public Vector3 worldCenterOfMass { get { return transform.position + transform.rotation * centerOfMass; } }

		/// Principal moments about the centre of mass in body axes; unless set, those of a solid box around the
		/// body's non-trigger colliders (a unit box when it has none) of the body's mass.
		public Vector3 inertiaTensor
		{
			get
			{
				if (m_Inertia.HasValue) return m_Inertia.Value;
				Quaternion inv = Quaternion.Inverse(transform.rotation);
				Vector3 p = transform.position;
				Bounds b = new Bounds(Vector3.zero, Vector3.one);
				bool any = false;
				foreach (var c in GetComponentsInChildren<Collider>())
				{
					if (!c.enabled || c.isTrigger || c.attachedRigidbody != this) continue;
					c.Box(out Vector3 cc, out Quaternion r, out Vector3 h);
					for (int i = 0; i < 8; i++)
					{
						Vector3 q = inv * (cc + r * new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z) - p);
						if (!any) b = new Bounds(q, Vector3.zero); else b.Encapsulate(q);
						any = true;
					}
				}
				Vector3 s = b.size;
				return new Vector3(s.y * s.y + s.z * s.z, s.x * s.x + s.z * s.z, s.x * s.x + s.y * s.y) * (mass / 12f);
			}
			set { m_Inertia = value; }
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: dv += force * (Time.fixedDeltaTime / mass); break;
				case ForceMode.Acceleration: dv += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: dv += force / mass; break;
				default: dv += force; break;
			}
		}
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: dL += torque * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: dw += torque * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: dL += torque; break;
				default: dw += torque; break;
			}
		}
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
		}
		public Vector3 GetPointVelocity(Vector3 worldPoint) { return velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass); }

		// One semi-implicit Euler step about the centre of mass, written back to the transform.
		internal void Step(float dt)
		{
			if (!isKinematic)
			{
				Transform t = transform;
				Quaternion rot = t.rotation;
				Vector3 com = t.position + rot * centerOfMass;
				velocity += dv + (useGravity ? Physics.gravity * dt : Vector3.zero);
				velocity *= 1f / (1f + drag * dt);
				if (freezeRotation) angularVelocity = Vector3.zero;
				else
				{
					Vector3 I = inertiaTensor, L = Quaternion.Inverse(rot) * dL;
					angularVelocity += dw + rot * new Vector3(Div(L.x, I.x), Div(L.y, I.y), Div(L.z, I.z));
					angularVelocity *= 1f / (1f + angularDrag * dt);
					angularVelocity = Vector3.ClampMagnitude(angularVelocity, maxAngularVelocity);
					float w = angularVelocity.magnitude;
					if (w > 1e-9f) rot = Quaternion.Normalize(Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * rot);
					t.rotation = rot;
				}
				t.position = com + velocity * dt - rot * centerOfMass;
			}
			dv = dL = dw = Vector3.zero;
		}
		static float Div(float a, float b) { return b > 1e-12f ? a / b : 0f; }
	}
}
