// Stand-in support for the Firebase tasks: the SDK answers on another thread later; here a task is finished when it is
// returned (or never, while offline) and ContinueWith runs its callback at once on the caller's thread, the host's
// single frame loop. Firebase's Auth, Database and Storage stand-ins return it where the SDK returns Task<T>.
using System;
using System.Threading.Tasks;

namespace Stubs
{
	public class ImmediateTask<T> : Task<T>
	{
		/// <summary>Runs the answer now; with pending true the task never finishes (no network).</summary>
		public ImmediateTask(Func<T> answer, bool pending = false) : base(answer)
		{
			if (!pending)
			{
				RunSynchronously();
			}
		}

		/// <summary>Task's own ContinueWith would queue the callback to the thread pool; this one runs it inline.
		/// An exception in the callback faults the returned task, as in the SDK, and is also logged.</summary>
		public new Task ContinueWith(Action<Task<T>> continuationAction)
		{
			return base.ContinueWith(task =>
			{
				try
				{
					continuationAction(task);
				}
				catch (Exception e)
				{
					UnityEngine.Debug.LogError("Task callback failed: " + e);
					throw;
				}
			}, TaskContinuationOptions.ExecuteSynchronously);
		}
	}
}
