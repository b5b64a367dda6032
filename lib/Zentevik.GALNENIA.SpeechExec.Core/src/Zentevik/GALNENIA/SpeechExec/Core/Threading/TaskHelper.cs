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
	}
}
