// Stand-in for the Unity engine's player loop: the host loads a scene with BeginScene / EndScene and
// drives it frame by frame. A frame: Start for new behaviours, the host's input events, Update, the
// coroutines that are due and InvokeRepeating calls, LateUpdate, then coroutines waiting for the end
// of the frame. Time advances by Step each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Repeating> invokes = new List<Repeating>();
		internal static bool loading, inFrame, inEndPhase;
		public static int frameCount { get; private set; }
		internal static double Now => frameCount / 60.0;

		public static IReadOnlyList<GameObject> Objects => objects;

		// True while a coroutine is still waiting.
		public static bool Busy => coroutines.Any(c => !c.done);

		internal class Repeating
		{
			public MonoBehaviour owner;
			public string method;
			public double next;
			public float rate;
		}

		public static void BeginScene()
		{
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			frameCount = 0;
			Input.Reset();
			Random.InitState(0);
			loading = true;
		}

		// Activates the scene's objects together: Awake and OnEnable for each behaviour, in order.
		public static void EndScene()
		{
			loading = false;
			foreach (var go in objects.Where(o => o.transform.parent == null).ToList())
				go.Awaken();
		}

		public static void Frame(Action input = null)
		{
			frameCount++;
			inFrame = true;
			foreach (var mb in Behaviours().Where(b => !b.started).ToList())
			{
				mb.started = true;
				Call(mb, "Start");
			}
			input?.Invoke();
			foreach (var mb in Behaviours().ToList())
				Call(mb, "Update");
			foreach (var c in coroutines.ToList())
				if (c.Due(false))
					c.Step();
			foreach (var r in invokes.ToList())
				if (r.owner.gameObject.activeInHierarchy && Now + 1e-6 >= r.next)
				{
					r.next += r.rate;
					Call(r.owner, r.method);
				}
			foreach (var mb in Behaviours().ToList())
				Call(mb, "LateUpdate");
			inEndPhase = true;
			foreach (var c in coroutines.ToList())
				if (c.Due(true))
					c.Step();
			coroutines.RemoveAll(c => c.done);
			inEndPhase = inFrame = false;
		}

		static IEnumerable<MonoBehaviour> Behaviours() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled);

		internal static Coroutine Start(Coroutine c)
		{
			coroutines.Add(c);
			c.Step();
			return c;
		}

		// Calls a method of that name, of any access, on each behaviour of the object (one that returns an
		// IEnumerator runs as that behaviour's coroutine); false when none has it.
		public static bool Send(GameObject go, string methodName, object value = null)
		{
			bool found = false;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
				found |= Call(mb, methodName, value);
			return found;
		}

		internal static bool Call(MonoBehaviour mb, string methodName, object value = null)
		{
			MethodInfo m = Method(mb.GetType(), methodName);
			if (m == null)
				return false;
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
				if (result is System.Collections.IEnumerator routine)
					Start(new Coroutine(mb, null, routine));
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Method(Type type, string methodName)
		{
			if (methods.TryGetValue((type, methodName), out MethodInfo m))
				return m;
			for (Type t = type; m == null && t != null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
			return methods[(type, methodName)] = m;
		}
	}
}
