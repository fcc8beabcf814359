// Stand-in for the EasyTouch input asset: its events, raised by the host for a named joystick and a finger.
using System;
using UnityEngine;

public class MovingJoystick {
	public string joystickName;
	public Vector2 joystickAxis;
}

public class EasyJoystick {
	public static event Action<MovingJoystick> On_JoystickMove, On_JoystickMoveEnd;
	readonly string joystickName;

	public EasyJoystick(string joystickName) => this.joystickName = joystickName;

	public void Hold(float x, float y) =>
		On_JoystickMove?.Invoke(new MovingJoystick { joystickName = joystickName, joystickAxis = new Vector2(Math.Clamp(x, -1, 1), Math.Clamp(y, -1, 1)) });

	public void Release() => On_JoystickMoveEnd?.Invoke(new MovingJoystick { joystickName = joystickName });
}

public class Gesture {
	public GameObject pickObject;
}

public static class EasyTouch {
	public static event Action<Gesture> On_TouchStart, On_TouchDown, On_TouchUp;

	// A finger landing on pickObject, or on nothing (null).
	public static void Touch(GameObject pickObject) {
		On_TouchStart?.Invoke(new Gesture { pickObject = pickObject });
		On_TouchDown?.Invoke(new Gesture { pickObject = pickObject });
	}

	public static void Lift(GameObject pickObject) => On_TouchUp?.Invoke(new Gesture { pickObject = pickObject });
}
