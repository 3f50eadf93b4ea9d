/*
 * Arbitrates between a five-second timer and an async result: whichever sets the shared
 * AsyncTimeoutImpl flag first under its lock wins, and the other finds it set. AsyncTimeout holds
 * one such timer at a time and allows replacing it only after that timer has completed.
 */
using System;
using System.Threading.Tasks;

namespace ZenneNix
{
	internal class AsyncTimeout
	{
		AsyncTimeoutImpl _current;

		public AsyncTimeout ()
		{
		}

		public AsyncTimeout (Action onTimeout)
		{
			ReregisterAsyncTimeout (onTimeout);
		}

		public bool TrySetCompleted ()
		{
			if (_current == null) {
				// An instance built without a callback needs ReregisterAsyncTimeout before this
				// call.
				throw new InvalidOperationException ();
			}
			return _current.TrySetCompleted ();
		}

		public void ReregisterAsyncTimeout (Action onTimeout)
		{
			if (_current != null) {
				if (!_current.IsCompleted) {
					throw new InvalidOperationException ();
				}
				_current = null;
			}
			_current = new AsyncTimeoutImpl (onTimeout);
		}

		class AsyncTimeoutImpl
		{
			bool _isComplete;

			public AsyncTimeoutImpl (Action onTimeout = null)
			{
				Task.Delay (new TimeSpan (0, 0, 5)).ContinueWith (waiter => {
					lock (this) {
						if (_isComplete) {
							return;
						}
						_isComplete = true;
					}
					onTimeout ();
				});
			}

			public bool IsCompleted {
				get {
					lock (this) {
						return _isComplete;
					}
				}
			}

			public bool TrySetCompleted ()
			{
				lock (this) {
					if (_isComplete) {
						return false;
					}
					_isComplete = true;
				}
				return true;
			}
		}
	}
}
