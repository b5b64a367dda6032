using System.Threading.Tasks;

namespace Zentevik.GALNENIA.SpeechExec.Core.Threading
{
	/// <summary>
	/// Extensions of <see cref="Task"/>.
	/// </summary>
	public static class TaskHelperExtensions
	{
		/// <summary>
		/// Observes the task's exception when it faults, so an abandoned task does not end the
		/// process when it is finalized. Returns the task.
		/// </summary>
		public static Task IgnoreExceptions(this Task task)
		{
			task.ContinueWith(t => { var ignored = t.Exception; }, TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
			return task;
		}
	}
}
