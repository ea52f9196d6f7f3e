/*
 * Covers menu-side behaviour driven through the engine host. The cut-scene test plays movie clips
 * on the movie camera in turn, hands control back to the main camera, and fires MovieEnd only
 * after that. The HUD test shows speed and height, and turns swipes into aerobatic and speed-up
 * messages. A double tap in the centre area toggles the close-up camera and page. The menu plane
 * mounts the player's active missiles and swaps them when a broadcast asks. Each test collects its
 * results through Messenger listeners or scene lookups and then asserts on the state those
 * produce.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void CutSceneCameraPlaysItsClipsInOrderOnTheMovieCameraThenEnds()
    {
        // The main camera stays enabled, and the movie camera starts disabled, so the test can see
        // the player switch between them.
        Camera main = Host.Scenes.Place<Camera>("Main", null);
        Camera movie = Host.Scenes.Place<Camera>("Movie", c => c.enabled = false);
        // CameraManager is wired to both cameras here, because MovieAnimationPlayer.Init reaches
        // the movie camera through it.
        Host.Scenes.Place<CameraManager>("Cameras", c => { c.mainCamera = main; c.movieCamera = movie; });
        Transform spot = new GameObject("Spot").transform;
        bool ended = false;
        // Records whether MovieEnd has been broadcast, so the test can show it fires only after
        // the camera handover.
        Messenger.AddListener("MovieEnd", () => ended = true);

        // Two clips queue in order: the type1 clip plays first and the none clip plays last; Init
        // returns true when the list is accepted.
        Assert.True(MovieAnimationPlayer.inst.Init(new[] { new MovieInfo(spot, MovieType.type1), new MovieInfo(spot, MovieType.none) }));

        // The player attaches an Animation to the movie camera, so the clip state is read from
        // that component.
        Animation clips = movie.GetComponent<Animation>();
        Assert.True(clips.IsPlaying("type1"));
        Assert.True(movie.enabled);
        // While a clip plays, the movie camera is parented to the MovieInfo transform.
        Assert.Equal(spot, movie.transform.parent);
        Assert.True(MissionStateMachine.Inst.isInMovie);
        // By the time the last clip (none) is playing, the cameras have already swapped back, but
        // MovieEnd has not yet been sent.
        Assert.True(Engine.RunUntil(() => clips.IsPlaying("none"), 60));
        Assert.False(movie.enabled);
        Assert.True(main.enabled);
        Assert.False(ended);
        // MovieEnd arrives later, once the sequence is finished, and by then the camera has been
        // unparented and the movie flag cleared.
        Assert.True(Engine.RunUntil(() => ended, 60));
        Assert.Null(movie.transform.parent);
        Assert.False(MissionStateMachine.Inst.isInMovie);
        // Started again while its Animation is still on the camera, it plays the new clips on a fresh one.
        MovieAnimationPlayer.inst.Init(new[] { new MovieInfo(spot, MovieType.type1) });
        // The second Init follows straight after the first, without waiting for its clip to end.
        MovieAnimationPlayer.inst.Init(new[] { new MovieInfo(spot, MovieType.type2) });
        Frames(1);
        Assert.True(movie.GetComponent<Animation>().IsPlaying("type2"));

        // A cut scene of the object's own clips plays them all each time it is started.
        Animation intro = new GameObject("Intro").AddComponent<Animation>();
        intro.AddClip(new AnimationClip(), "first");
        intro.AddClip(new AnimationClip(), "second");
        // MovieAnimationEvent plays the clips of the Animation on its own object, and it needs no
        // MovieInfo list.
        MovieAnimationEvent events = intro.gameObject.AddComponent<MovieAnimationEvent>();
        int ends = 0;
        Messenger.AddListener("MovieEnd", () => ends++);
        // Two runs check that a second Init replays both clips and sends MovieEnd again; after run
        // 1 ends is 1, and after run 2 it is 2.
        for (int run = 1; run <= 2; run++)
        {
            events.Init();
            Assert.True(Engine.RunUntil(() => intro.IsPlaying("second"), 60));
            Assert.True(Engine.RunUntil(() => ends == run, 60));
        }
    }

    [Fact]
    public void FlightHudShowsSpeedAndHeightAndTurnsSwipesOffItsControlsIntoAerobatics()
    {
        // The flight scene supplies the plane, the HUD and the gesture receiver that the test
        // looks up below.
        Engine.LoadScene("Level4");
        FlyController plane = Object.FindObjectOfType<FlyController>();
        SimpleUI ui = Object.FindObjectOfType<SimpleUI>();
        ExtFingerGestures gestures = Object.FindObjectOfType<ExtFingerGestures>();
        // This is the SpeedUp button's screen position as the HUD camera projects it, so a swipe
        // can start on the control.
        Vector2 onSpeedUp = MonoBehaviourSingleton<CameraManager>.inst.HUDCamera.WorldToScreenPoint(GameObject.Find("SpeedUp").transform.position);
        System.Collections.Generic.List<string> heard = new System.Collections.Generic.List<string>();
        Messenger<AerobaticType>.AddListener("StartAerobatic", a => heard.Add(a.ToString()));
        Messenger<bool>.AddListener("UpSpeedAction", on => heard.Add("UpSpeed " + on));
        // Two frames give the HUD time to write its labels before they are read.
        Frames(2);

        // The speed label shows the plane's speed plus its gravity speed, rounded to a whole
        // number.
        Assert.Equal(Mathf.RoundToInt(plane.powerSystem.currentSpeed + plane.powerSystem.currentGravitySpeed).ToString(), ui.spdLabel.text);
        Assert.Equal(Mathf.RoundToInt(plane.planeTrans.position.y).ToString(), ui.altLabel.text);

        // This swipe starts on the SpeedUp control, so it must not produce an aerobatic; the
        // expected list has nothing for it.
        gestures.SendMessage("OnSwipe", new SwipeGesture { StartPosition = onSpeedUp, Direction = FingerGestures.SwipeDirection.Right });
        gestures.SendMessage("OnSwipe", new SwipeGesture { Direction = FingerGestures.SwipeDirection.UpperLeftDiagonal });
        gestures.SendMessage("OnSwipe", new SwipeGesture { Direction = FingerGestures.SwipeDirection.Up });
        ui.PressSpeedUp();
        ui.ReleaseSpeedUp();
        // Once the HUD is destroyed, the Down swipe that follows adds nothing to the heard list.
        Object.Destroy(ui.gameObject);
        Frames(1);
        gestures.SendMessage("OnSwipe", new SwipeGesture { Direction = FingerGestures.SwipeDirection.Down });

        // Order matters: UpperLeftDiagonal gives RollLeft, Up gives Climbout, and then the press
        // and release of SpeedUp give True and False.
        Assert.Equal(new[] { "RollLeft", "Climbout", "UpSpeed True", "UpSpeed False" }, heard);
    }

    [Fact]
    public void DoubleTapInTheAreaTogglesTheCloseUpCameraAndPage()
    {
        // Clears the static TutorialMgr instance through reflection, so the scene load builds a
        // fresh tutorial rather than reusing one left by an earlier test.
        typeof(TutorialMgr).GetField("_inst", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        Engine.LoadScene("Level2");
        Frames(1);
        CameraCloseUp closeUp = MonoSingleton<CameraCloseUp>.inst;
        ExtFingerGestures gestures = Object.FindObjectOfType<ExtFingerGestures>();
        PageController pages = MonoSingleton<PageController>.inst;
        Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);

        // A double tap at the screen corner lies outside the toggle area, so close-up stays off.
        gestures.SendMessage("OnDoubleTap", new TapGesture { StartPosition = Vector2.zero });
        Assert.False(closeUp.IsCloseUp);
        gestures.SendMessage("OnDoubleTap", new TapGesture { StartPosition = centre });
        Assert.True(closeUp.IsCloseUp);
        Assert.True(pages.IsCloseUpPageActive);
        // Forty frames let the close-up camera settle at its resting local position.
        Frames(40);
        Assert.Equal(new Vector3(0f, 0f, 110f), closeUp.camera3d.transform.localPosition);
        // The first successful double tap records a profile flag in PlayerPrefs.
        Assert.Equal(1, PlayerPrefs.GetInt("LocalUserProfile_DoubleClickSwitchCloseUp"));

        // A second double tap in the same area toggles back to the main page.
        gestures.SendMessage("OnDoubleTap", new TapGesture { StartPosition = centre });
        Assert.False(closeUp.IsCloseUp);
        Assert.True(pages.IsMainPageActive);
    }

    [Fact]
    public void MenuPlaneCarriesTheActiveMissilesAndSwitchesThemOnRequest()
    {
        // The JSON gives the active missile LRDM (4 held) for the Missile slot and STGM (2 held)
        // for the MissileGr slot.
        UserProfile.inst.OwnerPlanes = "[\"F-16\"]";
        UserProfile.inst.MissileGr = "{\"Missile\": {\"active\": \"LRDM\", \"amount\": {\"LRDM\": 4}}, \"MissileGr\": {\"active\": \"STGM\", \"amount\": {\"STGM\": 2}}}";
        Engine.LoadScene("Level2");
        Transform plane = GameObject.Find("MenuPlane").transform;
        Transform left = plane.Find("ML0");
        // Mount ML0 carries the Missile slot's LRDM and MR1 carries the STGM; each spawned model
        // is an instance named with the "(Clone)" suffix.
        Assert.Equal("LRDM(Clone)", left.GetChild(0).name);
        Assert.Equal("STGM(Clone)", plane.Find("MR1").GetChild(0).name);
        Assert.Equal(10, left.GetChild(0).gameObject.layer);

        // The plane is scaled by 2 so the test can check that a swapped-in model compensates:
        // local scale 0.5 × parent 2 = world size 1.
        plane.localScale = new Vector3(2f, 2f, 2f);
        Messenger<string>.Broadcast("SwitchMissileInMenu", "STDM");
        // Switching deactivates the old model and activates the new one, rather than destroying
        // the old one.
        Assert.False(left.Find("LRDM(Clone)").gameObject.activeSelf);
        Assert.True(left.Find("STDM(Clone)").gameObject.activeSelf);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), left.Find("STDM(Clone)").localScale);

        MissileModelManager models = plane.GetComponent<MissileModelManager>();
        // missileModels is a separate list from the mounted clones; after the switch, LRDM is its
        // only active entry.
        Assert.Equal(new[] { "LRDM" }, System.Array.ConvertAll(System.Array.FindAll(models.missileModels, m => m.activeSelf), m => m.name));
        models.MissileModelVisible = false;
        Assert.DoesNotContain(models.missileModels, m => m.activeSelf);
    }
}
