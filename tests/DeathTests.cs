using lygame;
using UnityEngine;
using Xunit;

/// <summary>
/// The round ends by the player's death (killer, my rank and bonus, the stored score
/// submitted with the last place's negative bonus counted as 0, again, again through a video, back).
/// </summary>
public class DeathTests
{
    /// <summary>Puts the first rival, with a larger flock, on the player and lets it convert the player.</summary>
    public static HeadSheepActorEntity DieByRival(int rivalFlock = 30)
    {
        HeadSheepActorEntity rival = Play.Runtime.OtherHeadSheepActorEntities[0];
        rival.FlockNum = rivalFlock;
        rival.transform.position = Play.Runtime.PlayerHeadSheepActorEntity.transform.position;
        Play.Wait(0.2f);
        return rival;
    }

    [Fact]
    public void Death_shows_the_killer_and_offers_again_video_and_back()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        LyAds.setAdReady("game_reborn", true);
        LyAds.setAdReady("finish_people_size", true);
        LyGameRank.submitRankScore("yjcc", "100", code => { });
        Play.StartRound();

        HeadSheepActorEntity rival = DieByRival();
        string screen = Play.Screen;
        Assert.Contains("killer/txtEnemyName: " + rival.SheepName, screen);
        Assert.Contains("killer/txtPersonNum: x31", screen);
        Assert.Contains("me/imgRankBg/txtRank: 10", screen);
        Assert.Contains("me/txtBonus: 0", screen);
        string head = Play.Runtime.PlayerInGameRankInfo.KillerRankInfo.Sex ? "manHead" : "womanHead";
        Assert.Equal(head, Object.FindObjectOfType<KillGameOverPanel>().imgHead.overrideSprite.name);
        Assert.Equal("100", LyGameRank.getSelfRankScore("yjcc", "all"));
        Play.Click("PingLunPanel/imgBg/btnClose");

        Play.Click("KillGameOverPanel/imgBg/btnGrid/btnPerfectAgain");
        Play.Wait(3.1f);
        Assert.Contains("== PlayingPanel", Play.Screen);
        Assert.Equal(10, Play.Runtime.PlayerHeadSheepActorEntity.FlockNum);

        DieByRival(50);
        Play.Click("KillGameOverPanel/imgBg/btnGrid/btnAgain");
        Assert.Contains("== LoadingPanel", Play.Screen);
        Play.Wait(3.1f);
        Assert.Contains("== PlayingPanel", Play.Screen);
        Assert.Equal(0, Play.Runtime.PlayerHeadSheepActorEntity.FlockNum);

        DieByRival();
        Play.Click("KillGameOverPanel/imgBg/btnBack");
        Assert.StartsWith("== MainPanel", Play.Screen);
        Assert.DoesNotContain("GameOverPanel", Play.Screen);
    }
}
