/*
 * Drives the skin panel from the main menu through the SDK's goods and rank score calls, then
 * checks the data center's current skin, the leader objects in the scene and the panel's screen
 * text. Owned wraps the goods lookup, and AssertLeader checks where the equipped leader stands and
 * whether the camera follows it. Each test starts its own game, and its steps build on one
 * another: a token or an ad readiness flag set early decides what a later click may do.
 */
using lygame;
using UnityEngine;
using Xunit;

/// <summary>
/// An owned skin is equipped and its leader stands at BirthPoint, and the skin rules: a
/// token per 50 best-score points counted once (SkinPanel.Init), unlocking with a token, with a
/// rewarded video, and without one.
/// </summary>
public class SkinTests
{
    /// <summary>
    /// Reads the SDK goods count for the skin id, with 0 as the default when nothing is stored.
    /// </summary>
    private static int Owned(int skin) => LyGameRank.getSelfGoods("yjcc", skin, 0);

    /// <summary>
    /// FindObjectOfType returns the first live object of T, so this expects a single leader of that
    /// skin in the scene.
    /// </summary>
    private static void AssertLeader<T>() where T : HeadSheepActorEntity
    {
        T leader = Object.FindObjectOfType<T>();
        Assert.Equal(GameObject.FindGameObjectWithTag("BirthPoint").transform.position, leader.transform.position);
        // The leader must also be the camera anchor, not just stand at the birth point.
        Assert.Same(leader.transform, CameraCtrl.Instance.Anchor);
    }

    [Fact]
    public void Owned_skin_is_equipped_and_its_leader_swapped_in()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        // Skin 2002 is granted before the panel opens, so it appears as owned.
        LyGameRank.setSelfGoods("yjcc", 2002, 1);
        Play.Click("MainPanel/btnSkin");
        Play.Click("SkinPanel/imgBg/skins/skin2002");

        Assert.Equal(2002, GameKernel.GetDataCenter().SkinData.CurSkinId);
        AssertLeader<SkinPeople2002Entity>();
        // The replaced 2001 leader is expected to be moved out to (1000, 1000, 1000) rather than
        // removed.
        Assert.Equal(new Vector3(1000, 1000, 1000), Object.FindObjectOfType<SkinPeople2001Entity>().transform.position);
        // An owned skin shows no free-unlock button.
        Assert.DoesNotContain("btnGrids/btnFree", Play.Screen);
        Play.Click("SkinPanel/btnClose");
        Play.StartRound();
        Assert.IsType<SkinPeople2002Entity>(Play.Runtime.PlayerHeadSheepActorEntity);
    }

    [Fact]
    public void Tokens_come_one_per_fifty_points_and_only_once()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        // Each row is a stored score, the token count, the bar text and the fill. For 260: 260/50
        // floors to 5 tokens, and the bar runs to the next multiple of 50, 300, with 260/300 ≈
        // 0.87. Repeating 260 leaves the count at 5, not 10. At 310 the count is 6 and the fill is
        // 310/350 ≈ 0.89.
        foreach ((string score, string count, string bar, string fill) in new[]
        {
            ("40", "0次", "40/50", "0.80"), ("260", "5次", "260/300", "0.87"),
            ("260", "5次", "260/300", "0.87"), ("310", "6次", "310/350", "0.89")
        })
        {
            LyGameRank.submitRankScore("yjcc", score, code => { });
            Play.Click("MainPanel/btnSkin");
            string screen = Play.Screen;
            Assert.Contains("imgBg/txtCount: " + count, screen);
            Assert.Contains("imgBg/txtScore: " + bar, screen);
            Assert.Contains("imgBg/imgSld: filled " + fill, screen);
            // The panel is closed so that each row reopens it and recounts.
            Play.Click("SkinPanel/btnClose");
        }
    }

    [Fact]
    public void Locked_skin_unlocks_with_a_token_or_a_rewarded_video_only()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        // A score of 70 earns exactly one token, since 70/50 floors to 1.
        LyGameRank.submitRankScore("yjcc", "70", code => { });
        Play.Click("MainPanel/btnSkin");
        Play.Click("SkinPanel/imgBg/skins/skin2003");
        // Line ends are normalised so the newline can anchor the entry; no "(cannot be pressed)"
        // suffix means btnFree is enabled.
        Assert.Contains("[SkinPanel/imgBg/btnGrids/btnFree]\n", Play.Screen.Replace("\r", ""));
        Assert.DoesNotContain("btnNow", Play.Screen);
        Play.Click("SkinPanel/imgBg/btnGrids/btnFree");
        // Using the token makes 2003 owned and leaves goods 3000 at 0.
        Assert.Equal((1, 0), (Owned(2003), Owned(3000)));
        Assert.Contains("txtCount: 0次", Play.Screen);
        Assert.Equal(2003, GameKernel.GetDataCenter().SkinData.CurSkinId);
        AssertLeader<SkinPeople2003Entity>();

        // With no token left and no ad ready, btnFree is disabled and btnNow changes nothing.
        LyAds.setAdReady("skin_unlock", false);
        Play.Click("SkinPanel/imgBg/skins/skin2004");
        Assert.Contains("btnFree] (cannot be pressed)", Play.Screen);
        Play.Click("SkinPanel/imgBg/btnGrids/btnNow");
        Assert.Equal(0, Owned(2004));
        Assert.Equal(2003, GameKernel.GetDataCenter().SkinData.CurSkinId);

        // Once the ad is ready, btnNow unlocks 2004, equips it and hides its lock icon.
        LyAds.setAdReady("skin_unlock", true);
        Play.Click("SkinPanel/imgBg/btnGrids/btnNow");
        Assert.Equal(1, Owned(2004));
        AssertLeader<SkinPeople2004Entity>();
        Assert.False(Object.FindObjectOfType<SkinPanel>().transform.Find("imgBg/skins/skin2004/imgLock").gameObject.activeSelf);
    }
}
