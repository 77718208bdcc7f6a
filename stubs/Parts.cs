// Stand-in for the game engine's components and services (not the engine itself): sphere
// colliders and rays, a camera, sound and animation state, renderers, textures, GUI and input.
// No device, renderer or physics runs: the host sets input, isVisible and isGrounded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Collider : Component {
	public float radius = 0.5f;
	public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
}

public class CharacterController : Collider {
	public bool isGrounded;
}

public class Rigidbody : Component {
	public Vector3 velocity;
	public bool isKinematic;
}

public class ControllerColliderHit {
	public Collider collider;
	public Vector3 moveDirection;
}

public struct RaycastHit {
	public Collider collider;
	public Transform transform;
	public Vector3 point, normal;
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

// Every collider is a sphere about its object's position; one that holds the ray's start is missed.
public static class Physics {
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
		hitInfo = new RaycastHit();
		Vector3 d = direction.normalized;
		float nearest = distance;
		foreach (GameObject g in Scene.objects.Where(g => g.activeInHierarchy))
			foreach (Collider col in g.components.OfType<Collider>()) {
				Vector3 oc = origin - g.transform.position;
				float b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - col.radius * col.radius, disc = b * b - cc;
				if (cc <= 0 || disc < 0) continue;
				float t = -b - (float)Math.Sqrt(disc);
				if (t < 0 || t > nearest) continue;
				nearest = t;
				Vector3 point = origin + d * t;
				hitInfo = new RaycastHit { collider = col, transform = g.transform, point = point, normal = (point - g.transform.position).normalized };
			}
		return hitInfo.collider != null;
	}

	public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }

	public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { return Raycast(start, end - start, out hitInfo, (end - start).magnitude); }
}

public static class Screen {
	public static int width = 800, height = 600;
}

public class Camera : Component {
	public static Camera main { get { foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera")) return g.GetComponent<Camera>(); return null; } }

	// A perspective ray with 60 degrees of vertical field through the screen point.
	public Ray ScreenPointToRay(Vector3 position) {
		float tan = (float)Math.Tan(Math.PI / 6);
		Vector3 d = new Vector3((2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height, (2 * position.y / Screen.height - 1) * tan, 1);
		return new Ray(transform.position, transform.rotation * d);
	}
}

public class AudioClip : Object {
}

public class AudioSource : Component {
	public AudioClip clip;
	public bool isPlaying;

	public void Play() {
		isPlaying = true;
		Console.WriteLine("Clip played: " + clip?.name);
	}

	public void Stop() { isPlaying = false; }

	public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("Clip played: " + clip?.name + " at " + position); }
}

public class Animation : Component {
	public bool isPlaying;
	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
}

public class Renderer : Component {
	public bool enabled = true, isVisible;
	public Material material = new Material();
}

public class Material : Object {
	public Texture2D mainTexture;
}

public class Texture2D : Object {
	public int width, height;
	Color32[] pixels;

	public Texture2D(int width, int height) {
		this.width = width;
		this.height = height;
		pixels = new Color32[width * height];
	}

	public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
	public void SetPixels32(Color32[] colors) { pixels = (Color32[])colors.Clone(); }
	public void Apply() { }
}

public class GUISkin : Object {
}

public class GUIText : Component {
	public string text;
}

// The texts drawn in this frame's GUI pass, for the host to read.
public static class GUI {
	public static GUISkin skin;
	public static List<string> texts = new List<string>();
	public static void Box(Rect position, string text) { texts.Add(text); }
	public static void Label(Rect position, string text) { texts.Add(text); }
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch {
	public TouchPhase phase;
	public Vector2 position;
}

// Set by the host: the touches, the keys held and the axes of this frame.
public static class Input {
	public static Touch[] touches = new Touch[0];
	public static HashSet<string> keys = new HashSet<string>();
	public static Dictionary<string, float> axes = new Dictionary<string, float>();

	public static int touchCount { get { return touches.Length; } }
	public static Touch GetTouch(int index) { return touches[index]; }
	public static bool GetKey(string name) { return keys.Contains(name); }
	public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
}

}
