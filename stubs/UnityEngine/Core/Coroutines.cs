// Stand-in for Unity's coroutine scheduler and yield instructions (plain: stepped by the frame loop after Update and at end of frame).
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine {
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
	public sealed class WaitForSecondsRealtime : YieldInstruction { internal float s; public WaitForSecondsRealtime(float time) { s = time; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string method;		// started by name
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, endOfFrame, real;
		internal double until;
		internal int frame;
		internal Coroutine waitOn;
	}

	internal static class Coroutines {
		internal static List<Coroutine> all = new List<Coroutine>();
		static bool inEnd;
		internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine) {
			if (routine == null) throw new NullReferenceException("routine is null");
			if (mb.destroyed || !mb.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = mb, root = routine };
			c.stack.Push(routine); all.Add(c);
			Step(c);
			return c;
		}
		internal static void Stop(MonoBehaviour mb, Func<Coroutine, bool> which) {
			foreach (Coroutine c in all) if (ReferenceEquals(c.owner, mb) && which(c)) c.done = true;
		}
		static void Step(Coroutine c) {
			while (!c.done) {
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); } catch (Exception x) { Debug.LogException(x); c.done = true; break; }
				if (c.done) break;
				if (!more) { c.stack.Pop(); c.done = c.stack.Count == 0; continue; }
				object y = e.Current;
				if (y is IEnumerator n) { c.stack.Push(n); continue; }
				c.frame = Time.frameCount + 1; c.until = 0; c.real = c.endOfFrame = false; c.waitOn = null;
				if (y is WaitForSeconds w) c.until = Time.t + w.s;
				else if (y is WaitForSecondsRealtime r) { c.until = Time.ut + r.s; c.real = true; }
				else if (y is WaitForEndOfFrame) { c.endOfFrame = true; c.frame = Time.frameCount + (inEnd ? 1 : 0); }
				else if (y is Coroutine o) c.waitOn = o;
				break;
			}
		}
		internal static void Run(bool endOfFrame) {
			inEnd = endOfFrame;
			foreach (Coroutine c in all.ToArray()) {
				if (c.done || c.endOfFrame != endOfFrame || c.frame > Time.frameCount) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				if ((c.waitOn != null && !c.waitOn.done) || c.until > (c.real ? Time.ut : Time.t) + 1e-6) continue;
				Step(c);
			}
			inEnd = false;
			all.RemoveAll(c => c.done);
		}
	}
}
