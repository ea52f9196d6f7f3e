// Stand-in for PUN's PhotonStream and PhotonMessageInfo: the values an observed script writes in OnPhotonSerializeView
// on the owner's side, read back in the same order on the other peers' side, with the server time they were sent at.
using System.Collections.Generic;

public class PhotonStream
{
    readonly List<object> data;
    int readAt;

    internal PhotonStream(bool write, List<object> data)
    {
        isWriting = write;
        this.data = data ?? new List<object>();
    }

    public bool isWriting { get; private set; }
    public bool isReading { get { return !isWriting; } }
    public int Count { get { return data.Count; } }
    internal List<object> Data { get { return data; } }

    public void SendNext(object obj)
    {
        if (isWriting) data.Add(obj);
    }

    public object ReceiveNext()
    {
        return isReading && readAt < data.Count ? data[readAt++] : null;
    }
}

public struct PhotonMessageInfo
{
    public readonly double timestamp;
    public readonly PhotonView photonView;

    internal PhotonMessageInfo(double timestamp, PhotonView view)
    {
        this.timestamp = timestamp;
        photonView = view;
    }
}
