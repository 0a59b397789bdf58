// Stand-in for UnityEngine's MonoBehaviour, Coroutine and yield instructions (Unity engine): Invoke and
// coroutines, stepped by EngineHost's frame loop.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			EngineHost.invokes.Add(new EngineHost.PendingInvoke { target = this, method = methodName, due = Time.time + time });
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = EngineHost.FindMethod(GetType(), methodName, value != null);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = (IEnumerator)method.Invoke(this, method.GetParameters().Length == 1 ? new[] { value } : null);
			return StartCoroutine(routine, methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine { owner = this, routine = routine, methodName = methodName };
			EngineHost.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, methodName); }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitFor;
		internal int yieldFrame;
		internal float resumeAt;

		internal Coroutine() { }

		// Runs the routine up to its next yield; an exception is logged and ends the coroutine.
		internal void Step()
		{
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
			}
			catch (System.Exception e)
			{
				EngineHost.LogException(e);
				done = true;
				return;
			}
			waitFor = routine.Current;
			yieldFrame = EngineHost.frameCount;
			if (waitFor is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
			if (waitFor is IEnumerator nested) waitFor = owner.StartCoroutine(nested);
		}

		internal bool Ready(bool fixedPhase)
		{
			if (waitFor is WaitForFixedUpdate) return fixedPhase && EngineHost.frameCount > yieldFrame;
			if (fixedPhase || EngineHost.frameCount <= yieldFrame) return false;
			if (waitFor is WaitForSeconds) return Time.time >= resumeAt;
			if (waitFor is WWW www) return www.WaitUntilDone();
			if (waitFor is Coroutine child) return child.done;
			return true;
		}
	}
}
