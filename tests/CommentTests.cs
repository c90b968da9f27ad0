/*
 * Checks the comment prompt after a round. A best score of 120 is stored, and the first death by
 * the rival brings up the prompt. Clicking its comment button raises the stored score and closes
 * the prompt. A second death in the same run then shows only the kill game-over panel.
 */
using lygame;
using Xunit;

/// <summary>
/// The comment prompt after a round, shown once; a comment adds 50 to the best score.
/// </summary>
public class CommentTests
{
    [Fact]
    public void Comment_prompt_shows_once_and_a_comment_adds_fifty()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        LyGameRank.submitRankScore("yjcc", "120", code => { });
        Play.StartRound();
        DeathTests.DieByRival();
        Assert.Contains("== PingLunPanel", Play.Screen);

        Play.Click("PingLunPanel/imgBg/btnPingLun");
        // The 120 stored before the round plus the 50 for commenting gives 170.
        Assert.Equal("170", LyGameRank.getSelfRankScore("yjcc", "all"));
        Assert.DoesNotContain("== PingLunPanel", Play.Screen);

        Play.Click("KillGameOverPanel/imgBg/btnBack");
        Play.StartRound();
        DeathTests.DieByRival();
        Assert.Contains("== KillGameOverPanel", Play.Screen);
        Assert.DoesNotContain("== PingLunPanel", Play.Screen);
    }
}
