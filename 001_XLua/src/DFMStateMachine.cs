using UnityEngine;

/// <summary>
/// The player's DFM (delayed missile) mode. "DfmBegin" starts it in Idle; after the plane's
/// dfmFollowTime it is Following, and after dfmStorageTime it ends with "DfmExit", which also
/// ends it early.
/// </summary>
public class DFMStateMachine : MonoBehaviour
{
    public static DfmStateEnum dfmStateEnum = DfmStateEnum.None;

    private float enterTime;

    void OnEnable()
    {
        Messenger.AddListener("DfmBegin", OnDfmBegin);
        Messenger.AddListener("DfmExit", OnDfmExit);
    }

    void OnDisable()
    {
        Messenger.RemoveListener("DfmBegin", OnDfmBegin);
        Messenger.RemoveListener("DfmExit", OnDfmExit);
    }

    void OnDestroy()
    {
        dfmStateEnum = DfmStateEnum.None;
    }

    public void UpdateOfDFMStateMachine()
    {
        PlaneProperty planeProperty = GetComponent<ExecuteOrder>().playerPlaneAction.planeProperty;
        float passed = Time.time - enterTime;
        if (passed >= planeProperty.dfmStorageTime)
        {
            Messenger.Broadcast("DfmExit");
        }
        else if (dfmStateEnum == DfmStateEnum.Idle && passed >= planeProperty.dfmFollowTime)
        {
            dfmStateEnum = DfmStateEnum.Following;
        }
    }

    private void OnDfmBegin()
    {
        dfmStateEnum = DfmStateEnum.Idle;
        enterTime = Time.time;
    }

    private void OnDfmExit()
    {
        dfmStateEnum = DfmStateEnum.None;
    }
}
