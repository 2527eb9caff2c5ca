using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's coroutine runner: one routine at a time, stepped once per frame. A routine yields
/// null for the next frame, a number (int or float) of milliseconds to wait, or Task.Call of
/// another routine, which runs to its end before this one goes on.
/// </summary>
public class Task
{
	bool _real_time;
	Stack<IEnumerator> _stack = new Stack<IEnumerator>();
	float _wait_ms;

	/// <summary>
	/// real_time: waits count unscaled time.
	/// </summary>
	public Task(bool real_time)
	{
		_real_time = real_time;
	}

	/// <summary>
	/// Stops the routine running now; the new one runs up to its first yield at once.
	/// </summary>
	public void Start(IEnumerator fn)
	{
		Stop();
		_stack.Push(fn);
		Runner.Get().Add(this);
		Step();
	}

	public void Stop()
	{
		_stack.Clear();
		_wait_ms = 0;
	}

	public bool IsRunning
	{
		get { return _stack.Count > 0; }
	}

	public static object Call(IEnumerator fn)
	{
		return fn;
	}

	void Tick()
	{
		if (_wait_ms > 0)
		{
			_wait_ms -= (_real_time ? Time.unscaledDeltaTime : Time.deltaTime) * 1000f;
			if (_wait_ms > 0)
			{
				return;
			}
		}
		Step();
	}

	/// <summary>
	/// Runs the innermost routine to its next yield; a finished routine hands back to its caller
	/// in the same step.
	/// </summary>
	void Step()
	{
		while (_stack.Count > 0)
		{
			var fn = _stack.Peek();
			if (!fn.MoveNext())
			{
				_stack.Pop();
				continue;
			}
			var ret = fn.Current;
			if (ret is IEnumerator)
			{
				_stack.Push((IEnumerator)ret);
				continue;
			}
			if (ret is int || ret is float)
			{
				_wait_ms = System.Convert.ToSingle(ret);
			}
			return;
		}
	}

	/// <summary>
	/// Steps the running tasks in its Update; made when a task starts and none is alive.
	/// </summary>
	class Runner : MonoBehaviour
	{
		static Runner s_runner;
		List<Task> _tasks = new List<Task>();

		public static Runner Get()
		{
			if (s_runner == null)
			{
				s_runner = new GameObject("Task Runner").AddComponent<Runner>();
			}
			return s_runner;
		}

		public void Add(Task task)
		{
			if (!_tasks.Contains(task))
			{
				_tasks.Add(task);
			}
		}

		void Update()
		{
			foreach (var task in _tasks.ToArray())
			{
				task.Tick();
			}
			_tasks.RemoveAll(t => !t.IsRunning);
		}
	}
}
