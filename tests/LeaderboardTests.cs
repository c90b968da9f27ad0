/*
 * Opens the rank panel twice in one run. The first time only a default user is set and no score
 * exists. It then shows that user's name and head, rank "...", score 0, placeholder podium names
 * and scores, and no rows under grids. The second time four entries are added and 200 is
 * submitted. It then shows the player's rank, the top three on the podium and the remaining entry
 * in a row.
 */
using lygame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The leaderboard, empty (rank "...", score 0, placeholders) and filled (my rank, top
/// three, rows for the rest).
/// </summary>
public class LeaderboardTests
{
    [Fact]
    public void Leaderboard_shows_me_the_top_three_and_the_rest()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        // The default user's name and head are what the panel's own row and head image show when
        // nothing has been submitted.
        LyGameRank.setDefaultUserInfo("yjcc", new GameUserInfo { user_name = "Me", sex = 1, head_id = "manHead" });
        Play.Click("MainPanel/btnRank");
        // The screen is read only after this 0.6 s wait, on both openings.
        Play.Wait(0.6f);
        string screen = Play.Screen;
        Assert.Contains("imgMe/txtMyName: Me", screen);
        Assert.Contains("imgMe/txtMyRank: ...", screen);
        Assert.Contains("imgMe/txtMyScore: 0", screen);
        Assert.Contains("podium/first/txtName: 我的名字厉害0", screen);
        Assert.Contains("podium/third/txtScore: 11", screen);
        Assert.DoesNotContain("grids/", screen);
        RankPanel panel = Object.FindObjectOfType<RankPanel>();
        Assert.Equal("manHead", panel.imgHead.overrideSprite.name);
        Play.Click("RankPanel/btnClose");

        LyGameRank.putRankEntry("yjcc", "Ann", "500", "womanHead");
        LyGameRank.putRankEntry("yjcc", "Ben", "400", "manHead");
        LyGameRank.putRankEntry("yjcc", "Cat", "300", "manHead");
        LyGameRank.putRankEntry("yjcc", "Dan", "100", "manHead");
        // Scores of 500, 400, 300, 200 (the player's) and 100 put the player fourth. Ann, Ben and
        // Cat take the podium, and Dan, at 100, is the one entry left for a row.
        LyGameRank.submitRankScore("yjcc", "200", code => { });
        Play.Click("MainPanel/btnRank");
        Play.Wait(0.6f);
        screen = Play.Screen;
        Assert.Contains("imgMe/txtMyRank: 4", screen);
        Assert.Contains("imgMe/txtMyScore: 200", screen);
        Assert.Contains("podium/first/txtName: Ann", screen);
        Assert.Contains("podium/first/txtScore: 500", screen);
        Assert.Contains("podium/third/txtName: Cat", screen);
        // The first podium head comes from Ann's entry, womanHead, not from the default user's
        // manHead.
        Assert.Equal("womanHead", panel.transform.Find("podium/first/imgHead").GetComponent<Image>().overrideSprite.name);
        // Carriage returns are stripped so the match does not depend on line endings. The trailing
        // newline keeps rank 4 from matching a longer number such as 40.
        Assert.Contains("/txtRank: 4\n", screen.Replace("\r", ""));
        Assert.Contains("/txtName: Dan", screen);
        Assert.Contains("/txtScore: 100", screen);
    }
}
