// Stand-in for PUN's PhotonView: a networked object's id and its RPCs. An RPC runs the [RPC] methods of that name (any
// access, declared in base classes too) on the scripts of the view's GameObject. The part for this client runs at
// once; the part for other peers goes through the loopback server to the other views with the same view id (the
// same object on the other peers of this process).
using System.Reflection;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
    public int viewID;
    public Component observed;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.CanSendRpc(methodName)) return;
        bool here = target == PhotonTargets.All || (target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient);
        if (here) ExecuteRpc(methodName, parameters);
        if (target == PhotonTargets.All || !here) PhotonNetwork.Relay(this, methodName, parameters);
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (targetPlayer == null)
        {
            Debug.LogError("RPC " + methodName + " not sent: the target player is null.");
            return;
        }
        if (!PhotonNetwork.CanSendRpc(methodName)) return;
        if (targetPlayer == PhotonNetwork.player) ExecuteRpc(methodName, parameters);
        else PhotonNetwork.Relay(this, methodName, parameters);
    }

    internal void ExecuteRpc(string methodName, object[] parameters)
    {
        parameters = parameters ?? new object[0];
        bool found = false;
        foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
        {
            MethodInfo method = FindRpc(script.GetType(), methodName, parameters);
            if (method == null) continue;
            found = true;
            try
            {
                method.Invoke(script, parameters);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
        if (!found)
            Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [RPC] attribute that takes "
                + parameters.Length + " argument(s) of these types.");
    }

    static MethodInfo FindRpc(System.Type type, string name, object[] args)
    {
        for (System.Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == name && m.IsDefined(typeof(RPC), true) && Fits(m.GetParameters(), args)) return m;
        return null;
    }

    static bool Fits(ParameterInfo[] ps, object[] args)
    {
        if (ps.Length != args.Length) return false;
        for (int i = 0; i < ps.Length; i++)
        {
            if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) return false;
        }
        return true;
    }
}
