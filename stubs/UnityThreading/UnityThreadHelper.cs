// Stand-in for UnityThreading: UnityThreadHelper, its Dispatcher and Task.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using UnityEngine;

namespace UnityThreading
{
	// Lives on a hidden object kept across scene loads; its Update runs the actions that worker
	// threads dispatch to the main thread.
	public class UnityThreadHelper : MonoBehaviour
	{
		static UnityThreadHelper instance;
		[ThreadStatic] static bool isWorker;

		Dispatcher dispatcher;

		public static Dispatcher Dispatcher
		{
			get
			{
				EnsureHelper();
				return instance.dispatcher;
			}
		}

		// Runs action on a background thread. An exception ends the thread and is logged.
		public static void CreateThread(Action action)
		{
			EnsureHelper();
			Thread thread = new Thread(() =>
			{
				isWorker = true;
				try
				{
					action();
				}
				catch (OperationCanceledException)
				{
					// The helper was destroyed, which ends its threads.
				}
				catch (Exception e)
				{
					Debug.LogError(e.ToString());
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		// Called on the main thread the first time (and again after the helper was destroyed).
		static void EnsureHelper()
		{
			if (instance != null)
			{
				return;
			}
			if (isWorker)
			{
				throw new OperationCanceledException("UnityThreadHelper was destroyed");
			}
			GameObject go = new GameObject("UnityThreadHelper");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<UnityThreadHelper>();
			instance.dispatcher = new Dispatcher(Thread.CurrentThread);
		}

		void Update()
		{
			dispatcher.ProcessTasks();
		}

		void OnDestroy()
		{
			dispatcher.Dispose();
			if (instance == this)
			{
				instance = null;
			}
		}
	}

	public class Dispatcher
	{
		readonly Thread mainThread;
		readonly Queue<Task> queue = new Queue<Task>();
		bool disposed;

		internal Dispatcher(Thread mainThread)
		{
			this.mainThread = mainThread;
		}

		// From a worker: queues action for the main thread's next frame. From the main thread: runs it at once.
		public Task Dispatch(Action action)
		{
			Task task = new Task(action);
			if (Thread.CurrentThread == mainThread)
			{
				task.Run();
				return task;
			}
			lock (queue)
			{
				if (disposed)
				{
					task.Cancel();
				}
				else
				{
					queue.Enqueue(task);
				}
			}
			return task;
		}

		// Runs the tasks queued before this frame.
		internal void ProcessTasks()
		{
			int count;
			lock (queue)
			{
				count = queue.Count;
			}
			for (int i = 0; i < count; i++)
			{
				Task task;
				lock (queue)
				{
					task = queue.Dequeue();
				}
				task.Run();
			}
		}

		internal void Dispose()
		{
			lock (queue)
			{
				disposed = true;
				while (queue.Count > 0)
				{
					queue.Dequeue().Cancel();
				}
			}
		}
	}

	public class Task
	{
		readonly Action action;
		readonly ManualResetEventSlim done = new ManualResetEventSlim(false);
		Exception error;

		internal Task(Action action)
		{
			this.action = action;
		}

		internal void Run()
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				error = e;
			}
			done.Set();
		}

		internal void Cancel()
		{
			error = new OperationCanceledException("UnityThreadHelper was destroyed");
			done.Set();
		}

		// Blocks until the main thread has run the action; an exception it threw is thrown here.
		public void Wait()
		{
			done.Wait();
			if (error != null)
			{
				ExceptionDispatchInfo.Capture(error).Throw();
			}
		}
	}
}
