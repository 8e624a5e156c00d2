// Stand-in for Unity's value types and its static services (time, input, screen, log), with the
// members the scripts call. The display offers 1280x720 and 1920x1080; nothing is drawn.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public override string ToString() => $"({x:F2}, {y:F2})";
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct LayerMask {
		int mask;
		public static implicit operator int(LayerMask layerMask) => layerMask.mask;
		public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };
	}

	public struct Resolution {
		public int width, height;
	}

	public class Sprite : Object {
	}

	public class SerializeField : Attribute {
	}

	public class RequireComponent : Attribute {
		public RequireComponent(Type type) {
		}
	}

	public static class Mathf {
		public static float Floor(float f) => (float)Math.Floor(f);
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		// The int form leaves out max; the float form takes both ends.
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1));
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Application {
		public static int targetFrameRate;

		// The host stops after the frame.
		public static void Quit() {
			Engine.quit = true;
		}
	}

	public static class Screen {
		public static int width = 1280, height = 720;
		public static bool fullScreen;
		public static Resolution[] resolutions => new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };

		/// <summary>
		/// The new size can be read back at once, whereas Unity applies a resolution change at the
		/// end of the frame.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Debug {
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message, Object context) => Console.Error.WriteLine(message);
	}

	// What the host presses in a frame counts as down, held and released in that frame.
	public static class Input {
		/// <summary>
		/// The button number is ignored, so any button asked for counts as clicked, unlike Unity,
		/// which checks the given button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => Engine.pressed.Contains("click");
		public static bool GetKey(string name) => Engine.pressed.Contains(name);
		public static bool GetKeyDown(string name) => GetKey(name);
		public static bool GetKeyUp(string name) => GetKey(name);
	}
}
