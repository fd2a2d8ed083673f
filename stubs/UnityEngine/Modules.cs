// A plain stand-in for the Unity engine, not Unity itself: the rest of what the game calls. No physics and no drawing.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static void LoadLevel(int index)
		{
			Engine.Load(index);
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.key == key;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return Engine.key == key;
		}
	}

	public enum KeyCode { C, E, N, Escape }

	public static class Resources
	{
		// One object of that type a file under Assets/Resources/<path>, named after the file, sorted by name.
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path));
			Array.Sort(files, StringComparer.Ordinal);
			return files.Select(file =>
			{
				Object loaded = (Object)Activator.CreateInstance(systemTypeInstance);
				loaded.name = Path.GetFileNameWithoutExtension(file);
				return loaded;
			}).ToArray();
		}
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Returns the first camera in the active hierarchy whatever its tag, whereas Unity's
		/// Camera.main returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return (Camera)Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(); } }
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Only a flag, so nothing falls here, unlike a Unity Rigidbody under physics.
		/// </summary>
		public bool useGravity = true;
	}

	public class BoxCollider : Behaviour { }

	public class Sprite : Object { }

	public class Material : Object { }

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
}
