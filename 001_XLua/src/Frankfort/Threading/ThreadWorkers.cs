/*
 * Completion callbacks for one finished worker, a whole workload array, or an index range within
 * it.
 */
namespace Frankfort.Threading {
	public delegate void ThreadedWorkCompleteEvent(IThreadWorkerObject finishedObject);
	
	public delegate void MultithreadedWorkloadPackageComplete<T>(T[] workLoad, int firstIndex, int lastIndex);
	
	public delegate void MultithreadedWorkloadComplete<T>(T[] workLoad);
}
