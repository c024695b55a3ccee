// Stand-in for the Unity 4 engine: Transform and RectTransform in 2D (rotation about z only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Transform : Component, IEnumerable {
	[NonSerialized] internal Transform parentT;
	[NonSerialized] internal List<Transform> children = new List<Transform>();
	Vector3 local;
	float localAngle;
	Vector3 scale = Vector3.one;

	public Transform parent { get { return parentT; } set { SetParent(value); } }

	// The world position and rotation stay.
	public void SetParent(Transform p) {
		// Only the world position and z angle are carried across; localScale stays as it was,
		// unlike Unity, whose SetParent by default also adjusts the local scale to keep the world
		// scale.
		Vector3 pos = position;
		float angle = Angle;
		Engine.Track(gameObject, () => {
			if (parentT != null)
				parentT.children.Remove(this);
			parentT = p;
			if (p != null)
				p.children.Add(this);
			position = pos;
			localAngle = angle - (p != null ? p.Angle : 0);
		});
	}

	float Angle { get { return localAngle + (parentT != null ? parentT.Angle : 0); } }

	static Vector3 Turn(float degrees, Vector3 v) {
		float c = Mathf.Cos(degrees * Mathf.Deg2Rad), s = Mathf.Sin(degrees * Mathf.Deg2Rad);
		return new Vector3(c * v.x - s * v.y, s * v.x + c * v.y, v.z);
	}

	Vector3 ToWorld(Vector3 p) {
		Vector3 w = local + Turn(localAngle, new Vector3(scale.x * p.x, scale.y * p.y, scale.z * p.z));
		return parentT != null ? parentT.ToWorld(w) : w;
	}

	Vector3 ToLocal(Vector3 w) {
		if (parentT != null)
			w = parentT.ToLocal(w);
		Vector3 p = Turn(-localAngle, w - local);
		return new Vector3(p.x / scale.x, p.y / scale.y, scale.z != 0 ? p.z / scale.z : p.z);
	}

	public Vector3 position {
		get { return parentT != null ? parentT.ToWorld(local) : local; }
		set { local = parentT != null ? parentT.ToLocal(value) : value; }
	}

	public Vector3 localPosition { get { return local; } set { local = value; } }

	public Quaternion rotation {
		get { return Quaternion.Euler(0, 0, Angle); }
		set { localAngle = value.angle - (parentT != null ? parentT.Angle : 0); }
	}

	// z reads 0 to 360.
	public Vector3 eulerAngles {
		get { return new Vector3(0, 0, Mathf.Repeat(Angle, 360)); }
		set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
	}

	public Vector3 localScale { get { return scale; } set { scale = value; } }

	public Vector3 up { get { return Turn(Angle, Vector3.up); } }

	// In local space: along the object's own axes.
	public void Translate(Vector3 translation) { position += Turn(Angle, translation); }

	public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
}

public class RectTransform : Transform {
	public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
	public Vector2 sizeDelta { get; set; }
}
}
