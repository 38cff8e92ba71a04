// Stand-in for Unity (UnityEngine): the frame loop and scenes for the host, with Time, Input, Camera and scene loading.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the stand-in engine (not Unity's API): registers scenes, runs frames and
	/// delivers pause, quit and touches, as the Unity player does.
	/// </summary>
	public static class UnityHost
	{
		/// <summary>build creates the scene's objects; their Awake runs when it returns.</summary>
		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

		/// <summary>An asset object: never in a scene and never awake; Instantiate copies it into the scene.
		/// Parent its children to it before adding their components.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name) { asset = true }; }

		public static void Frame(float deltaTime = 1f / 60f) { Engine.Frame(deltaTime); }

		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			for (float t = 0; t < seconds - deltaTime / 2; t += deltaTime) Engine.Frame(deltaTime);
		}

		public static void Pause(bool paused) { Engine.SendToAll("OnApplicationPause", true, paused); }

		public static void Quit() { Engine.SendToAll("OnApplicationQuit", false, null); }

		/// <summary>A touch at a screen point, seen by Input in the next frame.</summary>
		public static void Touch(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.touched = true;
		}

		/// <summary>Destroys every scene object, kept ones too, and sets the clock back to 0.</summary>
		public static void Reset() { Engine.Reset(); }
	}

	public static partial class Application
	{
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static bool touched;
		static bool down;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		internal static void BeginFrame() { down = touched; touched = false; }
		internal static void EndFrame() { down = false; }
	}

	/// <summary>No renderer: an orthographic camera, one unit a pixel, centred on the screen.</summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position + new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, 0), Vector3.forward);
		}
	}
}
