// Stand-in for the Unity engine, not the engine: what the scripts call, plus the host's part (Engine, Animator.Play).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class SerializeField : Attribute {}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		readonly List<(IEnumerator routine, float resumeAt)> coroutines = new();

		// As in Unity, the routine runs at once up to its first yield.
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				// Any yield other than WaitForSeconds resumes once Time.time is reached, which for
				// a routine started in Update is that same frame; Unity waits at least one frame.
				coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
		}

		internal void RunCoroutines() {
			foreach (var coroutine in coroutines.ToArray()) {
				if (Time.time >= coroutine.resumeAt) {
					coroutines.Remove(coroutine);
					StartCoroutine(coroutine.routine);
				}
			}
		}
	}

	public class GameObject {
		readonly List<Component> components = new();
		public readonly Transform transform;

		public GameObject() {
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	}

	public class Transform : Component {
		/// <summary>
		/// This is a field here, so position.x can be changed in place; Unity's position is a
		/// property that returns a copy and rejects that assignment.
		/// </summary>
		public Vector3 position;

		public void Translate(Vector3 translation) {
			position.x += translation.x;
			position.y += translation.y;
			position.z += translation.z;
		}
	}

	public class Animator : Component {
		string stateName = "";
		readonly Dictionary<string, int> integers = new();
		readonly Dictionary<string, bool> bools = new();

		public void Play(string stateName) => this.stateName = stateName;
		/// <summary>
		/// The layer argument is ignored; Unity reports the state of the given layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(stateName);
		public void SetInteger(string name, int value) => integers[name] = value;
		public int GetInteger(string name) => integers.GetValueOrDefault(name);
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.GetValueOrDefault(name);
	}

	public struct AnimatorStateInfo {
		readonly string stateName;
		public AnimatorStateInfo(string stateName) => this.stateName = stateName;
		public bool IsName(string name) => name == stateName;
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 right => new Vector3 { x = 1 };
		public static Vector3 operator *(Vector3 v, float d) => new Vector3 { x = v.x * d, y = v.y * d, z = v.z * d };
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) => (this.x, this.y) = (x, y);
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
	}

	public static class Mathf {
		public static float PingPong(float t, float length) {
			float repeated = t - MathF.Floor(t / (length * 2)) * length * 2;
			return length - Math.Abs(repeated - length);
		}
	}

	public static class Time {
		/// <summary>
		/// These are writable fields here, set by Engine.Run and the tests; in Unity, time and
		/// deltaTime are read-only.
		/// </summary>
		public static float deltaTime, time, timeScale = 1;
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class AsyncOperation {
		public bool isDone;
	}

	// No scenes here: a load is done at once and only its index is kept.
	public static class Application {
		public static int loadedLevel = -1;

		public static AsyncOperation LoadLevelAsync(int index) {
			loadedLevel = index;
			return new AsyncOperation { isDone = true };
		}
	}

	// The host's part: lifecycle messages, frames of scaled time and inspector fields.
	public static class Engine {
		const float FrameTime = 0.1f;

		public static void Send(object component, string message) =>
			component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);

		public static void Begin(MonoBehaviour behaviour) {
			Send(behaviour, "OnEnable");
			Send(behaviour, "Start");
		}

		// Runs one frame, or as many as the given seconds take.
		public static void Run(float seconds, params MonoBehaviour[] behaviours) {
			for (int frame = 0; frame == 0 || frame < Math.Round(seconds / FrameTime); frame++) {
				Time.deltaTime = FrameTime * Time.timeScale;
				Time.time += Time.deltaTime;
				foreach (var behaviour in behaviours.Where(b => b != null)) {
					Send(behaviour, "Update");
					behaviour.RunCoroutines();
				}
			}
		}

		public static void SetField(object target, string name, object value) =>
			target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
		public Color color;
	}
}
