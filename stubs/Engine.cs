// Stand-in for the game engine (not the engine itself): the scene, its objects and the frame that
// calls the scripts' messages. The host builds objects, sets input and plays frames with Scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;

	/// <summary>
	/// Only a GameObject is destroyed here; any other Object passed is ignored, whereas Unity also
	/// destroys components and assets.
	/// </summary>
	public static void Destroy(Object obj) {
		if (obj is GameObject go) Scene.destroyed.Add(go);
	}
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute {
	public Type type;
	public RequireComponent(Type type) { this.type = type; }
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public string tag { get { return gameObject.tag; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }
	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
}

public class MonoBehaviour : Component {
	internal bool started;

	// Runs the routine to its first yield and keeps it until its wait is over.
	public void StartCoroutine(IEnumerator routine) {
		if (routine.MoveNext()) Scene.coroutines.Add((this, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
	}

	public void InvokeRepeating(string methodName, float time, float repeatRate) {
		Scene.invokes.Add(new Scene.Invoke { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
	}

	// Calls the named method as it is written, with the value or without it; an IEnumerator runs as a coroutine.
	internal void Send(string message, object value = null) {
		MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
		if (m == null) return;
		if (m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) is IEnumerator routine) StartCoroutine(routine);
	}
}

public class WaitForSeconds {
	public float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	public bool activeSelf = true;
	internal List<Component> components = new List<Component>();

	public GameObject(string name = "GameObject") {
		this.name = name;
		// The Transform is not put in components, so GetComponent<Transform>() gives null in this
		// stub, whereas Unity returns the transform.
		transform = new Transform { gameObject = this };
		Scene.objects.Add(this);
	}

	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public bool activeInHierarchy { get { return activeSelf && Scene.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

	public void SetActive(bool value) { activeSelf = value; }

	public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

	public Component AddComponent(Type type) {
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (GetComponent(r.type) == null) AddComponent(r.type);
		Component c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
	public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

	public void SendMessage(string methodName, object value = null) {
		foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			if (activeInHierarchy) b.Send(methodName, value);
	}

	public static GameObject Find(string name) { return Scene.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

	public static GameObject[] FindGameObjectsWithTag(string tag) { return Scene.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
}

public class Transform : Component, IEnumerable {
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;
	Transform parentTransform;
	List<Transform> children = new List<Transform>();

	/// <summary>
	/// Positions here are not relative to the parent, so a child does not follow it as in Unity;
	/// the link only serves activity and destruction.
	/// </summary>
	public Transform parent {
		get { return parentTransform; }
		set {
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}
	}

	public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
	public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

	public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

	/// <summary>
	/// Turns about the world axis, whereas Unity's Rotate(axis, angle) turns about the local axis
	/// by default.
	/// </summary>
	public void Rotate(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle, axis) * rotation; }

	public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
}

// The host's side: an empty scene, and one frame played of it.
public static class Scene {
	internal class Invoke { public MonoBehaviour owner; public string method; public float at, rate; }
	internal static List<GameObject> objects = new List<GameObject>();
	internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
	internal static List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
	internal static List<Invoke> invokes = new List<Invoke>();

	public static void New() {
		objects.Clear();
		destroyed.Clear();
		coroutines.Clear();
		invokes.Clear();
		Time.time = 0;
		Application.loadedLevelName = null;
		Input.touches = new Touch[0];
		Input.keys.Clear();
		Input.axes.Clear();
	}

	static IEnumerable<MonoBehaviour> Behaviours() {
		foreach (GameObject g in objects.ToList())
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (g.activeInHierarchy) yield return b;
	}

	public static void Frame(int count = 1) {
		for (int i = 0; i < count; i++) {
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started).ToList()) {
				b.started = true;
				b.Send("Start");
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) b.Send("Update");
			foreach (var c in coroutines.ToList()) {
				// Coroutines of an inactive object wait here until it is active again; Unity stops
				// them when the object is deactivated.
				if (c.at > Time.time || !c.owner.gameObject.activeInHierarchy) continue;
				coroutines.Remove(c);
				c.owner.StartCoroutine(c.routine);
			}
			foreach (Invoke v in invokes.Where(v => v.at <= Time.time && v.owner.gameObject.activeInHierarchy)) {
				v.owner.Send(v.method);
				v.at += v.rate;
			}
			GUI.texts.Clear();
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) b.Send("OnGUI");
			while (destroyed.Count > 0) {
				GameObject g = destroyed.First();
				destroyed.Remove(g);
				foreach (Transform child in g.transform) destroyed.Add(child.gameObject);
				objects.Remove(g);
			}
			Time.time += Time.deltaTime;
		}
	}
}

public static class Time {
	/// <summary>
	/// A fixed step, so 50 frames are always one second, unlike Unity, whose frame time varies.
	/// </summary>
	public static float deltaTime = 0.02f;
	public static float time;
}

public class AsyncOperation {
}

public static class Application {
	public static string loadedLevelName;

	/// <summary>
	/// Only records and prints the name; no scene is loaded and every object stays, unlike in
	/// Unity.
	/// </summary>
	public static void LoadLevel(string name) {
		loadedLevelName = name;
		Console.WriteLine("Level loaded: " + name);
	}

	public static AsyncOperation LoadLevelAsync(string name) {
		loadedLevelName = name;
		Console.WriteLine("Level loading in the background: " + name);
		return new AsyncOperation();
	}
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine("Log: " + message); }
}

}
