/*
 * Drives JoystickEvent, LongTap and SceneLoader through the stub input events and Engine. It
 * checks the Stick flags, animator parameters, fighter position and loading text they leave
 * behind. Each test gets a new instance: the constructor resets the static Stick fields and the
 * loaded level, then builds and begins both scripts. Dispose sends OnDisable to both because the
 * input events are static and outlive the instance.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share static state (Stick, the input events, Time), so every test stays in this one class.
public class ScriptTests : IDisposable {
	readonly GameObject fighter = new GameObject(), guard = new GameObject();
	readonly Animator animator;
	readonly JoystickEvent joystickEvent;
	readonly LongTap longTap;
	readonly EasyJoystick joystick = new EasyJoystick("Move_Turn_Joystick");

	public ScriptTests() {
		foreach (var field in typeof(Stick).GetFields()) {
			// Every bool flag becomes false and every other field, only the string
			// _currentDirection, becomes "right".
			field.SetValue(null, field.FieldType == typeof(bool) ? false : "right");
		}
		Application.loadedLevel = -1;
		animator = fighter.AddComponent<Animator>();
		joystickEvent = fighter.AddComponent<JoystickEvent>();
		longTap = guard.AddComponent<LongTap>();
		Engine.Begin(joystickEvent);
		Engine.Begin(longTap);
	}

	public void Dispose() {
		Engine.Send(joystickEvent, "OnDisable");
		Engine.Send(longTap, "OnDisable");
	}

	static string TrueFlags => string.Join(" ", typeof(Stick).GetFields().Where(f => f.GetValue(null) is true).Select(f => f.Name));

	[Fact]
	public void MoveWalksAndOnlyItsOwnReleaseClearsTheFlags() {
		joystick.Hold(0.5f, 0);
		Assert.Equal("movD", TrueFlags);
		Assert.Equal(1, animator.GetInteger("state"));
		Stick.cubierto = Stick.cargando = true;
		animator.SetBool("cubierto", true);
		animator.SetBool("ki", true);
		// A release from a joystick with another name must leave both the flags and the animator
		// as they were.
		new EasyJoystick("Other_Joystick").Release();
		Assert.Equal("movD cubierto cargando", TrueFlags);
		Assert.True(animator.GetBool("ki"));
		joystick.Release();
		Assert.Equal("", TrueFlags);
		Assert.Equal(0, animator.GetInteger("state"));
		Assert.False(animator.GetBool("cubierto") || animator.GetBool("ki"));
	}

	/// <summary>
	/// The data pins band edges: x of 0.7 walks and 0.8 runs, yet 0.75 sets nothing, and 0.5 across
	/// with 0.3 up also sets nothing.
	/// </summary>
	[Theory]
	[InlineData(0.7f, 0f, "movD")]
	[InlineData(0.75f, 0f, "")]
	[InlineData(0.8f, 0f, "correrD")]
	[InlineData(-0.7f, 0f, "movI")]
	[InlineData(-0.8f, 0f, "correrI")]
	[InlineData(0.5f, 0.3f, "")]
	[InlineData(0f, 0.6f, "movU")]
	[InlineData(0.6f, 0.6f, "movUD")]
	[InlineData(-0.6f, 0.6f, "movUI")]
	[InlineData(0f, -0.25f, "cargando")]
	public void AxisBandsSetTheirFlag(float x, float y, string flags) {
		joystick.Hold(x, y);
		Assert.Equal(flags, TrueFlags);
	}

	[Theory]
	[InlineData("mariposa", "", 0)]
	[InlineData("frenar", "", 0)]
	[InlineData("cubierto2", "movD", 2)]
	public void AnimatorStateShapesTheMove(string state, string flags, int stateParameter) {
		animator.Play(state);
		Engine.Run(0, joystickEvent);
		joystick.Hold(0.5f, 0);
		Assert.Equal(flags, TrueFlags);
		Assert.Equal(stateParameter, animator.GetInteger("state"));
	}

	[Fact]
	public void JumpingTheWayTheFighterFacesMovesTheBody() {
		// This frame sets Time.deltaTime to 0.1 × timeScale, the value the expected x of 7 *
		// deltaTime is built from.
		Engine.Run(0, joystickEvent);
		Stick.salto = true;
		joystick.Hold(0.5f, 0);
		Assert.Equal("salto", TrueFlags);
		Assert.Equal(7 * Time.deltaTime, fighter.transform.position.x, 5);
	}

	[Fact]
	public void GuardHoldsWhileTheButtonIsTouched() {
		EasyTouch.Touch(null);
		Assert.False(Stick.cubierto);
		EasyTouch.Touch(guard);
		EasyTouch.Lift(null);
		Assert.True(Stick.cubierto);
		EasyTouch.Lift(guard);
		Assert.False(Stick.cubierto);
	}

	[Fact]
	public void LoadingScreenFlashesThenLoadsItsSceneAfterThreeSeconds() {
		// Starting from 0.7, the frames reach 0.8, then 3.6, then 3.8. The asserted alphas 0.8 and
		// 0.4 equal Mathf.PingPong(t, 1) at 0.8 and 3.6. The scene index appears only after time
		// passes 3.7, three seconds after Begin.
		Time.timeScale = 0;
		Time.time = 0.7f;
		var text = new GameObject().AddComponent<Text>();
		var sceneLoader = text.gameObject.AddComponent<SceneLoader>();
		Engine.SetField(sceneLoader, "scene", 2);
		Engine.SetField(sceneLoader, "loadingText", text);
		Engine.Begin(sceneLoader);
		Assert.Equal("Loading...", text.text);
		Assert.Equal(1, Time.timeScale);
		Engine.Run(0, sceneLoader);
		Assert.Equal(0.8f, text.color.a, 4);
		Engine.Run(2.8f, sceneLoader);
		Assert.Equal(0.4f, text.color.a, 4);
		Assert.Equal(-1, Application.loadedLevel);
		Engine.Run(0.2f, sceneLoader);
		Assert.Equal(2, Application.loadedLevel);
	}
}
