/*
 * Four executor signatures for one workload item of type T: the item alone, with its index, with
 * an extra object argument, or with both.
 */
namespace Frankfort.Threading.Internal {
	//---------------------------------------------------- /
	// WORKLOAD EXECUTORS
	//---------------------------------------------------- /
	
	public delegate void ThreadWorkloadExecutorArgIndexed<T>(T workload, int workloadIndex, object extraArgument);

	public delegate void ThreadWorkloadExecutorArg<T>(T workload, object extraArgument);

	public delegate void ThreadWorkloadExecutorIndexed<T>(T workload, int workloadIndex);
	
	public delegate void ThreadWorkloadExecutor<T>(T workload);
}
