using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
    [Fact]
    public void FightClockCountsDownWholeSecondsPausesInAMovieAndTimesOut()
    {
        BattleManager battle = Host.Scenes.Place<BattleManager>("BattleManager", null);
        FightTimeMgr clock = FightTimeMgr.Inst;
        clock.Timing(3);
        Assert.Equal(3f, clock.DisplayTime);

        Engine.RunUntil(() => Time.time >= 1.5f, 100);
        Assert.Equal(2f, clock.DisplayTime);
        battle.isInMovie = true;
        Engine.RunUntil(() => Time.time >= 3.5f, 100);
        Assert.Equal(1f, clock.GameTime);
        battle.isInMovie = false;
        Engine.RunUntil(() => Time.time >= 4.5f, 100);
        Assert.False(clock.IsTimeOut());
        Engine.RunUntil(() => Time.time >= 5.5f, 100);
        Assert.True(clock.IsTimeOut());
        Assert.Equal(0f, clock.DisplayTime);
    }
}

public class ProfileTests : GameTest
{
    [Theory]
    [InlineData(150, 0, true)]
    [InlineData(150, 120, true)]
    [InlineData(150, 140, false)]
    [InlineData(250, 0, false)]
    public void GiftShowsInsideItsWindowUntilReceivedThere(double now, double received, bool visible)
    {
        GiftDataManager gifts = DataMgrSingleton<GiftDataManager>.Inst;
        gifts.Init(MiniJSON.Json.Deserialize("{\"GiftAStartTime\":130,\"GiftAExpireTime\":200,\"GiftBStartTime\":0,\"GiftBExpireTime\":0}"));
        MonoBehaviourSingleton<TimeManager>.inst.ResetServerTime(now);
        UserProfile.inst.ReceiveGiftATime = received;
        Assert.Equal(visible, gifts.GiftAVisible);
    }
}
