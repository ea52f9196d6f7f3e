/*
 * Turns swipes into aerobatic messages, forwards speed button presses and releases to
 * FightOperateController, and shows speed and altitude every frame. A swipe whose start lands on a
 * 2D collider in physics layer 8 is ignored. Otherwise the swipe direction selects one of four
 * aerobatic types, which is broadcast as StartAerobatic.
 */
using DG.Tweening;
using UnityEngine;

public class SimpleUI : MonoBehaviour
{
    public UILabel spdLabel;
    public UILabel altLabel;

    public FlyController controller;

    void Awake()
    {
        // Subscribed here and removed in OnDestroy, so the static event stops calling this object
        // once it is destroyed.
        ExtFingerGestures.OnPresentSwipeEvt += FingerGestures_OnFingerSwipe;
    }

    void OnDestroy()
    {
        ExtFingerGestures.OnPresentSwipeEvt -= FingerGestures_OnFingerSwipe;
    }

    void FingerGestures_OnFingerSwipe(SwipeGesture gesture)
    {
        // 判断是否计算HUD上的UI摇杆
        Vector2 touch = gesture.StartPosition;
        // Converts the swipe's screen start into HUD world space at depth 0, then keeps only x and
        // y.
        Vector3 UIPos = MonoBehaviourSingleton<CameraManager>.inst.
            HUDCamera.ScreenToWorldPoint(new Vector3(touch.x, touch.y, 0));
        Vector2 UIPoint = new Vector3(UIPos.x, UIPos.y);
        // The mask 1 << 8 selects physics layer 8 only; a hit there ends handling.
        if (Physics2D.OverlapPoint(UIPoint, 1 << 8) != null)
        {
            return;
        }

        FingerGestures.SwipeDirection sw = gesture.Direction;

        // Up and down match exactly, while both left diagonals map to RollLeft and both right
        // diagonals to RollRight.
        if (sw == FingerGestures.SwipeDirection.Up)
        {
            // 爬升
            BrocastStartAerobaticMsg(AerobaticType.Climbout);
        }
        else if (sw == FingerGestures.SwipeDirection.Down)
        {
            // 俯冲
            BrocastStartAerobaticMsg(AerobaticType.FlipFlop);
        }
        else if (sw == FingerGestures.SwipeDirection.Left || sw == FingerGestures.SwipeDirection.LowerLeftDiagonal
            || sw == FingerGestures.SwipeDirection.UpperLeftDiagonal)
        {
            // 左翻
            BrocastStartAerobaticMsg(AerobaticType.RollLeft);
        }
        else if (sw == FingerGestures.SwipeDirection.Right || sw == FingerGestures.SwipeDirection.LowerRightDiagonal
            || sw == FingerGestures.SwipeDirection.UpperRightDiagonal)
        {
            // 右翻
            BrocastStartAerobaticMsg(AerobaticType.RollRight);
        }
    }

    public void PressSpeedUp()
    {
        FightOperateController.Inst.SpeedingUp();
    }

    public void ReleaseSpeedUp()
    {
        FightOperateController.Inst.CanncelSpeedingUp();
    }

    public void PressSpeedDown()
    {
        FightOperateController.Inst.SpeedingDown();
    }

    public void ReleaseSpeedDown()
    {
        FightOperateController.Inst.CancelSpeedingDown();
    }

    void BrocastStartAerobaticMsg(AerobaticType aType)
    {
        Messenger<AerobaticType>.Broadcast("StartAerobatic", aType);
    }

    // Update is called once per frame
    void Update()
    {
        // The displayed speed is forward speed plus gravity speed, rounded to the nearest integer.
        spdLabel.text = Mathf.RoundToInt(controller.powerSystem.currentSpeed + controller.powerSystem.currentGravitySpeed).ToString();
        // Altitude is the plane's world y, rounded.
        altLabel.text = Mathf.RoundToInt(controller.planeTrans.position.y).ToString();
    }
}
