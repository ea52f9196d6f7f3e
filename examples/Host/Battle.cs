// The host's gunner for the battle scene: it puts one AI plane (an ordinary enemy) 1200 ahead of the player, heading
// 40 degrees off it, tilts the device toward that plane and holds the cannon trigger ("CannonPress") while it is in
// the sights (within 1000 and 15 degrees) until it is down, and
// prints the fight: shells fired and hits, both planes' HP, the AI's state, heading and distance twice a second, and
// the units' messages. Then the pilot's flight script takes over.
using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Works as a sequence in Update: wait for the player, spawn the enemy once, then aim and set
    /// the trigger each frame. This goes on until AIDestroy sets endTime; a second later it hands
    /// over to Pilot.
    /// </summary>
    public class Battle : MonoBehaviour
    {
        UnitManager enemy;
        string lastState;
        /// <summary>
        /// Counters fed by the message handlers below and printed in the periodic status line.
        /// </summary>
        int shells, hits, hitsTaken;
        bool pressed;
        /// <summary>
        /// Stays -1 while the fight goes on; OnAIDestroy sets it to the time of the kill.
        /// </summary>
        float endTime = -1f;

        public static void Fight()
        {
            // A reading of (0, 0, -1) is the level device with no tilt to steer. Aim writes the
            // same field with tilt added.
            Input.acceleration = new Vector3(0f, 0f, -1f);
            GameObject go = new GameObject("Battle");
            // Kept across scene loads, so it survives a change of scene while Update waits for a
            // player.
            DontDestroyOnLoad(go);
            go.AddComponent<Battle>();
        }

        void OnEnable()
        {
            // Every listener added here is removed in OnDisable with the same type arguments. A
            // mismatch would leave a handler registered after this object is destroyed.
            Messenger<string>.AddListener("PlayerFireCannon", OnFire);
            Messenger.AddListener("PlayerCannonHitTarget", OnHit);
            Messenger.AddListener("PlayerBeHitByCannon", OnHitTaken);
            Messenger<string, string>.AddListener("ApplyResult", OnApplyResult);
            Messenger<string>.AddListener("PlaneDestroy", OnPlaneDestroy);
            Messenger<UnitManager>.AddListener("AIDestroyByMission", OnAIDestroyByMission);
            Messenger.AddListener("AIDestroy", OnAIDestroy);
            Messenger.AddListener("PlayerDestroy", OnPlayerDestroy);
        }

        void OnDisable()
        {
            Messenger<string>.RemoveListener("PlayerFireCannon", OnFire);
            Messenger.RemoveListener("PlayerCannonHitTarget", OnHit);
            Messenger.RemoveListener("PlayerBeHitByCannon", OnHitTaken);
            Messenger<string, string>.RemoveListener("ApplyResult", OnApplyResult);
            Messenger<string>.RemoveListener("PlaneDestroy", OnPlaneDestroy);
            Messenger<UnitManager>.RemoveListener("AIDestroyByMission", OnAIDestroyByMission);
            Messenger.RemoveListener("AIDestroy", OnAIDestroy);
            Messenger.RemoveListener("PlayerDestroy", OnPlayerDestroy);
        }

        void Update()
        {
            GameObject player = MonoBehaviourSingleton<GameInfo>.inst.Player;
            if (player == null)
            {
                return;
            }
            // Checked before the enemy, so nothing is spawned or aimed at again once the fight is
            // over. More than one second after the kill, the pilot script starts and this object
            // is destroyed.
            if (endTime >= 0f)
            {
                if (Time.time > endTime + 1f)
                {
                    Pilot.Fly();
                    Destroy(gameObject);
                }
                return;
            }
            if (enemy == null)
            {
                UnitPos unitPos = new UnitPos();
                unitPos.specificType = SpecificType.Planes;
                unitPos.planeAttrType = NpcPlaneAttrType.Normal;
                unitPos.grade = 1;
                unitPos.isTarget = true;
                unitPos.camp = Camps.Red;
                unitPos.position = player.transform.position + player.transform.forward * 1200f;
                // LookRotation(-forward) turns the spawned plane back toward the player. The Euler
                // term then turns it 40 degrees about its own up axis, so it does not fly straight
                // at the player.
                unitPos.rotation = Quaternion.LookRotation(-player.transform.forward) * Quaternion.Euler(0f, 40f, 0f);
                enemy = GameObjectCreator.CreateUnit(unitPos).GetComponent<UnitManager>();
                Console.WriteLine(string.Format("[battle] {0} spawned 1200 ahead, heading 40 degrees off the player, with HP {1}", enemy.name, enemy.unitAction.unitProperty.HP));
                // Returning here leaves aiming to the next frame, once the enemy exists.
                return;
            }
            Vector3 toEnemy = enemy.transform.position - player.transform.position;
            // The enemy starts 1200 away, beyond the 1000 limit, so the trigger begins released
            // until the planes close.
            bool inSights = toEnemy.magnitude < 1000f && Vector3.Angle(player.transform.forward, toEnemy) < 15f;
            if (inSights != pressed)
            {
                pressed = inSights;
                Console.WriteLine(string.Format("[battle] t={0,5:F1} trigger {1}", Time.timeSinceLevelLoad, pressed ? "pressed" : "released"));
            }
            // Sent every frame with the current state, not only when it changes.
            Messenger<bool>.Broadcast("CannonPress", pressed);
            Aim(player.transform, enemy.transform, enemy.GetSpeed());

            AIControl ai = enemy.GetComponent<AIControl>();
            // A missing state prints as "-"; only changes of the state name are logged.
            string state = ai.Entity.sm.getCurrentState() == null ? "-" : ai.Entity.sm.getCurrentState().GetType().Name;
            if (state != lastState)
            {
                lastState = state;
                Console.WriteLine(string.Format("[battle] t={0,5:F1} AI state {1}", Time.timeSinceLevelLoad, state));
            }
            // Every 15th frame, which is twice a second at 30 frames a second.
            if (Time.frameCount % 15 == 0)
            {
                Vector3 toPlayer = player.transform.position - enemy.transform.position;
                Console.WriteLine(string.Format("[battle] t={0,5:F1} AI HP={1,5:F1} heading={2,5:F1} off-nose={3,5:F1} distance={4,6:F1} | player HP={5,5:F1} heat={6:F2} shells={7} hits={8} hits taken={9}",
                    Time.timeSinceLevelLoad, enemy.unitAction.unitProperty.HP, enemy.transform.eulerAngles.y,
                    Vector3.Angle(enemy.transform.forward, toPlayer), toPlayer.magnitude,
                    player.GetComponent<UnitManager>().unitAction.unitProperty.HP,
                    player.GetComponent<UnitManager>().unitAction.cannonProperty.nowHotTime, shells, hits, hitsTaken));
            }
        }

        /// <summary>
        /// Tilts the device toward where the target will be when a shell gets there: right for a point to the right,
        /// back for one above.
        /// </summary>
        static void Aim(Transform player, Transform target, float targetSpeed)
        {
            // Shell flight time is distance over cannon speed, and the target is led along its
            // forward by its speed times that time. For example, 900 apart with a cannon speed of
            // 300 gives 3 s, so a target moving at 100 is aimed 300 ahead.
            float flight = Vector3.Distance(player.position, target.position) / DataMgrSingleton<PlaneCommonAttr>.Inst.CannonSpeed;
            Vector3 local = player.InverseTransformPoint(target.position + target.forward * targetSpeed * flight);
            float yaw = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;
            float pitch = Mathf.Atan2(local.y, new Vector2(local.x, local.z).magnitude) * Mathf.Rad2Deg;
            // Angles are scaled so that 10 degrees gives full tilt, clamped to ±1, then multiplied
            // by 0.35. Yaw 5 and pitch 20 give (0.175, -0.35, -1) before normalizing; the minus on
            // y turns a point above into a backward tilt.
            Input.acceleration = new Vector3(Mathf.Clamp(yaw / 10f, -1f, 1f) * 0.35f, -Mathf.Clamp(pitch / 10f, -1f, 1f) * 0.35f, -1f).normalized;
        }

        void OnFire(string cannon) { shells++; }

        void OnHit() { hits++; }

        void OnHitTaken() { hitsTaken++; }

        void OnApplyResult(string attacker, string victim)
        {
            Console.WriteLine(string.Format("[battle] ApplyResult: {0} destroyed {1}", attacker, victim));
        }

        void OnPlaneDestroy(string plane) { Console.WriteLine("[battle] PlaneDestroy " + plane); }

        void OnAIDestroyByMission(UnitManager unit) { Console.WriteLine("[battle] AIDestroyByMission " + unit.name); }

        /// <summary>
        /// Releases the trigger and levels the device at once, so nothing fires during the second
        /// before Update hands over.
        /// </summary>
        void OnAIDestroy()
        {
            Console.WriteLine(string.Format("[battle] t={0,5:F1} AIDestroy: {1} shells fired, {2} hits", Time.timeSinceLevelLoad, shells, hits));
            Messenger<bool>.Broadcast("CannonPress", false);
            Input.acceleration = new Vector3(0f, 0f, -1f);
            endTime = Time.time;
        }

        void OnPlayerDestroy() { Console.WriteLine("[battle] PlayerDestroy"); }
    }
}
