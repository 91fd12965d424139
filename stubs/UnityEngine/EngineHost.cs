// Stand-in for the Unity engine's player loop, for the host program that plays the engine's part:
// it builds scenes, sets the input and steps frames. Messages are called by name on a script's own
// class, as the engine does, and a script's exception is written out while the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static GameObject hovered;

		// Builds the named scene when Application.LoadLevel changes it.
		public static Action<string> SceneLoader;

		internal static void Register(GameObject go) { objects.Add(go); }

		public static GameObject[] Objects() { return objects.Where(go => !go.destroyed).ToArray(); }

		// Builds a scene's objects from a view text (see ViewLoader) and wakes them.
		public static List<GameObject> LoadScene(string view) { return ViewLoader.Build(view, true); }

		public static void SetMouse(Vector3 position, bool held)
		{
			Input.mouseDelta = position - Input.mouse;
			Input.mouse = position;
			Input.held = held;
		}

		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

		public static void SetKey(KeyCode key, bool down)
		{
			if (down) {
				Input.keys.Add(key);
			} else {
				Input.keys.Remove(key);
			}
		}

		public static void TypeText(string text)
		{
			if (iPhoneKeyboard.visible) {
				iPhoneKeyboard.open.text = text;
			}
		}

		// One frame: mouse messages, Start and Update, coroutines, physics, destroys and a scene
		// change.
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			RaycastHit hit;
			// Only OnMouseOver and OnMouseExit are sent; Unity also sends OnMouseEnter,
			// OnMouseDown, OnMouseUp and OnMouseDrag.
			GameObject over = Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue) ? hit.transform.gameObject : null;
			if (hovered != null && hovered != over) {
				SendToObject(hovered, "OnMouseExit");
			}
			hovered = over;
			if (over != null) {
				SendToObject(over, "OnMouseOver");
			}
			GameObject[] frame = Objects();
			foreach (MonoBehaviour script in Scripts(frame).Where(s => !s.started)) {
				script.started = true;
				Send(script, "Start");
			}
			foreach (MonoBehaviour script in Scripts(frame).Where(s => s.started)) {
				Send(script, "Update");
			}
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (coroutine.owner == null) {
					coroutines.Remove(coroutine);
				} else {
					Advance(coroutine);
				}
			}
			// Physics runs once a frame with the frame's time, after Update and the coroutines,
			// whereas Unity steps it at a fixed rate before Update.
			Physics.Step(deltaTime);
			foreach (Object obj in toDestroy.ToArray()) {
				DestroyNow(obj);
			}
			toDestroy.Clear();
			Input.wasHeld = Input.held;
			Input.mouseDelta = Vector3.zero;
			if (Application.levelToLoad != null) {
				string level = Application.levelToLoad;
				Application.levelToLoad = null;
				foreach (GameObject go in Objects().Where(go => go.transform.parent == null && !go.keepOnLoad)) {
					DestroyNow(go);
				}
				SceneLoader(level);
			}
		}

		static IEnumerable<MonoBehaviour> Scripts(GameObject[] frame)
		{
			return frame.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(s => s != null).ToArray();
		}

		internal static MethodInfo FindMessage(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + parameters;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method)) {
				for (Type t = type; t != null && method == null; t = t.BaseType) {
					method = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				}
				messages[key] = method;
			}
			return method;
		}

		internal static void Send(Component target, string name, params object[] args)
		{
			MethodInfo method = target is MonoBehaviour ? FindMessage(target.GetType(), name, args.Length) : null;
			if (method != null) {
				try {
					method.Invoke(target, args);
				} catch (TargetInvocationException e) {
					Console.WriteLine("Exception in " + target.GetType().Name + "." + name + ": " + e.InnerException);
				}
			}
		}

		internal static void SendToObject(GameObject go, string name, params object[] args)
		{
			foreach (Component c in go.components.ToArray()) {
				Send(c, name, args);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		static void Advance(Coroutine coroutine)
		{
			// Only an unfinished WWW holds a coroutine back, and WWW here is finished when built,
			// so every yield resumes the next frame; Unity would wait out a WaitForSeconds.
			WWW www = coroutine.routine.Current as WWW;
			if (www != null && !www.isDone) {
				return;
			}
			try {
				if (!coroutine.routine.MoveNext()) {
					coroutines.Remove(coroutine);
				}
			} catch (Exception e) {
				Console.WriteLine("Exception in coroutine of " + coroutine.owner.GetType().Name + ": " + e);
				coroutines.Remove(coroutine);
			}
		}

		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = ViewLoader.Build(source.view, true)[0];
			return original is GameObject ? (Object)copy : copy.GetComponent(original.GetType());
		}

		internal static void Destroy(Object obj) { toDestroy.Add(obj); }

		static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (ReferenceEquals(go, null)) {
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform) {
				DestroyNow(child.gameObject);
			}
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		// Clears the scene, kept objects included, and the input, for a fresh start.
		public static void Reset()
		{
			foreach (GameObject go in Objects()) {
				DestroyNow(go);
			}
			toDestroy.Clear();
			coroutines.Clear();
			hovered = null;
			Physics.Reset();
			Application.levelToLoad = null;
			Input.touches = new Touch[0];
			Input.keys.Clear();
			Input.held = Input.wasHeld = false;
			iPhoneKeyboard.open = null;
		}
	}
}
