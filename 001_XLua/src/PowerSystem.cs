using UnityEngine;

/*
 * 动力系统
 * The plane always flies forward. Its speed goes to planeSpeed, to planeMaxSpeed while boosting
 * (speedUpTime) and to planeMinSpeed while braking (speedDownTime), and back to planeSpeed after
 * either (adjustFromSpeedUpTime / adjustFromSpeedDownTime). Diving adds up to planeGravitySpeed
 * and climbing takes as much away. Braking turns faster by addRotateSpeed (rotateSpeedUpTime to
 * build up, adjustRotateSpeedTime to go back).
 */
[System.Serializable]
public class PowerSystem
{
    Transform planeTrans;

    FlyController controller;

    FlyParams flyParams;

    /// <summary>
    /// Pitch (x) and turn (y) rates in degrees per second, which FlySystem steers with.
    /// </summary>
    public Vector2 planeRotateSpeed;

    public float currentSpeed;

    public float currentGravitySpeed;

    private float speedVelocity;

    private float addedRotateSpeed;

    private float addedRotateSpeedVelocity;

    public void Init(FlyController controller)
    {
        this.controller = controller;
        this.planeTrans = controller.planeTrans;
        this.flyParams = controller.flyParams;

        currentSpeed = flyParams.planeSpeed;
        planeRotateSpeed = flyParams.planeRotateSpeed;
    }

    public void Move(Vector2 input, PowerState state)
    {
        float targetSpeed = flyParams.planeSpeed;
        float speedTime = flyParams.adjustFromSpeedUpTime;
        float targetAddRotateSpeed = 0f;
        float rotateSpeedTime = flyParams.adjustRotateSpeedTime;
        switch (state)
        {
            case PowerState.SpeedUp:
                targetSpeed = flyParams.planeMaxSpeed;
                speedTime = flyParams.speedUpTime;
                break;
            case PowerState.SpeedDown:
                targetSpeed = flyParams.planeMinSpeed;
                speedTime = flyParams.speedDownTime;
                targetAddRotateSpeed = flyParams.addRotateSpeed;
                rotateSpeedTime = flyParams.rotateSpeedUpTime;
                break;
            case PowerState.AdjustFromSpeedDown:
                speedTime = flyParams.adjustFromSpeedDownTime;
                break;
        }

        currentSpeed = Mathf.SmoothDamp(currentSpeed, targetSpeed, ref speedVelocity, speedTime);
        addedRotateSpeed = Mathf.SmoothDamp(addedRotateSpeed, targetAddRotateSpeed, ref addedRotateSpeedVelocity, rotateSpeedTime);
        planeRotateSpeed = flyParams.planeRotateSpeed + Vector2.one * addedRotateSpeed;

        // forward.y is -1 straight down and 1 straight up.
        currentGravitySpeed = -planeTrans.forward.y * flyParams.planeGravitySpeed;

        planeTrans.position += planeTrans.forward * ((currentSpeed + currentGravitySpeed) * Time.deltaTime);

        if (state == PowerState.SpeedUp)
        {
            controller.speedingEffect.StartSpeedUpEffect();
        }
        else
        {
            controller.speedingEffect.StopSpeedUpEffect();
        }
    }
}
