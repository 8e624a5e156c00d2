// Stand-in for Unity's 2D physics and Animator, plain and with no physics engine: bodies fall,
// move by their velocity and land on top of solid boxes; a new overlap sends a trigger or
// collision message. The Animator only records the state played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		internal List<Collider2D> contacts = new List<Collider2D>();

		public Vector2 position => transform.position;

		// Mass 1: a force adds its change of one step, force × 0.02, to the velocity.
		public void AddForce(Vector2 force) {
			velocity += force * 0.02f;
		}
	}

	// A box.
	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
		public bool isTrigger;

		internal Vector2 min => (Vector2)transform.position + offset - size * 0.5f;
		internal Vector2 max => (Vector2)transform.position + offset + size * 0.5f;
	}

	public class Collision2D {
		public GameObject gameObject { get; internal set; }
	}

	public class Animator : Behaviour {
		public float speed = 1;
		public string state;

		public void Play(string stateName) {
			state = stateName;
		}
	}

	public static class Physics2D {
		const float step = 0.02f, contact = 0.001f;

		static List<Collider2D> Colliders() {
			return Engine.Objects().SelectMany(go => go.components.OfType<Collider2D>()).ToList();
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) {
			return Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Distance(c, point) <= radius).ToArray();
		}

		static float Distance(Collider2D c, Vector2 p) {
			float dx = Math.Max(Math.Max(c.min.x - p.x, p.x - c.max.x), 0);
			float dy = Math.Max(Math.Max(c.min.y - p.y, p.y - c.max.y), 0);
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}

		static bool Touch(Collider2D a, Collider2D b) {
			return a.min.x <= b.max.x + contact && b.min.x <= a.max.x + contact && a.min.y <= b.max.y + contact && b.min.y <= a.max.y + contact;
		}

		internal static void Step() {
			List<Collider2D> colliders = Colliders();
			foreach (Rigidbody2D body in Engine.Objects().SelectMany(go => go.components.OfType<Rigidbody2D>()).ToList()) {
				Collider2D own = body.GetComponent<Collider2D>();
				List<Collider2D> others = colliders.Where(c => c.gameObject != body.gameObject).ToList();
				body.velocity.y -= 9.81f * body.gravityScale * step;
				float bottom = own.min.y;
				body.transform.position += (Vector3)(body.velocity * step);
				if (body.velocity.y <= 0) {
					// Bodies are only stopped from above. Walls and ceilings do not block them,
					// unlike Unity's solid colliders.
					foreach (Collider2D c in others.Where(c => !c.isTrigger && own.min.x < c.max.x && c.min.x < own.max.x)) {
						if (c.max.y <= bottom + contact && c.max.y >= own.min.y) {
							body.transform.position += new Vector3(0, c.max.y - own.min.y, 0);
							body.velocity.y = 0;
						}
					}
				}
				List<Collider2D> touching = others.Where(c => Touch(own, c)).ToList();
				// Messages go only to the moving body's scripts, and only on entering. Unity also
				// tells the other object and sends Stay and Exit messages.
				foreach (Collider2D c in touching.Except(body.contacts)) {
					foreach (MonoBehaviour script in body.gameObject.components.OfType<MonoBehaviour>()) {
						if (c.isTrigger || own.isTrigger) {
							script.Send("OnTriggerEnter2D", c);
						} else {
							script.Send("OnCollisionEnter2D", new Collision2D { gameObject = c.gameObject });
						}
					}
				}
				body.contacts = touching;
			}
		}
	}
}
