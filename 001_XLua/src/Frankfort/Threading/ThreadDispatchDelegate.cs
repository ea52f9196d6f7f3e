/*
 * Dispatch signatures with an optional object argument and an optional result, which is returned
 * as object.
 */
namespace Frankfort.Threading {
    public delegate void ThreadDispatchDelegate();
    public delegate void ThreadDispatchDelegateArg(object arg);
    public delegate object ThreadDispatchDelegateArgReturn(object arg);
    public delegate object ThreadDispatchDelegateReturn();
}
