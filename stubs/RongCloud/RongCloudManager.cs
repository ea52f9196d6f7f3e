// Stand-in for the RongCloud Unity plug-in's manager: the static events the library raises. Like the plug-in, it
// raises them on the main thread in a later frame, from an object it creates and keeps across scenes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RongCloud
{
    /// <summary>
    /// Each internal call queues a closure that raises its static event. The first post creates an
    /// object with this component that is kept across scene loads. Its Update runs only the
    /// closures queued when it begins, so events posted from handlers wait a frame. Clear drops
    /// waiting ones.
    /// </summary>
    public class RongCloudManager : MonoBehaviour
    {
        public static event Action<string> onConnectSuccessEvent;
        public static event Action onTokenIncorrectEvent;
        // Raised by the real library when its network channel fails; the loopback service has none that can.
#pragma warning disable 67
        public static event Action<ConnectErrorCode> onConnectFailedEvent;
#pragma warning restore 67
        public static event Action<ConnectionStatus> onConnectionStatusChangedEvent;
        public static event Action<RCMessage> onReceivedEvent;
        public static event Action<long> onSendMessageSuccessEvent;
        public static event Action<RCMessage> onSendMessageResultEvent;
        public static event Action<long, RCErrorCode> onSendMessageFailedEvent;
        public static event Action<List<RCMessage>> onGetHistoryMessagesSuccessEvent;

        static readonly Queue<Action> pending = new Queue<Action>();
        static RongCloudManager instance;

        static void Post(Action raise)
        {
            pending.Enqueue(raise);
            if (instance == null)
            {
                GameObject go = new GameObject("RongCloudManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<RongCloudManager>();
            }
        }

        internal static void Clear() { pending.Clear(); }

        void Update()
        {
            for (int n = pending.Count; n > 0 && pending.Count > 0; n--) pending.Dequeue()();
        }

        internal static void ConnectSuccess(string userId) { Post(() => { if (onConnectSuccessEvent != null) onConnectSuccessEvent(userId); }); }
        internal static void TokenIncorrect() { Post(() => { if (onTokenIncorrectEvent != null) onTokenIncorrectEvent(); }); }
        internal static void StatusChanged(ConnectionStatus status) { Post(() => { if (onConnectionStatusChangedEvent != null) onConnectionStatusChangedEvent(status); }); }
        internal static void Received(RCMessage m) { Post(() => { if (onReceivedEvent != null) onReceivedEvent(m); }); }
        internal static void SendResult(RCMessage m) { Post(() => { if (onSendMessageResultEvent != null) onSendMessageResultEvent(m); }); }
        internal static void SendSuccess(long id) { Post(() => { if (onSendMessageSuccessEvent != null) onSendMessageSuccessEvent(id); }); }
        internal static void SendFailed(long id, RCErrorCode code) { Post(() => { if (onSendMessageFailedEvent != null) onSendMessageFailedEvent(id, code); }); }
        internal static void History(List<RCMessage> list) { Post(() => { if (onGetHistoryMessagesSuccessEvent != null) onGetHistoryMessagesSuccessEvent(list); }); }
    }
}
