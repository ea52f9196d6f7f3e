using UnityEngine;

/// <summary>
/// Keeps the copies of a plane on the other peers where the plane is. The owner's side sends its
/// position, rotation and speed with each serialization of its PhotonView; a copy flies on to the
/// last pose received, carried forward by the speed for the time the update took.
/// RemotePlaneDelaying tells that a copy has had no update for longer than
/// PhotonParamMgr.RemoteDelaySeconds: its owner's link is lagging.
/// </summary>
[RequireComponent(typeof(PhotonView))]
public class PlaneTransformSync : MonoBehaviour
{
    private PhotonView view;
    private Vector3 lastPosition;
    private Vector3 targetPosition;
    private Quaternion targetRotation = Quaternion.identity;
    private float speed;
    private double lastUpdate = -1;

    public bool RemotePlaneDelaying
    {
        get
        {
            if (view.isMine)
            {
                return false;
            }
            return lastUpdate < 0 || PhotonNetwork.time - lastUpdate > DataMgrSingleton<PhotonParamMgr>.Inst.RemoteDelaySeconds;
        }
    }

    void Awake()
    {
        view = GetComponent<PhotonView>();
        view.observed = this;
        view.synchronization = ViewSynchronization.Unreliable;
        lastPosition = transform.position;
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(transform.position);
            stream.SendNext(transform.rotation);
            stream.SendNext(speed);
        }
        else
        {
            targetPosition = (Vector3)stream.ReceiveNext();
            targetRotation = (Quaternion)stream.ReceiveNext();
            speed = (float)stream.ReceiveNext();
            lastUpdate = info.timestamp;
            float lag = Mathf.Max(0f, (float)(PhotonNetwork.time - info.timestamp));
            targetPosition += targetRotation * Vector3.forward * speed * lag;
        }
    }

    void Update()
    {
        if (view.isMine)
        {
            // The owner measures its own speed, which the copies fly on with between updates.
            if (Time.deltaTime > 0)
            {
                speed = Vector3.Distance(transform.position, lastPosition) / Time.deltaTime;
            }
            lastPosition = transform.position;
        }
        else if (lastUpdate >= 0)
        {
            targetPosition += targetRotation * Vector3.forward * speed * Time.deltaTime;
            transform.position = Vector3.Lerp(transform.position, targetPosition, 0.5f);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 0.5f);
        }
    }
}
