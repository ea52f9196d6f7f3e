using UnityEngine;

/// <summary>
/// The on-screen stick of the stick control mode: a touch that begins in the left half of the
/// screen holds the stick there, and dragging it by radius pixels is full deflection. x of
/// currentAcceleration is pitch (drag up pushes the nose down) and y is turn (drag right turns
/// right); it is zero when no finger holds the stick.
/// </summary>
public class JoyStickControl : MonoBehaviour
{
    public float radius = 100f;

    public Vector3 currentAcceleration;

    private int fingerId = -1;
    private Vector2 origin;

    public void UpdateOfJoyStickControl()
    {
        Touch? held = null;
        foreach (Touch touch in Input.touches)
        {
            if (fingerId < 0 && touch.phase == TouchPhase.Began && touch.position.x < Screen.width * 0.5f)
            {
                fingerId = touch.fingerId;
                origin = touch.position;
            }
            if (touch.fingerId == fingerId)
            {
                held = touch;
            }
        }

        if (held == null || held.Value.phase == TouchPhase.Ended || held.Value.phase == TouchPhase.Canceled)
        {
            fingerId = -1;
            currentAcceleration = Vector3.zero;
            return;
        }

        Vector2 offset = (held.Value.position - origin) / radius;
        if (offset.magnitude > 1f)
        {
            offset = offset.normalized;
        }
        currentAcceleration = new Vector3(offset.y, offset.x, 0f);
    }
}
