/*
 * A sprite button that passes pointer messages to its onDown, onClick and onCancel callbacks only
 * while it is enabled, and that can be switched off for a set time.
 */
using System;
using UnityEngine;

public class MButton : MSprite {
	public Action<MButton> onDown, onClick, onCancel;
	// A disabled button ignores the pointer.
	public bool enable = true;

	public float x {
		get { return transform.position.x; }
		set { transform.position = new Vector3(value, y, transform.position.z); }
	}

	public float y {
		get { return transform.position.y; }
		set { transform.position = new Vector3(x, value, transform.position.z); }
	}

	public float height {
		get { return renderer.bounds.size.y; }
	}

	/// <summary>
	/// Re-enabling goes through Invoke with the method's name as a string, so renaming enableBtn
	/// would silently leave the button disabled.
	/// </summary>
	public void enableBtnOnSec(float sec) {
		enable = false;
		Invoke("enableBtn", sec);
	}

	void enableBtn() {
		enable = true;
	}

	void OnMouseDown() {
		if (enable && onDown != null) onDown(this);
	}

	// Released over the button.
	void OnMouseUpAsButton() {
		if (enable && onClick != null) onClick(this);
	}

	// The pointer slid off the button.
	void OnMouseExit() {
		if (enable && onCancel != null) onCancel(this);
	}
}
