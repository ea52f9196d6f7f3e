using System.Threading;

namespace Frankfort.Threading {
	/// <summary>
	/// Thread pool scheduler event.
	/// </summary>
	public delegate void ThreadPoolSchedulerEvent(IThreadWorkerObject[] finishedObjects);
}
