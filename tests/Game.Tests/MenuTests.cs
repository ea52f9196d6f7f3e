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
}
