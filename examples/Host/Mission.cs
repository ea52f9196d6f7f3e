// The host's scripted player for a mission (Level4 <mode> <mission> [--race A|B|S|X]): before the battle scene loads it
// sets the mode and mission as the menu would, and the player's planes; then it flies at the nearest enemy target
// (planes before ground targets),
// tilting the device toward it (pulling up when low) and holding the cannon trigger while it is in the sights, prints
// the player's kills and deaths and the career stars, and quits two seconds after the mission has posted its result.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public class Mission : MonoBehaviour
    {
        public const string Plane = "F-16";

        static readonly Dictionary<string, GameModes> Modes = new Dictionary<string, GameModes>(StringComparer.OrdinalIgnoreCase)
        {
            { "Boss", GameModes.BOSS }, { "CannonOnly", GameModes.CANNON_ONLY }, { "Duel", GameModes.DUEL },
            { "LevelRace", GameModes.LEVEL_RACE }, { "LevelRaceX2", GameModes.LEVEL_RACE_X2 },
            { "NavalBattle", GameModes.LABS_NAVAL_BATTLE }, { "Survival", GameModes.SURVIVAL }
        };

        float endTime = -1f;
        bool pressed;

        /// <summary>Reads the mode and mission from the command line; false when it names no mode.</summary>
        public static bool Setup(string[] args)
        {
            GameModes mode;
            if (args.Length < 2 || !Modes.TryGetValue(args[1], out mode))
            {
                return false;
            }
            int race = Array.IndexOf(args, "--race");
            Choose(mode, args.Length > 2 && !args[2].StartsWith("--") ? int.Parse(args[2]) : 1,
                race >= 0 ? (LevelRaceType)Enum.Parse(typeof(LevelRaceType), args[race + 1]) : LevelRaceType.A);
            // The plane takes the device's pose when it is made as level.
            Input.acceleration = new Vector3(0f, 0f, -1f);
            GameObject go = new GameObject("Mission");
            DontDestroyOnLoad(go);
            go.AddComponent<Mission>();
            return true;
        }

        /// <summary>What the menu sets before a mission: the mode and mission, and the planes the player flies.</summary>
        public static void Choose(GameModes mode, int missionID, LevelRaceType raceType)
        {
            BeforeGameInfo info = MonoSingleton<BeforeGameInfo>.inst;
            info.GameMode = mode;
            info.missionIndex = missionID;
            info.levelRaceType = raceType;
            UserProfile.inst.Level = 5;
            Singleton<PlaneRecordMgr>.inst.CurrentPlane = Plane;
            LevelRaceRecordMgr.Inst.LoadRecord(raceType, "{\"level\":" + missionID + ",\"planes\":[\"F-16\",\"F-16\",\"F-16\"]}");
            NavalBattlePlaneRecordMgr.Inst.SetChoosePlanes(missionID, PlaneCategory.Air, new List<string> { Plane, Plane });
            NavalBattlePlaneRecordMgr.Inst.SetWingmanPlanes(new List<string> { Plane });
            Console.WriteLine(string.Format("[mission] {0} mission {1}{2}", mode, missionID,
                mode == GameModes.LEVEL_RACE || mode == GameModes.LEVEL_RACE_X2 ? " class " + raceType : ""));
        }

        void OnEnable()
        {
            Messenger<string, string>.AddListener("ApplyResult", OnApplyResult);
        }

        void OnDisable()
        {
            Messenger<string, string>.RemoveListener("ApplyResult", OnApplyResult);
        }

        void Update()
        {
            if (endTime >= 0f)
            {
                if (Time.time > endTime + 2f)
                {
                    Application.Quit();
                }
                return;
            }
            if (BattleManager.Inst != null && MissionStateMachine.Inst.ResultPosted)
            {
                endTime = Time.time;
                Messenger<bool>.Broadcast("CannonPress", false);
                PrintStars();
                return;
            }
            GameObject player = MonoBehaviourSingleton<GameInfo>.inst.Player;
            UnitManager target = Nearest(player);
            bool inSights = false;
            if (target != null)
            {
                Vector3 toTarget = target.transform.position - player.transform.position;
                inSights = toTarget.magnitude < 1000f && Vector3.Angle(player.transform.forward, toTarget) < 15f;
                Steer(player.transform, AimPoint(player.transform, target));
            }
            if (inSights != pressed)
            {
                pressed = inSights;
                Messenger<bool>.Broadcast("CannonPress", pressed);
            }
        }

        /// <summary>The career modes' stars: each subtask in order, met or not.</summary>
        static void PrintStars()
        {
            GameModes mode = MonoSingleton<BeforeGameInfo>.inst.GameMode;
            if (mode != GameModes.BOSS && mode != GameModes.CANNON_ONLY && mode != GameModes.DUEL)
            {
                return;
            }
            List<string> subtasks = SubtaskStatusMgr.Inst.SubtaskStatusList.ConvertAll(s =>
                s.SubTask.TaskType + "(" + s.SubTask.TaskArg + ") " + (s.Completed ? "met" : "not met") + (s.IsNew ? ", new" : ""));
            Console.WriteLine(string.Format("[mission] career stars {0}: {1}",
                CareerRecordMgr.Inst.GetStarNum(mode, MonoSingleton<BeforeGameInfo>.inst.missionIndex), string.Join("; ", subtasks)));
        }

        static UnitManager Nearest(GameObject player)
        {
            UnitManager nearest = null;
            if (player == null)
            {
                return null;
            }
            foreach (UnitManager unit in MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList)
            {
                if (unit != null && unit.unitAction.isTarget && (nearest == null || Rank(player, unit) < Rank(player, nearest)))
                {
                    nearest = unit;
                }
            }
            return nearest;
        }

        /// <summary>
        /// Where to fly: back up to a safe height when low; level toward a ground target until near it; else where the
        /// target will be when a shell gets there.
        /// </summary>
        static Vector3 AimPoint(Transform player, UnitManager target)
        {
            Vector3 flatForward = Vector3.ProjectOnPlane(player.forward, Vector3.up).normalized;
            if (player.position.y < 500f)
            {
                return player.position + flatForward * 1000f + Vector3.up * 400f;
            }
            Vector3 to = target.transform.position - player.position;
            if (target.GetComponent<AIControl>() == null && new Vector2(to.x, to.z).magnitude > 2500f)
            {
                return new Vector3(target.transform.position.x, Mathf.Max(player.position.y, 1200f), target.transform.position.z);
            }
            float flight = to.magnitude / DataMgrSingleton<PlaneCommonAttr>.Inst.CannonSpeed;
            return target.transform.position + target.transform.forward * target.GetSpeed() * flight;
        }

        /// <summary>Tilts the device toward the point: right for a point to the right, back for one above.</summary>
        static void Steer(Transform player, Vector3 point)
        {
            Vector3 local = player.InverseTransformPoint(point);
            float yaw = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;
            float pitch = Mathf.Atan2(local.y, new Vector2(local.x, local.z).magnitude) * Mathf.Rad2Deg;
            Input.acceleration = new Vector3(Mathf.Clamp(yaw / 10f, -1f, 1f) * 0.35f, -Mathf.Clamp(pitch / 10f, -1f, 1f) * 0.35f, -1f).normalized;
        }

        /// <summary>Planes come before ground targets, then the nearer first.</summary>
        static float Rank(GameObject player, UnitManager unit)
        {
            return Distance(player, unit) + (unit.GetComponent<AIControl>() == null ? 100000f : 0f);
        }

        static float Distance(GameObject player, UnitManager unit)
        {
            return Vector3.Distance(player.transform.position, unit.transform.position);
        }

        void OnApplyResult(string attacker, string victim)
        {
            GameObject player = MonoBehaviourSingleton<GameInfo>.inst.Player;
            string me = player != null ? player.name : null;
            Console.WriteLine(string.Format("[mission] t={0,5:F1} {1} destroyed {2}", Time.timeSinceLevelLoad,
                attacker == me ? "player" : attacker, victim == me ? "the player" : victim));
        }
    }
}
