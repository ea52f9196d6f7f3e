/*
 * Runs a randomly chosen evasive move once the entity has been locked on to. A single shared
 * instance fills a static list with four weighted moves and turns their weights into running
 * totals. AIExcute waits startSpecialTime after the lock is first seen, then rolls against
 * specialProp. A successful roll calls initSpecial, which picks a move by weight and sets
 * doSpecial; from then on each call applies that move's command and returns true. A failed roll
 * hands the entity to EnemyAIUtil.setSpecialMoveReset instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class AISpecialMoveState : SpecialMoveState {

    //单例实例
    private static AISpecialMoveState single = null;

    /// <summary>
    /// The weights add up to 1.0, and the cumulative pass turns them into 0.35, 0.7, 0.9 and 1.0,
    /// the upper bounds that getBehaviour checks a random value against.
    /// </summary>
    private AISpecialMoveState() {
        specialBehaviourList.Clear ();
        specialBehaviourList.Add (new AISpecialBehaviour (AIBehaviourType.left,0.35f));
        specialBehaviourList.Add (new AISpecialBehaviour (AIBehaviourType.right,0.35f));
        specialBehaviourList.Add (new AISpecialBehaviour (AIBehaviourType.back,0.2f));
        specialBehaviourList.Add (new AISpecialBehaviour (AIBehaviourType.top,0.1f));
        updateBehaviourListPropValue (ref specialBehaviourList);
    }

    /// <summary>
    /// 特殊动作列表
    /// </summary>
    public static List<AISpecialBehaviour> specialBehaviourList = new List<AISpecialBehaviour>(); 

    /// <summary>
    /// 获取单件实例
    /// </summary>
    public static AISpecialMoveState Instance()
    {
        // The instance is created lazily, so the static list stays empty until Instance is first
        // called.
        if (single == null) {
            single = new AISpecialMoveState ();
        }
        return single;
    }


    public override void AIEnter(AIEntity entity){
    }

    /// <summary>
    /// 执行角色行为
    /// </summary>
    public override bool AIExcute(ref AIEntity entity){   

        // While a move is in progress, its command is applied on every call and true is returned.
        if (entity.doSpecial){
			EnemyAIUtil.debugInfo("execute AISpecialMoveState");
			doSpecialMove (ref entity);
            return true;
        }else {
            // Only the first locked frame is recorded, so the awareness timer does not restart
            // while the lock lasts.
            if (EnemyAIUtil.BeLocked(ref entity) && !entity.isBeLocked) {
                entity.specailAwareTime = Time.time;
                entity.isBeLocked = true;
            }

            // One roll decides the outcome, e.g. with specialProp 0.3 a random value above 0.7
            // starts a move, and anything else runs the reset helper.
            if (entity.isBeLocked && entity.specailAwareTime + entity.startSpecialTime < Time.time) {
                //特殊动作概率判断
                if (judgeSpecialMove(entity.specialProp)) {
                    initSpecial(ref entity);
                } else {
                    EnemyAIUtil.setSpecialMoveReset(ref entity);
                }
            }
        }
		return false;
    }

    /// <summary>
    /// 退出状态
    /// </summary>
    public override void AIExit(AIEntity entity){
    }


    /// <summary>
    /// Setting doSpecial makes the next AIExcute call take the first branch; unlike
    /// SpecialMoveState.startSpecial, the command here comes from the weighted pick.
    /// </summary>
    private void initSpecial(ref AIEntity entity)
    {

        //根据概率和权重选取动作
        entity.doSpecial = true;

        entity.currentSpecialBehaviour = this.getBehaviour();

        //初始化参数(设置水平旋转不变)
        Transform t = entity.AIObj.transform;
        entity.balanceRotate = (t.rotation * Quaternion.Euler(180f, 0f, 0f)).eulerAngles + new Vector3(0, 0, 180f);
        entity.balanceRotateQua = Quaternion.Euler(entity.balanceRotate);
    }


    /// <summary>
    /// 判断是否进行特殊技能
    /// </summary>
    /// <returns><c>true</c>, if special move was judgeed, <c>false</c> otherwise.</returns>
    /// <param name="specialProp">Special property.</param>
    public bool judgeSpecialMove(float specialProp) {

        // With specialProp 0.25 this returns true when r exceeds 0.75, so roughly one call in
        // four.
        float r = UnityEngine.Random.value;
        
        if (r > 1f - specialProp) {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// 做特殊动作
    /// </summary>
    /// <param name="entity">Entity.</param>
    private void doSpecialMove(ref AIEntity entity) {

        //执行命令
        doCommand (ref entity, entity.currentSpecialBehaviour.command);
    }
        

    /// <summary>
    /// 更新概率值
    /// 
    /// a
    /// ----|----|----------|----|
    /// 以判断值在那个区间映射出那个动作
    /// </summary>
    /// <param name="behaviourList">Behaviour list.</param>
    private void updateBehaviourListPropValue(ref List<AISpecialBehaviour> behaviourList) {

        // Each prop is overwritten in place with the running total, so the original weights are
        // lost; it must run only on a freshly filled list.
        int count = behaviourList.Count;
        float sum = 0;

        for (int i = 0; i < count; i++) {
            sum += behaviourList [i].prop;
            behaviourList [i].prop = sum;
        }
    }


    /// <summary>
    /// Picks the entry whose range [previous total, own total) holds a fresh random value; r = 0.8
    /// falls in [0.7, 0.9), the back entry.
    /// </summary>
    private AISpecialBehaviour getBehaviour() {
        AISpecialBehaviour behaviour = null;
        float r = UnityEngine.Random.value;

        for (int i = 0,size = specialBehaviourList.Count ; i < size; i++) {
            AISpecialBehaviour item = specialBehaviourList [i];

            float high = item.prop;
            float low = 0;
            if (i != 0) {
                low = specialBehaviourList[i - 1].prop;
            }

            if (r < high && r >= low) {
                behaviour = item;
                break;
            }
        }
        return behaviour;
    }

    /// <summary>
    /// Linear search for the first entry with the given command; returns null when none matches.
    /// </summary>
    private static AISpecialBehaviour getBehaviour(AIBehaviourType command) {
        AISpecialBehaviour behaviour = null;

        for (int i = 0,size = specialBehaviourList.Count ; i < size; i++) {
            AISpecialBehaviour item = specialBehaviourList [i];

            if (item.command == command) {
                behaviour = item;
                break;
            }
        }
        return behaviour;
    }

    /// <summary>
    /// Any command other than left, right, back or rapidBack falls through to DoTop.
    /// </summary>
    private void doCommand(ref AIEntity entity,AIBehaviourType command) {

        if (command ==  AIBehaviourType.left) {
            EnemyAIUtil.DoLeft (ref entity);
        } else if (command ==  AIBehaviourType.right) {
            EnemyAIUtil.DoRight (ref entity);
        } else if (command ==  AIBehaviourType.back) {
            EnemyAIUtil.DoBack (ref entity);
        } else if (command ==  AIBehaviourType.rapidBack) {
            EnemyAIUtil.DoRapidBack(ref entity);
        } else {
            EnemyAIUtil.DoTop (ref entity);
        }
    }
}
