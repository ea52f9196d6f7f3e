namespace Frankfort.Threading {
	/// <summary>
	/// Threaded worker object. Any object implementing this interface
	/// is capable of being processed via a background-thread.
	/// </summary>
	public interface IThreadWorkerObject {
		
		/// <summary>
		/// Executes the threaded work.
		/// </summary>
		void ExecuteThreadedWork();
		
		/// <summary>
		/// Aborts the threaded work.
		/// </summary>
		void AbortThreadedWork();
	}
}
