// A stand-in for Unity's engine: plain 2D physics, bodies under gravity and box triggers.
using System;

namespace UnityEngine {

	public class Rigidbody2D : Component {

		public float mass = 1;
		public Vector2 velocity;
		Vector2 force;

		public void AddForce (Vector2 f) => force = force + f;

		internal void Step (float dt)
		{
			velocity = velocity + (new Vector2 (0, -9.81f) + force * (1 / mass)) * dt;
			force = new Vector2 ();
			transform.position += new Vector3 (velocity.x, velocity.y) * dt;
		}
	}

	public class Collider2D : Behaviour {

		public Vector2 size;

		internal bool Touches (Collider2D other)
		{
			Vector3 d = transform.position - other.transform.position;
			// Any overlap counts as a trigger here; Unity also needs a rigidbody and isTrigger.
			return Math.Abs (d.x) * 2 < size.x + other.size.x && Math.Abs (d.y) * 2 < size.y + other.size.y;
		}
	}
}
