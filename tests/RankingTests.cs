using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The ranking rules of RuntimeData: in the round, flock size first and then death order (the
/// living ahead, later deaths higher); at the end, flock plus the bonus of the place, a negative
/// bonus shown and submitted as 0.
/// </summary>
public class RankingTests
{
    [Fact]
    public void Ranking_orders_by_flock_then_puts_the_dead_below_in_reverse_death_order()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        List<HeadSheepActorEntity> r = Arrange(20, 30, 50, 10, 8, 2, 0, 0, 0, 0);
        Kill(r[2], r[3]);
        Kill(r[2], r[4]);
        Play.Wait(1f);

        HeadSheepActorEntity me = Play.Runtime.PlayerHeadSheepActorEntity;
        HeadSheepActorEntity[] expected = { r[1], r[0], me, r[2], r[5], r[6], r[7], r[8], r[4], r[3] };
        Assert.Equal(expected, Play.Runtime.SortedRankInfoList.Select(i => i.PlayerEntity));
        Assert.Equal(Enumerable.Range(1, 10), Play.Runtime.SortedRankInfoList.Select(i => i.RankNum));
        Assert.Equal("x50", Seen.Text("PlayingPanel/imgAllPlayerInfo/top1/txtNum"));
        Assert.Equal(r[0].SheepName, Seen.Text("PlayingPanel/imgAllPlayerInfo/top2/txtName"));
        Assert.Equal("3th", Seen.Text("PlayingPanel/imgMyInfo/txtMyRank"));
        Assert.Equal("x20", Seen.Text("PlayingPanel/imgMyInfo/txtMyPersonNum"));
    }

    [Fact]
    public void Final_score_adds_the_place_bonus_and_never_lowers_the_best_score()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        lygame.LyGameRank.submitRankScore("yjcc", "50", code => { });
        List<HeadSheepActorEntity> r = Arrange(0, 2, 4, 6, 8, 10, 12, 14, 16, 1);
        Kill(r[0], r[8]);
        MessageDispatcher.SendMessage("BrawlModeEntityState_EndGameMode", 0f);
        Play.Wait(0.1f);

        int[] scores = { 16 + 5, 14 + 4, 12 + 3, 10 + 2, 8 + 2, 6 + 1, 4 + 1, 3 + 0, 0 - 1, 1 - 2 };
        Assert.Equal(scores, Play.Runtime.SortedRankInfoList.Select(i => i.RankScore));
        Assert.Equal(9, Play.Runtime.PlayerInGameRankInfo.RankNum);
        Assert.Equal("5", Seen.Text("GameOverPanel/imgBg/rows/gameOverFirst/txtBonus"));
        Assert.Equal("0", Seen.Text("GameOverPanel/imgBg/rows/gameOverMe/txtBonus"));
        Assert.Contains("gameOverOther/txtBonus: 0", Play.Screen.Split('\n').Last(l => l.Contains("txtBonus")));
        Assert.Equal("50", lygame.LyGameRank.getSelfRankScore("yjcc", "all"));
    }

    /// <summary>
    /// Starts a round, gives the player and the nine rivals these flock sizes (player first) and
    /// parks them far apart so that only the test's meetings count; answers the rivals.
    /// </summary>
    private static List<HeadSheepActorEntity> Arrange(params int[] flocks)
    {
        Play.Start();
        Play.StartRound();
        List<HeadSheepActorEntity> leaders = new List<HeadSheepActorEntity> { Play.Runtime.PlayerHeadSheepActorEntity };
        leaders.AddRange(Play.Runtime.OtherHeadSheepActorEntities);
        for (int i = 0; i < leaders.Count; i++)
        {
            leaders[i].FlockNum = flocks[i];
            leaders[i].transform.position = new Vector3(300 + 40 * i, 0, 300);
        }
        return leaders.Skip(1).ToList();
    }

    /// <summary>Lets the larger flock's leader meet the smaller one.</summary>
    private static void Kill(HeadSheepActorEntity killer, HeadSheepActorEntity victim)
    {
        victim.transform.position = killer.transform.position;
        Play.Wait(0.1f);
        Assert.True(victim.IsDie);
    }
}
