// Stand-in for Unity's legacy networking (Network, NetworkView, RPCMode): this game never opens a legacy connection,
// so the device is neither server nor client and an RPC finds no peer to go to. Network.player gives the device's
// address.
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine
{
    public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }

    public struct NetworkPlayer
    {
        /// <summary>The device's first IPv4 address on a working interface other than loopback; 127.0.0.1 when none.</summary>
        public string ipAddress
        {
            get
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                    foreach (UnicastIPAddressInformation a in nic.GetIPProperties().UnicastAddresses)
                        if (a.Address.AddressFamily == AddressFamily.InterNetwork) return a.Address.ToString();
                }
                return "127.0.0.1";
            }
        }
    }

    public static class Network
    {
        public static bool isClient { get { return false; } }
        public static bool isServer { get { return false; } }
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }

    public class NetworkView : Behaviour
    {
        /// <summary>No legacy connection is ever open: there is no peer to call.</summary>
        public void RPC(string name, RPCMode mode, params object[] args) { }
    }
}
