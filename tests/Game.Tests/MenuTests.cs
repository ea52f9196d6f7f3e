using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void CutSceneCameraPlaysItsClipsInOrderOnTheMovieCameraThenEnds()
    {
        Camera main = Host.Scenes.Place<Camera>("Main", null);
        Camera movie = Host.Scenes.Place<Camera>("Movie", c => c.enabled = false);
        Host.Scenes.Place<CameraManager>("Cameras", c => { c.mainCamera = main; c.movieCamera = movie; });
        Transform spot = new GameObject("Spot").transform;
        bool ended = false;
        Messenger.AddListener("MovieEnd", () => ended = true);

        Assert.True(MovieAnimationPlayer.inst.Init(new[] { new MovieInfo(spot, MovieType.type1), new MovieInfo(spot, MovieType.none) }));

        Animation clips = movie.GetComponent<Animation>();
        Assert.True(clips.IsPlaying("type1"));
        Assert.True(movie.enabled);
        Assert.Equal(spot, movie.transform.parent);
        Assert.True(MissionStateMachine.Inst.isInMovie);
        Assert.True(Engine.RunUntil(() => clips.IsPlaying("none"), 60));
        Assert.False(movie.enabled);
        Assert.True(main.enabled);
        Assert.False(ended);
        Assert.True(Engine.RunUntil(() => ended, 60));
        Assert.Null(movie.transform.parent);
        Assert.False(MissionStateMachine.Inst.isInMovie);
    }

    [Fact]
    public void SimpleFlightUiShowsSpeedAndHeightAndPassesSwipesAndButtonsOn()
    {
        Engine.LoadScene("Level4");
        FlyController plane = Object.FindObjectOfType<FlyController>();
        ExtFingerGestures gestures = Host.Scenes.Place<ExtFingerGestures>("Gestures", null);
        SimpleUI ui = Host.Scenes.Place<SimpleUI>("SimpleUI", u =>
        {
            u.spdLabel = new GameObject("Speed").AddComponent<UILabel>();
            u.altLabel = new GameObject("Height").AddComponent<UILabel>();
            u.controller = plane;
        });
        System.Collections.Generic.List<string> heard = new System.Collections.Generic.List<string>();
        Messenger<AerobaticType>.AddListener("StartAerobatic", a => heard.Add(a.ToString()));
        Messenger<bool>.AddListener("UpSpeedAction", on => heard.Add("UpSpeed " + on));
        Frames(2);

        Assert.Equal(Mathf.RoundToInt(plane.powerSystem.currentSpeed + plane.powerSystem.currentGravitySpeed).ToString(), ui.spdLabel.text);
        Assert.Equal(Mathf.RoundToInt(plane.planeTrans.position.y).ToString(), ui.altLabel.text);

        gestures.SendMessage("OnSwipe", new SwipeGesture { Direction = FingerGestures.SwipeDirection.UpperLeftDiagonal });
        gestures.SendMessage("OnSwipe", new SwipeGesture { Direction = FingerGestures.SwipeDirection.Up });
        ui.PressSpeedUp();
        ui.ReleaseSpeedUp();
        Object.Destroy(ui.gameObject);
        Frames(1);
        gestures.SendMessage("OnSwipe", new SwipeGesture { Direction = FingerGestures.SwipeDirection.Down });

        Assert.Equal(new[] { "RollLeft", "Climbout", "UpSpeed True", "UpSpeed False" }, heard);
    }

    [Fact]
    public void DoubleTapInTheAreaTogglesTheCloseUpCameraAndPage()
    {
        typeof(TutorialMgr).GetField("_inst", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        Host.Scenes.Place<Camera>("UICamera", c => c.orthographic = true).gameObject.AddComponent<UICamera>();
        FingerRect area = Host.Scenes.Place<FingerRect>("Area", r => r.size = new Vector2(1f, 1f));
        Camera camera3d = new GameObject("Camera3D").AddComponent<Camera>();
        CameraCloseUp closeUp = Host.Scenes.Place<CameraCloseUp>("CloseUp", c => { c.fingerRect = area; c.camera3d = camera3d; });
        ExtFingerGestures gestures = Host.Scenes.Place<ExtFingerGestures>("Gestures", null);
        PageController pages = MonoSingleton<PageController>.inst;
        pages.ShowBasePage("MainPage");
        Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);

        gestures.SendMessage("OnDoubleTap", new TapGesture { StartPosition = Vector2.zero });
        Assert.False(closeUp.IsCloseUp);
        gestures.SendMessage("OnDoubleTap", new TapGesture { StartPosition = centre });
        Assert.True(closeUp.IsCloseUp);
        Assert.True(pages.IsCloseUpPageActive);
        Frames(40);
        Assert.Equal(new Vector3(0f, 0f, 110f), camera3d.transform.localPosition);
        Assert.Equal(1, PlayerPrefs.GetInt("LocalUserProfile_DoubleClickSwitchCloseUp"));

        gestures.SendMessage("OnDoubleTap", new TapGesture { StartPosition = centre });
        Assert.False(closeUp.IsCloseUp);
        Assert.True(pages.IsMainPageActive);
    }

    [Fact]
    public void MenuPlaneCarriesTheActiveMissilesAndSwitchesThemOnRequest()
    {
        MissileRecordMgr.Inst.LoadWeapon("{\"Missile\": {\"active\": \"LRDM\", \"amount\": {\"LRDM\": 4}}}");
        MissileGrRecordMgr.Inst.LoadWeapon("{\"MissileGr\": {\"active\": \"STGM\", \"amount\": {\"STGM\": 2}}}");
        GameObject plane = new GameObject("MenuPlane");
        plane.transform.localScale = new Vector3(2f, 2f, 2f);
        foreach (string slot in new[] { "ML0", "MR0", "ML1", "MR1" }) new GameObject(slot).transform.SetParent(plane.transform, false);
        ChangeMissileInMenu missiles = plane.AddComponent<ChangeMissileInMenu>();
        try
        {
            missiles.Init("F-16");
            Transform left = plane.transform.Find("ML0");
            Assert.Equal("LRDM(Clone)", left.GetChild(0).name);
            Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), left.GetChild(0).localScale);
            Assert.Equal("STGM(Clone)", plane.transform.Find("MR1").GetChild(0).name);
            Assert.Equal(10, left.GetChild(0).gameObject.layer);

            Messenger<string>.Broadcast("SwitchMissileInMenu", "STDM");
            Assert.False(left.Find("LRDM(Clone)").gameObject.activeSelf);
            Assert.True(left.Find("STDM(Clone)").gameObject.activeSelf);
        }
        finally
        {
            MissileRecordMgr.Inst.LoadWeapon(null);
            MissileGrRecordMgr.Inst.LoadWeapon(null);
        }

        MissileModelManager models = plane.AddComponent<MissileModelManager>();
        models.missileModels = new[] { new GameObject("LRDM"), new GameObject("STDM") };
        models.SetMissileModel("STDM");
        Assert.False(models.missileModels[0].activeSelf);
        models.MissileModelVisible = false;
        Assert.False(models.missileModels[1].activeSelf);
    }
}
