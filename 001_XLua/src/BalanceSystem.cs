/*
 * Levels the plane's roll back to zero when the stick input calls for it. When no levelling is
 * under way, KeepBalance asks NeedFindBalance, which tests the input only on every tenth call. The
 * trigger is either a sharp input change while banked, or an input near centre while banked. On a
 * trigger it records the start time and picks a maximum turn rate from the size of the bank. It
 * then rotates the plane toward the same forward direction with no roll, ramping the rate up from
 * zero, until roll is within 0.1 degrees and the episode ends.
 */
using UnityEngine;

/*
 * 飞行平衡系统
 * 1.当输入快速改变(方向，加速度)!
 *  处于大角度过程中!
 * 脱离大角度
 */
[System.Serializable]
public class BalanceSystem
{
    Transform planeTrans;

    FlyParams flyParams;

    FlyController controller;

    /// <summary>
    /// Time the current levelling began; the rate ramp in KeepBalance counts from it.
    /// </summary>
    public float enterPrepareForBalanceTime = 0f;

    private Vector3 lastInput = Vector3.zero;

    public bool findBalance = false;

    /// <summary>
    /// Current turn-rate budget in degrees per second, ramped from 0 toward
    /// maxRotateSpeedToKeepBalance.
    /// </summary>
    public float rotateSpeedToKeepBalance = 0f;

    public float maxRotateSpeedToKeepBalance = 0f;

    private int frameCount = 0;
    /// <summary>
    /// Call counter for NeedFindBalance. It is reset on each tenth call, so detection samples at a
    /// tenth of the call rate.
    /// </summary>
    private int detectBalanceFrameIdx = 0;

    public void Init(FlyController controller)
    {
        this.controller = controller;
        this.planeTrans = controller.planeTrans;

        flyParams = controller.flyParams;
    }

    public void KeepBalance(Vector3 input)
    {
        if (!findBalance && NeedFindBalance(input))
        {
            findBalance = true;
            enterPrepareForBalanceTime = Time.time;
            maxRotateSpeedToKeepBalance = CalcRotateSpeedToKeepBalance();
        }

        if (findBalance)
        {
            float angleZ = planeTrans.eulerAngles.z;
            // Within 0.1 degrees of level, the episode ends and detection resumes on later calls.
            if (Mathf.Abs(Mathf.DeltaAngle(angleZ, 0)) >= 0.1f)
            {
                // The rate is derived from the seconds elapsed since entry and then clamped
                // between 0 and the maximum, so the rotation starts gently.
                rotateSpeedToKeepBalance = EasingCurvesUtil.linear(0f, maxRotateSpeedToKeepBalance, Time.time - enterPrepareForBalanceTime);
                rotateSpeedToKeepBalance = Mathf.Clamp(rotateSpeedToKeepBalance, 0f, maxRotateSpeedToKeepBalance);

                // LookRotation with world up keeps the current forward direction but removes roll,
                // giving the level target.
                Quaternion levelRotation = Quaternion.LookRotation(planeTrans.forward, Vector3.up);

                // 首先保证Up Vector是水平的
                planeTrans.rotation = Quaternion.RotateTowards(planeTrans.rotation, levelRotation, Time.deltaTime * rotateSpeedToKeepBalance);
            }
            else
            {
                findBalance = false;
            }
        }
    }

    private bool NeedFindBalance(Vector3 input)
    {
        detectBalanceFrameIdx++;
        if (detectBalanceFrameIdx % 10 != 0)
        {
            return false;
        }
        detectBalanceFrameIdx = 0;

        bool needBalance = false;

        // 机尾Up 垂直机尾, 机头Up 平行地面
        float angleUp = Vector3.Angle(planeTrans.forward, Vector3.up);
        // No levelling is triggered while the nose is within 25 degrees of straight up or straight
        // down. Vector3.Angle returns 0 to 180, so both ends are covered.
        if (Mathf.Abs(Mathf.DeltaAngle(angleUp, 0)) < 25f || Mathf.Abs(Mathf.DeltaAngle(angleUp, 180)) < 25f)
        {
            return false;
        }


        // 机身Up 垂直地面
        float angleZ = planeTrans.eulerAngles.z;
        float detalAngleZ = Mathf.Abs(Mathf.DeltaAngle(angleZ, 0));


        // lastInput is updated only on sampled calls that get past the vertical check. This
        // therefore compares inputs about ten calls apart.
        float deltaInput = Vector3.Angle(input, lastInput);
        if (deltaInput > flyParams.thresholdAcceleration && detalAngleZ > flyParams.thresholdAngleZ)
        {
            // An axis counts as continuing when its value moved from its previous sign back toward
            // or past zero, for example x going from 0.8 to 0.3. Both axes must do so for this
            // trigger.
            bool xDirectionConinue = lastInput.x > 0 && lastInput.x - input.x > 0
                || (lastInput.x < 0 && lastInput.x - input.x < 0);
            bool yDirectionContinue = lastInput.y > 0 && lastInput.y - input.y > 0
                || (lastInput.y < 0 && lastInput.y - input.y < 0);

            if (xDirectionConinue && yDirectionContinue)
            {
                needBalance = true;
            }
        }

        bool xInputNeutral = Mathf.Abs(input.x) < flyParams.thresholdNeutral.x;
        bool yInputNeutral = Mathf.Abs(input.y) < flyParams.thresholdNeutral.y;
        // Second trigger: the stick is near centre on both axes while the bank is still beyond the
        // threshold.
        if (xInputNeutral && yInputNeutral && detalAngleZ > flyParams.thresholdAngleZ)
        {
            needBalance = true;
        }

        lastInput = input;
        return needBalance;
    }

    private float CalcRotateSpeedToKeepBalance()
    {
        float angleZ = planeTrans.eulerAngles.z;
        float detalAngleZ = Mathf.Abs(Mathf.DeltaAngle(angleZ, 0));
        float speedFactor = 1f;
        float rotateSpeed = 40f;
        // Steps by bank angle. Over 40 degrees gives 40 degrees per second, over 20 gives 20, and
        // anything else gives 10. For example, a 30 degree bank levels at up to 20 degrees per
        // second.
        if (detalAngleZ > 40)
        {
            rotateSpeed = 40 * speedFactor;
        }
        else if (detalAngleZ > 20)
        {
            rotateSpeed = 20 * speedFactor;
        }
        else
        {
            rotateSpeed = 10 * speedFactor;
        }

        return rotateSpeed;
    }
}
