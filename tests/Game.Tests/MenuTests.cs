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
}
