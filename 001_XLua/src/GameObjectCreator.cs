/*
 * Builds the GameObjects for planes and other units in a match and registers each with GameInfo's
 * friend or enemy list. A local player plane is assembled from a player prefab with the fighter
 * model nested under a chain of empty pivot objects. A remote player is an AI fighter prefab with
 * its AIControl removed. A virtual player is an AI fighter prefab set up as a robot plane from
 * JSON equipment, technology and premium data. Each plane path here, and SpawnUnit, calls
 * AddToList before InitUnitManager and sets unitAction fields only afterwards. Other unit kinds go
 * to a creator chosen by UnitCreatorFactory from the unit's specific type.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class GameObjectCreator {
    private static GameObject CreateLocalPlayerPlane(string planeName, Vector3 position, Quaternion rotation)
    {


        #region 测试数据

        // In debug mode, a non-empty test plane name replaces the requested plane.
        if (MonoSingleton<BeforeGameInfo>.inst.isDebug && !string.IsNullOrEmpty(MonoSingleton<BeforeGameInfo>.inst.TestPlaneName))
        {
            planeName = MonoSingleton<BeforeGameInfo>.inst.TestPlaneName;
        } 
        #endregion




        // The plane name is mapped to a prefab name; if either the fighter model or the player
        // prefab fails to load, the method logs an error and returns null without creating
        // anything.
        var planeActiveName = DataMgrSingleton<PlayerPlanePrefabDataMgr>.Inst.GetPlanePrefabName(planeName);
        GameObject modelPrefab = MonoSingleton<ResourcePool>.inst.LoadResource("Prefabs/FighterPrefabs/" + planeActiveName) as GameObject;
        GameObject playerPrefab = MonoSingleton<ResourcePool>.inst.LoadResource("Prefabs/PlayerPrefab/Player") as GameObject;

        GameObject player = null;
        GameObject aero = null;
        GameObject fighterRotate = null;

        if (modelPrefab != null && playerPrefab != null) {

            player = Object.Instantiate(playerPrefab, position, rotation) as GameObject;
            aero = Object.Instantiate(modelPrefab) as GameObject;

            // Builds the chain Player > Fighter > FighterRotate > AeroRotate > LayerX. Every link
            // has zero local position and identity rotation, so they all start aligned with the
            // player.
            GameObject fighter = new GameObject("Fighter");
            fighter.transform.parent = player.transform;
            fighter.transform.localPosition = Vector3.zero;
            fighter.transform.localRotation = Quaternion.identity;

            fighterRotate = new GameObject("FighterRotate");
            fighterRotate.transform.parent = fighter.transform;
            fighterRotate.transform.localPosition = Vector3.zero;
            fighterRotate.transform.localRotation = Quaternion.identity;

            GameObject aeroRotate = new GameObject("AeroRotate");
            aeroRotate.transform.parent = fighterRotate.transform;
            aeroRotate.transform.localPosition = Vector3.zero;
            aeroRotate.transform.localRotation = Quaternion.identity;

            GameObject LayerX = new GameObject("LayerX");
            LayerX.transform.parent = aeroRotate.transform;
            LayerX.transform.localPosition = Vector3.zero;
            LayerX.transform.localRotation = Quaternion.identity;

            // Master is created unparented and only attached to LayerX further down, so it sits
            // beside EccentricWheel rather than under it and does not turn with the spin.
            GameObject master = new GameObject("Master");

            GameObject EccentricWheel = new GameObject("EccentricWheel");
            EccentricWheel.transform.parent = LayerX.transform;
            // EccentricWheel spins about its forward axis at speed -50, and the model is later
            // placed 0.05 along x from this pivot.
            SimpleSpin ss = EccentricWheel.AddComponent<SimpleSpin>();
            ss.spinAxis = Vector3.forward;
            ss.speed = -50;
            EccentricWheel.transform.localPosition = Vector3.zero;
            EccentricWheel.transform.localRotation = Quaternion.identity;
            EccentricWheel.transform.localScale = Vector3.one;
            
            master.transform.parent = LayerX.transform;
            master.transform.localPosition = Vector3.zero;
            master.transform.localRotation = Quaternion.Euler(0, 0, 0);
            master.transform.localScale = Vector3.one;

            aero.name = "Model";
            // SyncRatation is given Master as its master and the model's own transform as its
            // client.
            SyncRatation sr = aero.AddComponent<SyncRatation>();
            sr.master = master.transform;
            sr.client = aero.transform;

            aero.transform.parent = EccentricWheel.transform;
            aero.transform.localPosition = new Vector3(0.05f, 0, 0);
            aero.transform.localRotation = Quaternion.identity;

            // AwakeExecuteOrder runs only after the whole hierarchy exists, so the player prefab
            // must carry an ExecuteOrder component.
            ExecuteOrder eo = player.GetComponent<ExecuteOrder>();
            eo.AwakeExecuteOrder();
            return player;
        }
        else {
            MyDebug.Debug.LogError(string.Format("{0} not exit ", planeName));
        }
        return null;
    }

    public static GameObject CreatePlayerPlane(ref PlayerInfo createInfo, bool isLocal = true) {


        var plane = createInfo.GetActivePlane();
        // A NULL camp becomes ALLIANCE, and because createInfo is passed by ref, the caller sees
        // the change too.
        createInfo.camp = createInfo.camp == Camps.NULL ? Camps.ALLIANCE : createInfo.camp;
        GameObject playerPlane = null;
        if (isLocal) {
            MonoBehaviourSingleton<GameInfo>.inst.currentPlaneName = plane;
            playerPlane = CreateLocalPlayerPlane(plane, createInfo.position, createInfo.rotation);
            // The broadcast happens before the plane is renamed, registered or initialised.
            Messenger<Transform>.Broadcast("LocalPlaneBorn", playerPlane.transform);
        }
        else {
            var remoteplaneName = UnitCreatorFactory.GetRemotePrefabName(plane);
            var remotePlayerPlaneObj = MonoSingleton<ResourcePool>.inst.LoadResource("Prefabs/AIFighterPrefabs/" + remoteplaneName) as GameObject;

            playerPlane = Object.Instantiate(remotePlayerPlaneObj, createInfo.position, createInfo.rotation) as GameObject;
            // Object.Destroy takes effect at the end of the frame, so the AIControl is still
            // attached while the rest of this method runs.
            Object.Destroy(playerPlane.GetComponent<AIControl>());
        }

        // The object takes the player id as its name, and the same id is later stored in
        // unitAction.id.
        playerPlane.name = createInfo.id;

        UnitManager playerManager = playerPlane.GetComponent<UnitManager>();
        AddToList(playerPlane, createInfo.camp, playerManager);

        playerManager.InitUnitManager(isLocal ? UnitType.PlayerPlane : UnitType.RemotePlayerPlane, SpecificType.Planes, createInfo.camp,false,createInfo.alias);
		if (isLocal) {
			// For a local player, the HP values flow from the new unit into createInfo, which is
			// passed by ref; for a remote player, they flow the other way.
			createInfo.OriginalHP = playerManager.unitAction.unitProperty.OriginalHP;
	        createInfo.HP = playerManager.unitAction.unitProperty.HP;

	        MonoBehaviourSingleton<GameInfo>.inst.Player = playerPlane;
	        // The main camera is registered with CameraManager and made the active camera.
	        MonoBehaviourSingleton<CameraManager>.inst.mainCamera = Camera.main.camera;
	        MonoBehaviourSingleton<CameraManager>.inst.ChangToCamera(MonoBehaviourSingleton<CameraManager>.inst.mainCamera);
        }
        else {
            // For remote players, unitAction must be a SynPlaneAction so that the photon id can be
            // set on it just below.
            playerManager.unitAction.unitProperty.HP = createInfo.HP;
            playerManager.unitAction.unitProperty.OriginalHP = createInfo.OriginalHP;
            ((SynPlaneAction)playerManager.unitAction).realityPhotonID = createInfo.photonId;
        }
        playerManager.unitAction.id = createInfo.id;



        return playerPlane;
    }

    /// <summary>
    /// Here isLocal only decides whether the AI is enabled; the plane is always built from the AI
    /// prefab and initialised as a robot plane.
    /// </summary>
    public static GameObject CreateVirtualPlayerPlane(ref PlayerInfo createInfo, bool isLocal = true) {

        MyDebug.Debug.Log("createInfo: " + createInfo);
        var plane = createInfo.GetActivePlane();

        var remoteplaneName = UnitCreatorFactory.GetRemotePrefabName(plane);
        var remotePlayerPlaneObj = MonoSingleton<ResourcePool>.inst.LoadResource("Prefabs/AIFighterPrefabs/" + remoteplaneName) as GameObject;

        // A missing prefab logs an error and returns null.
        if (remotePlayerPlaneObj != null) {
            var remotePlayerPlane = Object.Instantiate(remotePlayerPlaneObj, createInfo.position, createInfo.rotation) as GameObject;
            remotePlayerPlane.name = createInfo.id;
            UnitManager playerPlaneManager = remotePlayerPlane.GetComponent<UnitManager>();
            AddToList(remotePlayerPlane, createInfo.camp, playerPlaneManager);

            playerPlaneManager.InitUnitManager(UnitType.AIPlane, SpecificType.RobotPlanes, createInfo.camp,false,createInfo.alias);
            var aicontrol = remotePlayerPlane.GetComponent<AIControl>();

            PlaneProperty acSpecialAttr = null;
            CannonProperty cannonSpecialAttr = null;
            MissileProperty missileSpecialAttr = null;
            MissileProperty missileGrSpecialAttr = null;
            TechnologyParaWrapper techParaWrapper = null;


            // JSON arrays come back as lists of objects.
            List<object> equipmentJson = Json.Deserialize(createInfo.equipment) as List<object>;
            // The equipment field is expected to be a JSON array, and each element is turned into
            // a string: "[101,102]" gives "101" and "102". If the text is not an array, a null
            // list is passed on.
            List<string> equipmentsdatalist = equipmentJson == null ? null : equipmentJson.ConvertAll(x => x.ToString());

            Dictionary<string, int> uniqueGameId2Level = new Dictionary<string, int>();
            // The technology field is expected to be a JSON object mapping ids to levels: {"a":3}
            // gives a -> 3. A value whose text int.Parse cannot read throws, and anything other
            // than an object leaves the map empty.
            var techList = Json.Deserialize(createInfo.technology) as Dictionary<string, object>;
            if (techList != null) {
                foreach (var x in techList) {
                    uniqueGameId2Level.Add(x.Key, int.Parse(x.Value.ToString()));
                }
            }

            PremiumSnapshot premiumSnapshot = new PremiumSnapshot();
            List<object> premiumJson = Json.Deserialize(createInfo.premiumSnapshot) as List<object>;
            // Premium data follows the same rule as equipment: a JSON array is converted to
            // strings, and anything else becomes null.
            premiumSnapshot.FromList(premiumJson == null ? null : premiumJson.ConvertAll(x => x.ToString()));


            // The robot settings are looked up by createInfo.area, and their grade is used when
            // setting the AI's intelligence.
            var robotPara = DataMgrSingleton<OnlineRobotParaMgr>.Inst.GetOnlineRobotPara(createInfo.area);

            // ConfigPlane fills the ref property objects from the plane, its weapons, equipment,
            // technology levels and premium snapshot.
            PropertyCfg.ConfigPlane(
                ref acSpecialAttr, ref missileSpecialAttr,ref missileGrSpecialAttr,
                ref cannonSpecialAttr, ref techParaWrapper, plane,
                createInfo.missileName, createInfo.missileGrName,createInfo.cannonName,
                equipmentsdatalist, uniqueGameId2Level, premiumSnapshot);


            var RobotGrade = robotPara.robotGrade;

            // The plane, cannon and missile properties filled above are handed to the AI together
            // with the unit's action.
            aicontrol.SetRobotUnitAction(playerPlaneManager.unitAction, acSpecialAttr, cannonSpecialAttr, missileSpecialAttr);
            aicontrol.SetIntelligent(NpcPlaneAttrType.PvpRobot, RobotGrade);

            // Set last, after SetRobotUnitAction and SetIntelligent, so the AI never updates with a
            // half-configured state.
            aicontrol.enabled = isLocal;

            return remotePlayerPlane;
        }
        else {
            MyDebug.Debug.LogError(string.Format("Prefab{0} is null", remoteplaneName));
        }
        return null;
    }

    public static GameObject CreateUnit(UnitPos unitPos) {


        // Player units are not created here and get null; players come from CreatePlayerPlane.
        if (unitPos.specificType == SpecificType.Player)
        {
            return null;
        }
        // The factory chooses the creator by specific type, and that creator builds the unit.
        IUnitCreator creator = UnitCreatorFactory.inst.GetCreator(unitPos.specificType);
        return creator.CreateUnit(unitPos);
    }

    /// <summary>
    /// Puts a unit's prefab at the unit's place, named by its kind and instance, registered on its side, with its unit
    /// initialised as the given type and its action set for the unit's grade.
    /// </summary>
    protected static UnitManager SpawnUnit(GameObject prefab, UnitPos unitPos, UnitType unitType, string alias) {
        GameObject unit = Object.Instantiate(prefab, unitPos.position, unitPos.rotation) as GameObject;
        // The name joins the specific type's enum name with the instance id, so instance id 4242
        // gives that name followed by "_4242", and it differs from object to object.
        unit.name = unitPos.specificType + "_" + unit.GetInstanceID();
        UnitManager unitManager = unit.GetComponent<UnitManager>();
        AddToList(unit, unitPos.camp, unitManager);
        unitManager.InitUnitManager(unitType, unitPos.specificType, unitPos.camp, unitPos.isTarget, alias);
        // The action id is set to the object name, so it is as unique as that name.
        unitManager.unitAction.id = unit.name;
        // The grade is applied last, after InitUnitManager has set up unitAction.
        unitManager.unitAction.SetGrade(unitPos.grade);
        return unitManager;
    }

    /// <summary>
    /// 将玩家放入管理器的list中
    /// </summary>
    /// <param name="unit"></param>
    protected static void AddToList(GameObject unit, Camps camp, UnitManager unitManager) {
        // Any camp other than the local GameInfo camp, NULL included, counts as enemy; only an
        // exactly matching camp is tagged Friend. Both tags must exist in the project's tag
        // settings.
        if (camp != MonoBehaviourSingleton<GameInfo>.inst.camp) {
            unit.tag = "Enemy";
            MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList.Add(unitManager);
        }
        else if (camp == MonoBehaviourSingleton<GameInfo>.inst.camp) {
            unit.tag = "Friend";
            MonoBehaviourSingleton<GameInfo>.inst.friendUnitMangerList.Add(unitManager);
        }
    }
}
