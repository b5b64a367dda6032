using System;
using System.Threading.Tasks;

namespace Zentevik.GALNENIA.SpeechExec.Core.Threading
{
	/// <summary>
	/// Creates, chains and starts tasks; a seam that tests can replace.
	/// </summary>
	public class TaskHelper
	{
		/// <summary>
		/// A new task for the function, not yet started.
		/// </summary>
		public virtual Task<T> CreateNewTask<T>(Func<T> function)
		{
			return new Task<T>(function);
		}

		/// <summary>
		/// A new task for the action, not yet started.
		/// </summary>
		public virtual Task CreateNewTask(Action action)
		{
			return new Task(action);
		}

		/// <summary>
		/// Runs the action after the task when the options allow it.
		/// </summary>
		public virtual Task ContinueWith<T>(Task<T> task, Action<Task<T>> continuation, TaskContinuationOptions options)
		{
			return task.ContinueWith(continuation, options);
		}

		/// <summary>
		/// Runs the function after the task when the options allow it.
		/// </summary>
		public virtual Task<TResult> ContinueWith<T, TResult>(Task<T> task, Func<Task<T>, TResult> continuation, TaskContinuationOptions options)
		{
			return task.ContinueWith(continuation, options);
		}

		/// <summary>
		/// Starts the task on the thread pool.
		/// </summary>
		public virtual void StartTask(Task task)
		{
			task.Start();
		}

		/// <summary>
		/// Waits up to the given seconds for the task; true when it has finished (also faulted or
		/// cancelled) in time.
		/// </summary>
		public virtual bool WaitForTaskToFinish(Task task, int timeoutSeconds)
		{
			try
			{
				return task.Wait(TimeSpan.FromSeconds(timeoutSeconds));
			}
			catch (AggregateException)
			{
				return true;
			}
		}

		/// <summary>
		/// Starts all tasks and waits for every one of them; the faults of all failed tasks come
		/// back together in one <see cref="AggregateException"/>.
		/// </summary>
		public virtual void StartAllTasksAndWaitForThemToFinish(params Task[] tasks)
		{
			foreach (Task task in tasks)
			{
				task.Start();
			}
			Task.WaitAll(tasks);
		}
	}
}
