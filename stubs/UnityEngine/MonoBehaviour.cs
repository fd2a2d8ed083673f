// A plain stand-in for the Unity engine, not Unity itself: behaviours, coroutines and the frame loop
// (Engine is not Unity's API: it is what Unity does for its host, here ejemplo).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(string methodName)
		{
			Engine.Run(new Engine.Routine { owner = this, name = methodName, steps = (IEnumerator)Call(methodName) });
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(new Engine.Routine { owner = this, steps = routine });
		}

		public void StopCoroutine(string methodName)
		{
			Engine.routines.RemoveAll(routine => routine.owner == this && routine.name == methodName);
		}

		internal object Call(string method)
		{
			MethodInfo found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return found == null ? null : found.Invoke(this, null);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Engine
	{
		internal class Routine
		{
			internal MonoBehaviour owner;
			internal string name;
			internal IEnumerator steps;
			internal double at;
		}

		internal static readonly Transform scene = new Transform();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static KeyCode? key;
		static double time;
		// The scenes that Application.LoadLevel builds, by index.
		public static System.Action[] levels;
		// Set by Application.Quit(): the host ends its loop.
		public static bool quit;

		// A frame in which the key goes down and up.
		public static void Press(KeyCode pressed)
		{
			key = pressed;
			Step(0);
		}

		// A frame: the game clock moves on by seconds; Start, Update, coroutines, then the destroyed objects go.
		public static void Step(float seconds)
		{
			time += seconds;
			List<Object> behaviours = new List<Object>(Object.FindObjectsOfType(typeof(MonoBehaviour)));
			foreach (MonoBehaviour behaviour in behaviours)
				if (started.Add(behaviour))
					behaviour.Call("Start");
			foreach (MonoBehaviour behaviour in behaviours)
				behaviour.Call("Update");
			behaviours = new List<Object>(Object.FindObjectsOfType(typeof(MonoBehaviour)));
			foreach (Routine routine in routines.ToArray())
				if (routines.Contains(routine) && behaviours.Contains(routine.owner) && time + 0.001 >= routine.at)
					Run(routine);
			key = null;
			foreach (GameObject gone in destroyed)
				gone.transform.parent.children.Remove(gone.transform);
			destroyed.Clear();
		}

		// Runs the coroutine up to its next yield.
		internal static void Run(Routine routine)
		{
			routines.Remove(routine);
			if (!routine.steps.MoveNext())
				return;
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.at = time + (wait == null ? 0 : wait.seconds);
			routines.Add(routine);
		}

		internal static void Load(int level)
		{
			scene.children.Clear();
			routines.Clear();
			started.Clear();
			destroyed.Clear();
			levels[level]();
		}
	}
}
