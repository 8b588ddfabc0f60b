// Small working replacement of the on-screen joystick and button library, written from its
// callers here (JoystickEvent, SmoothFollow, AdsController): only what they use.
using System;
using UnityEngine;

public class MovingJoystick {
	public string joystickName;
	public Vector2 joystickAxis;
}

// While the mouse, pressed inside its circle, is held, the axis is the offset from the centre over
// the radius, at most 1, and On_JoystickMove fires each frame; on release On_JoystickMoveEnd fires.
public class EasyJoystick : MonoBehaviour {
	public static event Action<MovingJoystick> On_JoystickMove;
	public static event Action<MovingJoystick> On_JoystickMoveEnd;
	public Vector2 center;
	public float radius = 80;
	// A target is moved forward by axis y and turned about y by axis x.
	public CharacterController target;
	public float speed = 3, turnSpeed = 90;
	bool held;

	void Update () {
		Vector2 offset = (Input.guiMousePosition - center) / radius;
		if (Input.GetMouseButtonDown (0) && offset.magnitude <= 1) held = true;
		if (!held) return;
		MovingJoystick move = new MovingJoystick { joystickName = name };
		if (!Input.GetMouseButton (0)) {
			held = false;
			if (On_JoystickMoveEnd != null) On_JoystickMoveEnd (move);
			return;
		}
		if (offset.magnitude > 1) offset = offset / offset.magnitude;
		move.joystickAxis = new Vector2 (offset.x, -offset.y);
		if (target) {
			target.Move (target.transform.forward * (move.joystickAxis.y * speed * Time.deltaTime));
			target.transform.Rotate (new Vector3 (0, move.joystickAxis.x * turnSpeed * Time.deltaTime, 0));
		}
		if (On_JoystickMove != null) On_JoystickMove (move);
	}

	void OnGUI () {
		GUI.Label (new Rect (center.x - radius, center.y - radius, radius * 2, radius * 2), name);
	}
}

// Down when the mouse goes down inside its rect, up when it is released.
public class EasyButton : MonoBehaviour {
	public static event Action<string> On_ButtonDown;
	public static event Action<string> On_ButtonUp;
	public Rect rect;
	bool pressed;

	void Update () {
		if (Input.GetMouseButtonDown (0) && rect.Contains (Input.guiMousePosition)) {
			pressed = true;
			if (On_ButtonDown != null) On_ButtonDown (name);
		} else if (pressed && !Input.GetMouseButton (0)) {
			pressed = false;
			if (On_ButtonUp != null) On_ButtonUp (name);
		}
	}

	void OnGUI () {
		GUI.Label (rect, name);
	}
}
