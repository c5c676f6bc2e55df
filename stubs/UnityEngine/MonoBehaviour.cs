// Stand-in for the Unity engine's MonoBehaviour, coroutines and yield instructions: the life cycle
// messages (Awake, OnEnable, Start, OnDisable), StartCoroutine / StopCoroutine and InvokeRepeating.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		bool awoken;
		internal bool started;

		internal void Awaken()
		{
			// Unlike Unity, this stub runs neither Awake nor OnEnable for a disabled behaviour.
			// Unity runs Awake for a disabled script on an active object and holds back only
			// OnEnable.
			if (!enabled || !gameObject.activeInHierarchy)
				return;
			if (!awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake");
			}
			Engine.Call(this, "OnEnable");
		}

		internal void Disable()
		{
			Engine.coroutines.RemoveAll(c => c.owner == this);
			Engine.Call(this, "OnDisable");
		}

		internal override Component CloneFor(GameObject owner)
		{
			var mb = (MonoBehaviour)base.CloneFor(owner);
			mb.awoken = mb.started = false;
			return mb;
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(new Coroutine(this, null, routine));

		public Coroutine StartCoroutine(string methodName) =>
			Engine.Start(new Coroutine(this, methodName, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null)));

		public void StopCoroutine(string methodName)
		{
			foreach (var c in Engine.coroutines.FindAll(c => c.owner == this && c.name == methodName))
				c.done = true;
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Repeating { owner = this, method = methodName, next = Engine.Now + time, rate = repeatRate });
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string name;
		readonly IEnumerator routine;
		internal bool done;
		internal int afterFrame = int.MaxValue;
		internal double atTime = double.MaxValue;
		internal int endOfFrame = int.MaxValue;

		internal Coroutine(MonoBehaviour owner, string name, IEnumerator routine)
		{
			this.owner = owner;
			this.name = name;
			this.routine = routine;
		}

		internal bool Due(bool endPhase) =>
			!done && (endPhase ? endOfFrame <= Engine.frameCount
				: Engine.frameCount > afterFrame || Engine.Now + 1e-6 >= atTime);

		// Runs the routine up to its next yield and notes what it waits for.
		internal void Step()
		{
			afterFrame = endOfFrame = int.MaxValue;
			atTime = double.MaxValue;
			bool more;
			try { more = routine.MoveNext(); }
			catch (System.Exception e) { Debug.LogError(e); more = false; }
			if (!more) { done = true; return; }
			switch (routine.Current)
			{
				case WaitForSeconds w: atTime = Engine.Now + w.seconds; break;
				case WaitForEndOfFrame _: endOfFrame = Engine.inEndPhase || !Engine.inFrame ? Engine.frameCount + 1 : Engine.frameCount; break;
				default: afterFrame = Engine.frameCount; break;
			}
		}
	}
}
