/*
 * Records a PVP fight result when the app is paused or quits, and watches the device IP during
 * play. Each Update compares the IP from PVPFightRecordMgr with the last one seen and sets the
 * manager's changed flag when they differ. The first Update only stores the IP, so no change is
 * reported on that frame.
 */
using UnityEngine;

public class EscapeMonitor : MonoBehaviour
{
	//暂停调用
    void OnApplicationPause(bool isPause)
    {
        
        if (isPause)
        {
            record();
        }


    }
	//退出程序调用
    void OnApplicationQuit() { 
        
        PVPFightRecordMgr.Inst.IsExitGame = true;
        record();
    }

    void Start() {
        myIp = "";
        isFirstUpdate = true;
    }

    private bool isFirstUpdate = true;
    private string myIp="";
    void Update() {
        string nowIp = PVPFightRecordMgr.Inst.getIp();
        
        if (isFirstUpdate)
        {
            isFirstUpdate = false;
            myIp = nowIp;
        }
        else {
                if (!myIp.Equals(nowIp)) {
                        PVPFightRecordMgr.Inst.MyDeviceIpChanged = true;
                        Debug.Log("ip change!");
                            myIp = nowIp;
                }
        }
    
    }

    private void record() { 
            if(!PVPFightRecordMgr.Inst.IsPost && PvpController.Exist){
                PVPFightRecord record = PVPFightRecordMgr.Inst.GetRecord();

                // A new record built from the live score is stored unless the existing record is
                // marked as a network break.
                if (record == null || ! record.isNetBreak)
                {

                    int nextMyScore = 0;
                    int nextEnemyScore = 0;
                    PvpController.Inst.CalcScore(ref nextMyScore, ref nextEnemyScore);
                    PVPFightRecord newRecord = new PVPFightRecord(nextMyScore, nextEnemyScore, true,false, false, 0);
                    
                    PVPFightRecordMgr.Inst.Record(newRecord);
                }
            }
    
    }
}
