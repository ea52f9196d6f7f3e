// The host's scripted player for the battle scene: it tilts the device, presses SimpleUI's boost button and swipes the
// aerobatic moves (the gesture events FingerGestures sends, which SimpleUI turns into moves) as a player would, prints
// the plane's pose twice a second and the flight's messages, and quits when its script is done.
using System;
using UnityEngine;

namespace Host
{
    public class Pilot : MonoBehaviour
    {
        static readonly Vector3 Level = new Vector3(0f, 0f, -1f);
        /// <summary>The swipes for RollLeft, FlipFlop and Climbout.</summary>
        static readonly FingerGestures.SwipeDirection[] Swipes =
            { FingerGestures.SwipeDirection.Left, FingerGestures.SwipeDirection.Down, FingerGestures.SwipeDirection.Up };

        int move;
        float nextMoveTime = 11f;
        float startTime;
        bool boosted, released;

        public static void Fly()
        {
            Input.acceleration = Level;
            GameObject go = new GameObject("Pilot");
            DontDestroyOnLoad(go);
            go.AddComponent<Pilot>();
        }

        void OnEnable()
        {
            startTime = Time.timeSinceLevelLoad;
            Messenger<AerobaticType>.AddListener("StartAerobatic", OnStartAerobatic);
            Messenger<AerobaticType, float>.AddListener("EndingAerobatic", OnEndingAerobatic);
            Messenger.AddListener("OutOfEnergy", OnOutOfEnergy);
            Messenger<bool>.AddListener("ShowAutopilot", OnShowAutopilot);
        }

        void OnDisable()
        {
            Messenger<AerobaticType>.RemoveListener("StartAerobatic", OnStartAerobatic);
            Messenger<AerobaticType, float>.RemoveListener("EndingAerobatic", OnEndingAerobatic);
            Messenger.RemoveListener("OutOfEnergy", OnOutOfEnergy);
            Messenger<bool>.RemoveListener("ShowAutopilot", OnShowAutopilot);
        }

        void Update()
        {
            FlyController plane = FindObjectOfType<FlyController>();
            if (plane == null) return;
            float t = Time.timeSinceLevelLoad - startTime;

            // Tilt right for a turn, then hold the device level again (the plane levels itself), then pull up.
            Input.acceleration = t >= 2f && t < 5f ? new Vector3(0.2f, 0f, -0.98f)
                : t >= 7f && t < 8.5f ? new Vector3(0f, -0.1f, -0.99f) : Level;

            if (t >= 8.5f && !boosted)
            {
                boosted = true;
                Console.WriteLine("[pilot] boost pressed");
                FindObjectOfType<SimpleUI>().PressSpeedUp();
            }
            if (t >= 10.5f && !released)
            {
                released = true;
                Console.WriteLine("[pilot] boost released");
                FindObjectOfType<SimpleUI>().ReleaseSpeedUp();
            }
            // A swipe across the middle of the screen once the previous move has handed control back.
            if (move < Swipes.Length && t >= nextMoveTime && !plane.isAerobatic && !plane.aerobaticLastStep)
            {
                Console.WriteLine("[pilot] swipe " + Swipes[move]);
                FindObjectOfType<ExtFingerGestures>().SendMessage("OnSwipe",
                    new SwipeGesture { StartPosition = new Vector2(Screen.width / 2f, Screen.height / 2f), Direction = Swipes[move++] });
            }
            if (move == Swipes.Length && !plane.isAerobatic && !plane.aerobaticLastStep && t > nextMoveTime + 2f)
            {
                Application.Quit();
            }

            if (Time.frameCount % 15 == 0)
            {
                PlaneProperty energy = plane.GetComponent<ExecuteOrder>().playerPlaneAction.planeProperty;
                Console.WriteLine(string.Format("[flight] t={0,5:F1} pos={1} rot={2} model={3} speed={4,5:F1} energy={5,5:F1} power={6}{7}",
                    t, plane.planeTrans.position.ToString("F1"), plane.planeTrans.eulerAngles.ToString("F1"),
                    plane.modelTrans.localEulerAngles.ToString("F1"),
                    plane.powerSystem.currentSpeed + plane.powerSystem.currentGravitySpeed, energy.nowEnergy, plane.powerState,
                    plane.isAerobatic ? " move=" + plane.aerobaticType : ""));
            }
        }

        void OnStartAerobatic(AerobaticType type) { Console.WriteLine("[flight] StartAerobatic " + type); }

        void OnEndingAerobatic(AerobaticType type, float left)
        {
            Console.WriteLine(string.Format("[flight] EndingAerobatic {0} ({1:F1} s left)", type, left));
            nextMoveTime = Time.timeSinceLevelLoad - startTime + 2f + left;
        }

        void OnOutOfEnergy() { Console.WriteLine("[flight] OutOfEnergy"); }

        void OnShowAutopilot(bool on) { Console.WriteLine("[flight] ShowAutopilot " + on); }
    }
}
