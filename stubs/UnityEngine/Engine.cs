// Stand-in for the Unity engine (a host program, not rebuilt): the frame loop, the one class here
// that is not Unity's. It holds the scene, runs one frame of 0.02 s per call, and is how the host
// loads levels, feeds input and reads the GUI.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		/// <summary>The host's part: makes the objects of the level of that name.</summary>
		public static Action<string> build;
		public static IReadOnlyList<GUI.Draw> draws => GUI.draws;

		sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static string pendingLevel;
		static bool inFrame;
		static int frame;

		// A key held or released between two frames is down or up for the next one.
		public static void Hold(string key) { if (Input.held.Add(key)) Input.down.Add(key); }
		public static void Release(string key) { if (Input.held.Remove(key)) Input.up.Add(key); }
		public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

		/// <summary>Empties the scene, as at the program's start.</summary>
		public static void Reset()
		{
			scene.Clear();
			routines.Clear();
			destroys.Clear();
			awoken.Clear();
			started.Clear();
			Input.held.Clear();
			Input.down.Clear();
			Input.up.Clear();
			Input.axes.Clear();
			pendingLevel = null;
		}

		static List<MonoBehaviour> Running() =>
			scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

		/// <summary>An object destroyed during the frame gets no more messages; it is found until the frame ends.</summary>
		static void Broadcast(string message)
		{
			foreach (var b in Running()) if (started.Contains(b) && !destroys.Any(d => d.at <= Time.time && (d.target == b || d.target == b.gameObject))) Send(b, message);
		}

		public static void Frame()
		{
			inFrame = true;
			foreach (var b in Running()) if (awoken.Add(b)) Send(b, "Awake");
			foreach (var b in Running()) if (started.Add(b) && Send(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
			Broadcast("FixedUpdate");
			foreach (var body in scene.Where(g => g.activeInHierarchy).Select(g => g.rigidbody).Where(r => r != null).ToList()) body.Step(Time.deltaTime);
			Broadcast("Update");
			foreach (var r in routines.ToList()) if (r.frame < frame && Time.time >= r.until) Step(r);
			Broadcast("LateUpdate");
			GUI.draws.Clear();
			GUI.color = new Color(1, 1, 1, 1);
			Broadcast("OnGUI");
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
			{
				destroys.Remove(d);
				Remove(d.target);
			}
			inFrame = false;
			if (pendingLevel != null) Load(pendingLevel);
			Input.down.Clear();
			Input.up.Clear();
			frame++;
			Time.time = frame * Time.deltaTime;
		}

		/// <summary>Calls the script's method of that name, if it has one, and returns its result.</summary>
		internal static object Send(MonoBehaviour b, string message)
		{
			var key = (b.GetType(), message);
			if (!messages.TryGetValue(key, out var method))
				messages[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			return method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		/// <summary>Runs the routine up to its first yield now; the rest runs after Update.</summary>
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			r.frame = frame;
			if (!r.body.MoveNext()) routines.Remove(r);
			else r.until = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
		}

		internal static void Destroy(Object target, float seconds) => destroys.Add((target, Time.time + seconds));

		static void Remove(Object target)
		{
			if (target is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			var go = (GameObject)target;
			foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
			go.transform.parent = null;
			go.destroyed = true;
			scene.Remove(go);
			foreach (var component in go.components)
			{
				component.destroyed = true;
				if (component is MonoBehaviour b)
				{
					awoken.Remove(b);
					started.Remove(b);
				}
			}
			routines.RemoveAll(r => r.owner.gameObject == go);
		}

		/// <summary>During a frame the load waits for the frame's end.</summary>
		internal static void LoadLevel(string name)
		{
			if (inFrame) pendingLevel = name;
			else Load(name);
		}

		static void Load(string name)
		{
			pendingLevel = null;
			foreach (var go in scene.Where(g => g.transform.parent == null && !g.keep).ToList()) Remove(go);
			build(name);
			// As in Unity, the new level's objects wake as it loads, before any frame runs.
			foreach (var b in Running()) if (awoken.Add(b)) Send(b, "Awake");
		}
	}
}
