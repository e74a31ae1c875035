/*
 * Reads and sets its object's local scale, z rotation and sprite alpha; each setter changes one
 * value and keeps the others.
 */
using UnityEngine;

public class MSprite : MonoBehaviour {
	public float scaleX {
		get { return transform.localScale.x; }
		set { transform.localScale = new Vector3(value, scaleY, transform.localScale.z); }
	}

	public float scaleY {
		get { return transform.localScale.y; }
		set { transform.localScale = new Vector3(scaleX, value, transform.localScale.z); }
	}

	// In degrees.
	public float rotation {
		get { return transform.localRotation.eulerAngles.z; }
		set { transform.localRotation = Quaternion.Euler(0, 0, value); }
	}

	public float alpha {
		get { return GetComponent<SpriteRenderer>().color.a; }
		set {
			// Color is a struct, so it is read, changed and written back.
			Color c = GetComponent<SpriteRenderer>().color;
			c.a = value;
			GetComponent<SpriteRenderer>().color = c;
		}
	}
}
