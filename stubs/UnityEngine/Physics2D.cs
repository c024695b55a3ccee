// Stand-in for the Unity 4 engine: plain 2D physics. Bodies move by their velocity (no gravity,
// no collision response); overlapping boxes get trigger and collision messages; rays hit boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Rigidbody2D : Component {
	public Vector2 velocity;
	public float mass = 1;
	public void AddForce(Vector2 force) { velocity += force * Time.deltaTime / mass; }
}

public class Collider2D : Component {
	public bool isTrigger;
	public bool enabled = true;
	internal virtual Vector2 extents { get { return Vector2.zero; } }
	internal bool on { get { return enabled && gameObject.live; } }
}

public class BoxCollider2D : Collider2D {
	public Vector2 size = new Vector2(1, 1);
	internal override Vector2 extents { get { return size / 2; } }
}

public class Collision2D {
	public Collider2D collider;
	public GameObject gameObject { get { return collider.gameObject; } }
}

public struct RaycastHit2D {
	public Collider2D collider;
	public float distance;
}

public static class Physics2D {
	internal static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

	static List<Collider2D> Colliders() { return Engine.objects.Where(g => g.live).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList(); }

	internal static void Step(float dt) {
		foreach (Rigidbody2D body in Engine.objects.Where(g => g.live).Select(g => g.rigidbody2D).Where(b => b != null).ToList())
			body.transform.position += (Vector3)(body.velocity * dt);
		List<Collider2D> cols = Colliders();
		var now = new HashSet<Tuple<Collider2D, Collider2D>>();
		for (int i = 0; i < cols.Count; i++)
			for (int j = i + 1; j < cols.Count; j++) {
				Collider2D a = cols[i], b = cols[j];
				if ((a.rigidbody2D == null && b.rigidbody2D == null) || !a.on || !b.on)
					continue;
				Vector3 pa = a.transform.position, pb = b.transform.position;
				// Boxes are tested as axis-aligned rectangles of half their size around the
				// transform's position, so the transform's rotation and scale are ignored, unlike
				// Unity, whose BoxCollider2D follows both.
				if (Mathf.Abs(pa.x - pb.x) >= a.extents.x + b.extents.x || Mathf.Abs(pa.y - pb.y) >= a.extents.y + b.extents.y)
					continue;
				var pair = Tuple.Create(a, b);
				now.Add(pair);
				bool first = !touching.Contains(pair);
				// Triggers get only an enter message, and neither kind of contact ever gets an
				// exit message, unlike Unity, which also sends OnTriggerStay2D, OnTriggerExit2D
				// and OnCollisionExit2D.
				if (a.isTrigger || b.isTrigger) {
					if (first) {
						Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
						Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
					}
				} else {
					string message = first ? "OnCollisionEnter2D" : "OnCollisionStay2D";
					Engine.Send(a.gameObject, message, new Collision2D { collider = b });
					Engine.Send(b.gameObject, message, new Collision2D { collider = a });
				}
			}
		touching = now;
	}

	/// <summary>The nearest box on the layers of layerMask that the ray meets within distance.</summary>
	public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
		RaycastHit2D best = new RaycastHit2D { distance = float.MaxValue };
		direction.Normalize();
		foreach (Collider2D c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0)) {
			Vector3 p = c.transform.position;
			float near = 0, far = distance;
			float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, lo = { p.x - c.extents.x, p.y - c.extents.y }, hi = { p.x + c.extents.x, p.y + c.extents.y };
			for (int k = 0; k < 2 && near <= far; k++) {
				if (Mathf.Abs(d[k]) < 1e-6f) {
					if (o[k] < lo[k] || o[k] > hi[k])
						near = far + 1;
					continue;
				}
				float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near <= far && near < best.distance)
				best = new RaycastHit2D { collider = c, distance = near };
		}
		return best;
	}
}
}
