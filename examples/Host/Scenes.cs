// The host's scene table: what each scene of the game holds, as Unity would load it.
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public static void Register()
        {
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

        static Transform Child(Transform parent, string name)
        {
            Transform t = new GameObject(name).transform;
            t.SetParent(parent, false);
            return t;
        }

        static void Level0()
        {
            NguiRootContext view = new GameObject("View").AddComponent<NguiRootContext>();
            Place<global::Level0>("Level0", l => l.View = view);
        }
    
        /// <summary>
        /// The battle scene: its cameras, the HUD's stick, the scenery, and the player's plane.
        /// </summary>
        static void Level4()
        {
            Camera hudCamera = new GameObject("HUDCamera").AddComponent<Camera>();
            new GameObject("HUD").AddComponent<JoyStickControl>();
            GameObject player = PlayerPlane(new Vector3(0f, 1500f, 0f), Quaternion.identity);
            Camera mainCamera = player.GetComponent<FlyController>().cameraTrans.GetComponentInChildren<Camera>();
            Place<CameraManager>("CameraManager", m => { m.mainCamera = mainCamera; m.HUDCamera = hudCamera; });
            Scenery(mainCamera);
            Place<global::Level4>("Level4", null);
        }

        /// <summary>
        /// The local player's plane as the player prefab holds it (ExecuteOrder, FlyController and its
        /// [Serializable] parts, the camera rig), with the model rig GameObjectCreator builds under it; then
        /// ExecuteOrder's Awake and Start steps, as GameObjectCreator and the unit's init call them.
        /// </summary>
        public static GameObject PlayerPlane(Vector3 position, Quaternion rotation)
        {
            GameObject player = new GameObject("Player");
            player.SetActive(false);
            player.transform.position = position;
            player.transform.rotation = rotation;
            ExecuteOrder executeOrder = player.AddComponent<ExecuteOrder>();
            FlyController fly = player.AddComponent<FlyController>();
            fly.aero = player.AddComponent<AeroController>();
            player.AddComponent<DFMStateMachine>();
            player.AddComponent<PlayerPlaneAction>().planeProperty = new PlaneProperty { maxEnergy = 100f, nowEnergy = 100f };

            fly.inputSystem = new InputSystemEF { inputAcceleration = new InputAcceleration() };
            fly.flySystem = new FlySystem();
            fly.balanceSystem = new BalanceSystem();
            fly.pilotSystem = new AutoPilotSystem();
            fly.powerSystem = new PowerSystem();
            fly.followSystem = new CameraFollowSystem();
            fly.aeroManager = new AeroManager();
            fly.flyParams = new FlyParams();
            fly.horizRollArgs = new HorizRollArgs();
            fly.flipFlopArgs = new FlipFlopArgs();
            fly.climboutArgs = new ClimboutArgs();

            fly.cameraParentTrans = Child(player.transform, "cameraParent");
            fly.cameraAeroTrans = Child(fly.cameraParentTrans, "cameraAero");
            fly.cameraTrans = Child(fly.cameraAeroTrans, "camera");
            Transform eye = Child(fly.cameraTrans, "Main Camera");
            eye.localPosition = new Vector3(0f, 6f, -28f);
            eye.gameObject.tag = "MainCamera";
            eye.gameObject.AddComponent<Camera>();
            eye.gameObject.AddComponent<ZoomCameraCombine>();
            GameObject speedLines = Child(eye, "SpeedLines").gameObject;
            speedLines.SetActive(false);
            eye.gameObject.AddComponent<SpeedLineManager>().speedLines = speedLines;
            player.SetActive(true);

            Transform layerX = Child(Child(Child(Child(player.transform, "Fighter"), "FighterRotate"), "AeroRotate"), "LayerX");
            Child(Child(layerX, "EccentricWheel"), "Model");
            Child(layerX, "Master");
            executeOrder.AwakeExecuteOrder();
            executeOrder.StartOfExecuteOrder();
            return player;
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

        static void Level2()
        {
            AutoPop autoPop = Place<AutoPop>("AutoPop", null);
            SocialAccountChecker checker = Place<SocialAccountChecker>("SocialAccountChecker", null);
            Place<global::Level2>("Level2", l => { l.autoPop = autoPop; l.autoCheck = checker; });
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