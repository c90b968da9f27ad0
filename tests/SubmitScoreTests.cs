using lygame;
using Xunit;

/// <summary>
/// Rule: the score submitted by the results screen (GameOverPanel) is the stored score plus the
/// round bonus, a negative bonus counting as 0 (the death screen's submission: DeathTests).
/// </summary>
public class SubmitScoreTests
{
    private static string Stored => LyGameRank.getSelfRankScore("yjcc", "all");

    private static void EndRoundNow()
    {
        MessageDispatcher.SendMessage("BrawlModeEntityState_EndGameMode", 0f);
        Play.Wait(0.1f);
    }

    [Fact]
    public void Round_end_adds_the_bonus_and_never_a_negative_one()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        LyGameRank.submitRankScore("yjcc", "100", code => { });
        Play.StartRound();
        Play.Runtime.PlayerHeadSheepActorEntity.FlockNum = 20;
        EndRoundNow();
        Assert.Equal(5, Play.Runtime.PlayerInGameRankInfo.RankBonusScore);
        Assert.Equal("105", Stored);
        Play.Click("PingLunPanel/imgBg/btnClose");

        Play.Click("GameOverPanel/imgBg/btnGrid/btnAgain");
        Play.Wait(3.1f);
        EndRoundNow();
        Assert.Equal(10, Play.Runtime.PlayerInGameRankInfo.RankNum);
        Assert.Contains("rows/gameOverMe/txtBonus: 0", Play.Screen);
        Assert.Equal("105", Stored);
    }
}
