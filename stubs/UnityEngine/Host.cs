// A plain stand-in for the Unity engine's player loop, time, input and levels. It is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// The host's side: it builds the levels and runs the frames, as the engine would
	public static class Host {
		public static Action<int> levelBuilder;
		
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool building;
		internal static int levelToLoad = -1;
		static int frame;
		
		// A fresh start: nothing survives, the time starts at 0
		public static void LoadFirstLevel () {
			objects.Clear();
			coroutines.Clear();
			Time.time = 0;
			Load(0);
		}
		
		public static void PressMouseButton (int button) {
			Input.buttonDown = button;
		}
		
		public static void Frame (float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			
			foreach (MonoBehaviour behaviour in All<MonoBehaviour>()) {
				if (!behaviour.started) {
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in All<MonoBehaviour>()) {
				Send(behaviour, "Update");
			}
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (coroutines.Contains(coroutine) && frame > coroutine.frame && Time.time >= coroutine.resumeAt) {
					Resume(coroutine);
				}
			}
			// Physics and trigger messages run once per frame, after Update and the coroutines,
			// unlike Unity, where fixed-step physics and its trigger messages come before Update.
			Physics.Step();
			
			if (levelToLoad >= 0) {
				Load(levelToLoad);
			}
			Input.buttonDown = -1;
		}
		
		static void Load (int level) {
			levelToLoad = -1;
			objects.RemoveAll(gameObject => !gameObject.persistent);
			coroutines.RemoveAll(coroutine => !objects.Contains(coroutine.owner.gameObject));
			
			building = true;
			levelBuilder(level);
			building = false;
			Application.loadedLevel = level;
			
			foreach (Component component in All<Component>()) {
				Awake(component);
			}
			if (level > 0) {
				foreach (MonoBehaviour behaviour in All<MonoBehaviour>()) {
					Send(behaviour, "OnLevelWasLoaded", level);
				}
			}
		}
		
		internal static void Awake (Component component) {
			if (!component.awake) {
				component.awake = true;
				Send(component, "Awake");
			}
		}
		
		// Runs a coroutine to its next yield
		internal static void Resume (Coroutine coroutine) {
			if (!coroutine.routine.MoveNext()) {
				coroutines.Remove(coroutine);
				return;
			}
			WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
			coroutine.frame = frame;
			coroutine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
		}
		
		internal static List<T> All<T> () where T : Component {
			return objects.ToList().SelectMany(gameObject => gameObject.components.OfType<T>()).ToList();
		}
		
		// Script messages are private methods found by name
		internal static void Send (Component component, string message, params object[] arguments) {
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
		}
	}
	
	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float resumeAt;
	}
	
	public class WaitForSeconds {
		internal float seconds;
		
		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
	
	public static class Time {
		public static float time, deltaTime;
	}
	
	public static class Input {
		public static Vector2 mousePosition;
		internal static int buttonDown = -1;
		
		public static bool GetMouseButtonDown (int button) {
			return button == buttonDown;
		}
	}
	
	public static class Screen {
		public static bool lockCursor;
		public static int width, height;
	}
	
	public static class Application {
		public static int loadedLevel;
		
		// Loads at the end of the frame
		public static void LoadLevel (int index) {
			Host.levelToLoad = index;
		}
	}
	
	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}
}
