// Plays the engine's part: builds the fighter, the guard button and the move joystick, then feeds them commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Reads commands from standard input and turns each one into a joystick, touch, animator or
// loading-screen event. After each command it advances the frame loop and prints the animator
// parameters, the true Stick flags and the fighter's x position. The fighter holds the Animator
// and JoystickEvent, and the guard holds LongTap; both get OnEnable and Start before any input
// arrives. SceneLoader stays null until a load command, and Engine.Run skips null behaviours.
var fighter = new GameObject();
var animator = fighter.AddComponent<Animator>();
var joystickEvent = fighter.AddComponent<JoystickEvent>();
var guard = new GameObject();
var longTap = guard.AddComponent<LongTap>();
var joystick = new EasyJoystick("Move_Turn_Joystick");
Engine.Begin(joystickEvent);
Engine.Begin(longTap);
SceneLoader sceneLoader = null;
Text loadingText = null;

float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
// "guard" gives the guard object and "other" gives null, meaning a finger on nothing; any other
// word throws FormatException, so the usage line is printed.
GameObject Picked(string word) => word == "guard" ? guard : word == "other" ? null : throw new FormatException();

string line;
while ((line = Console.ReadLine()) != null) {
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// Every command but wait leaves this at 0, which Engine.Run still turns into one frame. For
	// example, wait 0.3 gives Round(0.3 / 0.1) = 3 frames.
	float seconds = 0;
	try {
		switch (words[0]) {
			case "move": joystick.Hold(Number(words[1]), Number(words[2])); break;
			case "end": joystick.Release(); break;
			case "touch": EasyTouch.Touch(Picked(words[1])); break;
			case "lift": EasyTouch.Lift(Picked(words[1])); break;
			case "play": animator.Play(words[1]); break;
			case "wait": seconds = Number(words[1]); break;
			case "load":
				var loadingScreen = new GameObject();
				loadingText = loadingScreen.AddComponent<Text>();
				sceneLoader = loadingScreen.AddComponent<SceneLoader>();
				Engine.SetField(sceneLoader, "scene", int.Parse(words[1]));
				Engine.SetField(sceneLoader, "loadingText", loadingText);
				Engine.Begin(sceneLoader);
				break;
			default: throw new FormatException();
		}
	} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
		Console.WriteLine("commands: move X Y | end | touch guard|other | lift guard|other | play STATE | load N | wait SECONDS");
		continue;
	}
	Engine.Run(seconds, joystickEvent, longTap, sceneLoader);
	// Only bool fields can match is true, so the string _currentDirection never appears in the
	// list.
	var flags = typeof(Stick).GetFields().Where(f => f.GetValue(null) is true).Select(f => f.Name);
	Console.Write($"state={animator.GetInteger("state")} cubierto={animator.GetBool("cubierto")} ki={animator.GetBool("ki")} flags=[{string.Join(" ", flags)}] x={fighter.transform.position.x:0.##}");
	Console.WriteLine(loadingText == null ? "" : $" text={loadingText.text} alpha={loadingText.color.a:0.##} scene={Application.loadedLevel}");
}
