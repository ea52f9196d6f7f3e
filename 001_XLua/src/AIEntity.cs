/*
 * Holds the mutable decision data for one AI plane: its target, timers, probabilities, rotation
 * speeds and squared distance thresholds. AIControl, the state machine and the individual states
 * all read and write these fields. The constructor binds a new AIStateMachine to this entity.
 * SetIntelligent loads behaviour parameters for a plane type and grade. setAgility and
 * SetLockDistance derive the turn speeds and the squared lock range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 机器人状态相关参数
/// </summary>
[Serializable]
public class AIEntity
{
    public string enemyTag; //注意！！！ 错误的话会扫描动态障碍物，蛋疼！ (邻近动态避障）
    public string friendTag;

    public AIPlaneAction aiPlaneAction;
    public GameObject AIObj;   //不是transform

    public Transform targetTransform;
    public Transform fighterTF;

    public AIStateMachine sm;

    /// <summary>
    /// Copied from ActionLev in setIntelligentOrdinary. Move-state selection, speed-up rules and
    /// sustain scaling all key on it.
    /// </summary>
    public int intelligent;     //机器人智能水平，同时兼为cangdatable中的level，后期配表需要
    public bool isRobotAI = false;           //机器人还是普通ai
    public bool isInAerobatic;    //是否正在做特技动作
    public float lastAerobaticFinishTime; // 上次特技结束时间,机器人的就给了时长，暂时没在robotfire里面发现
    public float aerobaticAwareTime; //上次特技警觉时间
    public float horizSpeed = 200;

    public bool isBeLocked = false;   //是否被锁定，通过closeMissile消息记录，在邻近动态业务中使用
    public bool isBeFiring = false;    //是否正常被追击，未来可自由控制开关    
    public float beFiringDistanceSqrm = 0;                      //取消该属性使用速度FirePredThreatJudege
    /// <summary>
    /// This is a squared distance, 900² = 810000, for comparison against squared distances without
    /// a square root.
    /// </summary>
    public readonly float beFiringAwareDistance = Mathf.Pow(900, 2);    
    public Transform beFiringMissileTF;                         //取消该属性使用速度FirePredThreatJudege

    public float verticalRotateStartTime;
    public float verticalSpeedStartTime;
    public AIAerobaticCmd currentSpecialBehaviour;

    public float searchTime = 3;   
    public float searchRotateSpeed = 40f; //寻敌时的转向速度
    /// <summary>
    /// setAgility keeps this exactly 10 below searchRotateSpeed.
    /// </summary>
    public float otherRotateSpeed = 30f; //转向且避障时速度，一定要比searchRotateSpeed小，否则敌机有可能会消失在视野内造成一直找不到目标的现象
    public float canSearchTime = 30;

    public float changeDirectionTime = 30;   //目前版本该属性几乎没有作用
    public float lastChangeDirectionTime;
    public bool currentLeft = true;
    public bool nearDirectionLeft;       //没有使用该属性

    /// <summary>
    /// AIControl.Start fills this list with six zero vectors.
    /// </summary>
    public List<Vector3> nearCirclePoints = new List<Vector3>();
    public int currentNearIndex;

    public float startSpeedUpTime;
    public float speedUpVelocity;

    public float fireProb = 0.7f;    //射击概率

    public float fireMissileInterval = 10;   //发射导弹的剩余时间间隔 
    public float lastFireMissileTime; //上一次发射导弹的时间

    /// <summary>
    /// The default is 2000² = 4,000,000. SetLockDistance replaces it with the square of the
    /// configured range.
    /// </summary>
    public float sqrLockDistance = Mathf.Pow(2000, 2);   //导弹锁定距离平方（如果是变化的就不能用平方在这里先放这里）
    public float canSeeAngle = 30;                   //最大锁定视野角度
    /// <summary>
    /// 1600² = 2,560,000, compared against squared distance to the target.
    /// </summary>
    public readonly float enterCannonDistance = Mathf.Pow(1600, 2);

    public bool isCannonFireFirst = true;

    public float aerobaticReactDelay = 1;
    public float enterAerobaticProb = 0.2f;
    public float aerobaticAwareIntervalTime = 0.5f;
    
    public float lastEnterTime;

    public float lastEnterStateTime;
    public float lastEnterBehaviourTime;

    public Vector3 specialRotated = Vector3.zero;
    public Vector3 specialRotateVelocity = Vector3.zero;

    public bool isAutoAdjustOver = true;
    public Vector3 autoAdjustVelocity = Vector3.zero;

    public Quaternion lastRunAwayQuaternion;
    public float lastRotateTime;
    public Vector3 balanceRotate = Vector3.zero;
    public Quaternion balanceRotateQua = Quaternion.identity;
    public float rotateZVelocity = 0;
    public bool isFiringRotateTarget = true;

    //特种机动所需参数
    public float cannonFireFirstTime = 0;
    public int cannonFireCount = 0;      

    // Boss火焰轨迹所需参数
    public float flameTraceLastJudgeTime;
    public float flameTraceIntevalTime = 20f;
    public float flameTraceProb = 0.3f;
    public float lastSearchSpecialBackTime;

    public AIEntity(GameObject aiObj)
    {
        AIObj = aiObj;

        // The machine holds this entity, so states receive the entity through it.
        sm = new AIStateMachine(this);

    }

    public AIStateMachine getFSM()
    {
        return sm;
    }

    public void SetIntelligent(NpcPlaneAttrType attrType, int grade)
    {
        // Normal and Survival use the ordinary settings. Every other listed type uses the advanced
        // ones. A type not listed in the switch leaves all fields unchanged.
        AIActionPara aaPara = DataMgrSingleton<AIActionParaMgr>.Inst.GetAIActionPara(attrType, grade);

        switch (attrType)
        {
            case NpcPlaneAttrType.Normal:
                setIntelligentOrdinary(aaPara);
                break;
            case NpcPlaneAttrType.Boss:
                setIntelligentAdvanced(aaPara);
                break;
            case NpcPlaneAttrType.PvpRobot:
                setIntelligentAdvanced(aaPara);
                break;
            case NpcPlaneAttrType.LevelRace://按照pvp走
                setIntelligentAdvanced(aaPara);
                break;
            case NpcPlaneAttrType.LevelRaceX2://按照pvp走
                setIntelligentAdvanced(aaPara);
                break;
            case NpcPlaneAttrType.AWEnemy:
                setIntelligentAdvanced(aaPara);
                break;
            case NpcPlaneAttrType.AWPartner:         // 僚机属性待定
                setIntelligentAdvanced(aaPara);
                break;
            case NpcPlaneAttrType.Survival://按照拦截走
                setIntelligentOrdinary(aaPara);
                break;
        }
    }

    void setIntelligentOrdinary(AIActionPara aaPara)
    {
        intelligent = aaPara.ActionLev;
        searchTime = aaPara.SearchDuration;
        // Draws one of the configured intervals at random, so two planes of the same grade can
        // search at different intervals.
        canSearchTime = aaPara.SearchInterval[UnityEngine.Random.Range(0, aaPara.SearchInterval.Length)];
        fireProb = aaPara.FireProb;
        aerobaticReactDelay = aaPara.ReactDelay;
        enterAerobaticProb = aaPara.EnterSpecialProb;
    }

    void setIntelligentAdvanced(AIActionPara aaPara)
    {
        setIntelligentOrdinary(aaPara);
        // Setting isRobotAI before the first missile state is created makes the state machine
        // build a RobotFireState instead of an AIFireState.
        isRobotAI = true;
        fireMissileInterval = 3;
    }

    public void setAgility(float rotateSpeed)
    {
        // Example: rotateSpeed 60 gives a search turn of 60 and an other turn of 50.
        searchRotateSpeed = rotateSpeed;//km/h
        otherRotateSpeed = rotateSpeed - 10;
    }

    public void SetLockDistance(float lockDistance)
    {
        // Example: a lockDistance of 1500 stores 2,250,000.
        sqrLockDistance = Mathf.Pow(lockDistance, 2);
    }
}
