// The host's scene table: what each scene of the game holds, as Unity would load it.
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        /// <summary>The layer of shells and missiles; the project's collision matrix lets them pass each other.</summary>
        public const int WeaponLayer = 8;

        public static void Register()
        {
            Physics.IgnoreLayerCollision(WeaponLayer, WeaponLayer);
            Engine.Scenes["Level0"] = Level0;
            Engine.Scenes["Level1"] = Level1;
            Engine.Scenes["Level2"] = Level2;
            Engine.Scenes["Level3"] = Level3;
            Engine.Scenes["Level4"] = Level4;
        }

        /// <summary>Creates a component on an inactive object, lets the caller fill its scene references, then activates it (Awake runs).</summary>
        public static T Place<T>(string name, System.Action<T> fill) where T : Component
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            T c = go.AddComponent<T>();
            if (fill != null) fill(c);
            go.SetActive(true);
            return c;
        }

        /// <summary>Sets a field as Unity's serializer does, private [SerializeField] ones too.</summary>
        public static void Set(object target, string field, object value)
        {
            System.Reflection.FieldInfo f = target.GetType().GetField(field,
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            f.SetValue(target, value);
        }

        static void Level0()
        {
            NguiRootContext view = new GameObject("View").AddComponent<NguiRootContext>();
            Place<global::Level0>("Level0", l => l.View = view);
        }
    
        /// <summary>
        /// The battle scene: its cameras, the HUD (reticle, stick, the panel target frames go on), the gesture source,
        /// the battle's managers and pools (made by Level3 once the scene has loaded), the player's plane made by
        /// GameObjectCreator at the default birth point with its flight HUD and the scenery around its camera (unless
        /// the chosen mode's mission controller makes the player), and the scene's Level4 script.
        /// </summary>
        static void Level4()
        {
            Camera hudCamera = Place<Camera>("HUDCamera", c => { c.orthographic = true; c.orthographicSize = 1f; });
            Transform anchor = new GameObject("Anchor").transform;
            anchor.parent = new GameObject("HUDPanel").transform;
            Place<ReticleSystem>("Reticle", r =>
            {
                r.transform.parent = anchor;
                r.aimLevelTrans = new GameObject("AimLevel").transform;
                r.aimReticleTrans = new GameObject("AimReticle").transform;
                r.aimReticleCenterTrans = new GameObject("AimReticleCenter").transform;
                r.aimLevelTrans.parent = r.aimReticleTrans.parent = r.aimReticleCenterTrans.parent = r.transform;
            });
            new GameObject("HUD").AddComponent<JoyStickControl>();
            new GameObject("FingerGestures").AddComponent<ExtFingerGestures>();
            BattleManager battle = new GameObject("BattleManager").AddComponent<BattleManager>();
            new GameObject("ExplosionManager").AddComponent<ExplosionManager>();
            new GameObject("EscapeMonitor").AddComponent<EscapeMonitor>();
            Place<CameraManager>("CameraManager", m => m.HUDCamera = hudCamera);
            MonoSingleton<PoolManager>.inst.CreatePoolInBattle();
            // A mission's controller brings the player in itself.
            if (battle.GetComponent<BaseMissionController>() == null)
            {
                PlayerInfo player = new PlayerInfo("F-16", NpcBirthPointMgr.GetPlayerDefaultBirthPos(), Quaternion.identity);
                player.camp = MonoBehaviourSingleton<GameInfo>.inst.camp;
                FlightHUD(anchor, GameObjectCreator.CreatePlayerPlane(ref player).GetComponent<FlyController>());
                Scenery(Camera.main);
            }
            Place<global::Level4>("Level4", null);
        }

        /// <summary>
        /// The flight HUD: SimpleUI (speed and height labels, swipes to aerobatics) and its speed-up button, a HUD
        /// control with a 2D collider on layer 8 at the screen's lower right.
        /// </summary>
        static void FlightHUD(Transform anchor, FlyController plane)
        {
            GameObject speedUp = new GameObject("SpeedUp");
            speedUp.layer = 8;
            speedUp.transform.SetParent(anchor, false);
            speedUp.transform.localPosition = new Vector3(1.4f, -0.6f, 0f);
            speedUp.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
            Place<SimpleUI>("SimpleUI", u =>
            {
                u.transform.SetParent(anchor, false);
                u.spdLabel = new GameObject("Speed").AddComponent<UILabel>();
                u.altLabel = new GameObject("Height").AddComponent<UILabel>();
                u.controller = plane;
            });
        }

        /// <summary>The battle scene's decorations.</summary>
        static void Scenery(Camera mainCamera)
        {
            Place<RotateGameObject>("Radar", r => r.speed = 30f);
            new GameObject("Windmill").AddComponent<WindPowerRotate>();
            GameObject water = new GameObject("Water");
            water.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
            water.AddComponent<WaterMove>();
            Place<BackgroundPosition>("Background", b =>
            {
                b.transform.SetParent(mainCamera.transform, false);
                b.backgroundSize = new Vector2(1000f, 600f);
                b.camera3d = mainCamera;
            });
            Place<TransformBind>("SkyDome", b =>
            {
                Set(b, "bindTrans", mainCamera.transform);
                Set(b, "bindType", TransformBind.BindType.Position);
            });
            Place<ModelVisableCtrl>("TutorialMarks", m => Set(m, "displayInGameModes", new[] { GameModes.TUTORIAL }));
        }

        static void Level1()
        {
            NguiRootContext view = new GameObject("View").AddComponent<NguiRootContext>();
            Place<SDKInit>("SDKInit", null);
            Place<global::Level1>("Level1", l => l.View = view);
        }

        /// <summary>
        /// The main menu: the UI camera, the gesture source, the close-up camera switch (its double-tap area and the 3D
        /// camera it moves), the menu plane when the profile has a plane, and the scene's scripts.
        /// </summary>
        static void Level2()
        {
            Place<Camera>("UICamera", c => { c.orthographic = true; c.orthographicSize = 1f; }).gameObject.AddComponent<UICamera>();
            new GameObject("FingerGestures").AddComponent<ExtFingerGestures>();
            FingerRect area = new GameObject("CloseUpArea").AddComponent<FingerRect>();
            Camera camera3d = new GameObject("Camera3D").AddComponent<Camera>();
            camera3d.transform.parent = new GameObject("CameraRig").transform;
            Place<CameraCloseUp>("CameraCloseUp", c => { c.fingerRect = area; c.camera3d = camera3d; });
            string plane = Singleton<PlaneRecordMgr>.inst.CurrentPlane;
            if (plane != null) MenuPlane(plane);
            AutoPop autoPop = Place<AutoPop>("AutoPop", null);
            SocialAccountChecker checker = Place<SocialAccountChecker>("SocialAccountChecker", null);
            Place<global::Level2>("Level2", l => { l.autoPop = autoPop; l.autoCheck = checker; });
        }

        /// <summary>
        /// The menu plane: the plane's model carrying the player's active missiles (set up by Init, as the menu does),
        /// and the missile models of the weapon table showing the active missile.
        /// </summary>
        static void MenuPlane(string plane)
        {
            GameObject model = (GameObject)Object.Instantiate(Resources.Load("Prefabs/FighterPrefabs/" +
                DataMgrSingleton<PlayerPlanePrefabDataMgr>.Inst.GetPlanePrefabName(plane)));
            model.name = "MenuPlane";
            model.AddComponent<ChangeMissileInMenu>().Init(plane);
            MissileModelManager models = model.AddComponent<MissileModelManager>();
            models.missileModels = DataMgrSingleton<WeaponAttrMgr>.Inst.Weapons
                .FindAll(w => w.WType == WeaponType.Missile || w.WType == WeaponType.MissileGr)
                .ConvertAll(w => new GameObject(w.Code)).ToArray();
            models.SetMissileModel(MissileRecordMgr.Inst.GetActiveWeapon());
        }

        /// <summary>
        /// The loading scene between the main menu and a battle: its loading view and Level3.
        /// </summary>
        static void Level3()
        {
            NguiRootContext view = new GameObject("View").AddComponent<NguiRootContext>();
            Place<global::Level3>("Level3", l => l.View = view);
        }
    }
}