/*
 * Covers the main menu and the start hint panel. The first test stores a best score and registers
 * one promoted app before starting. It then checks the leader on the menu: the current skin, at
 * the birth point, with the X-ray camera aimed at it. It also checks the best-score text and the
 * six buttons, and that clicking the app opens it once and drops its button once it is no longer
 * registered. The second test walks the hint panel: closing it, video clicks with no ad ready, and
 * a ready ad starting the round.
 */
using System;
using System.IO;
using lygame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu (its leader, best score, buttons and promoted apps) and starting a round
/// through the hint panel and its video.
/// </summary>
public class MenuTests
{
    [Fact]
    public void Main_menu_shows_the_leader_best_score_buttons_and_promoted_app()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        // Both the score and the app are put in place before Play.Start, so they already exist
        // when the menu is first shown.
        LyGameRank.submitRankScore("yjcc", "120", code => { });
        PromotedApp app = new PromotedApp();
        LyGames.promoteApps["1"] = app;
        Play.Start();

        // The menu's leader is found as the HeadSheepActorEntity on the camera rig's anchor.
        HeadSheepActorEntity leader = CameraCtrl.Instance.Anchor.GetComponent<HeadSheepActorEntity>();
        Assert.Equal(GameKernel.GetDataCenter().SkinData.CurSkinId, leader.ObjectData.ID);
        Assert.Equal(GameObject.FindGameObjectWithTag("BirthPoint").transform.position, leader.transform.position);
        Assert.Same(leader.transform, Camera.main.GetComponent<XrayCamera>().target);
        Assert.Equal("120", Seen.Text("MainPanel/Image/txtMaxScore"));
        foreach (string button in new[] { "btnSet", "btnRank", "btnHelp", "btnSkin", "btnPlayGame", "promoButton_1" })
        {
            Assert.Contains("[MainPanel/" + button + "]", Play.Screen);
        }
        // Only key "1" is registered, so no second promotion button may appear.
        Assert.DoesNotContain("promoButton_2", Play.Screen);
        Assert.Equal(64, GameObject.Find("promoButton_1").GetComponent<Image>().sprite.texture.width);

        // The app is unregistered before its button is clicked. The click must still reach open
        // exactly once, and the button must be gone afterwards.
        LyGames.promoteApps.Remove("1");
        Play.Click("MainPanel/promoButton_1");
        Assert.Equal(1, app.Opened);
        Assert.DoesNotContain("promoButton_1", Play.Screen);
    }

    [Fact]
    public void Ready_start_ad_offers_the_hint_panel_whose_rewarded_video_gives_ten_sheep()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        LyAds.setAdReady("start_people_size", true);
        Play.Start();
        Play.Click("MainPanel/btnPlayGame");
        Assert.Equal(new[] { "MainPanel", "GameStartPanel" }, Seen.Forms());
        Assert.Contains("[GameStartPanel/btnPlay]", Play.Screen);
        Play.Click("GameStartPanel/btnClose");
        Assert.Equal(new[] { "MainPanel" }, Seen.Forms());

        Play.Click("MainPanel/btnPlayGame");
        // The ad is made unready after the panel is open, so the two video clicks find no ad. The
        // panel stays up and the last toast holds the no-video message.
        LyAds.setAdReady("start_people_size", false);
        Play.Click("GameStartPanel/btnVideo");
        Play.Click("GameStartPanel/btnVideo");
        Assert.Equal(new[] { "MainPanel", "GameStartPanel" }, Seen.Forms());
        Assert.Equal("暂无视频广告，请稍后再试", LyGames.lastToast);
        LyAds.setAdReady("start_people_size", true);
        // With the ad ready again, one click plays the video and starts the round. PlayingPanel
        // replaces both forms, the flock starts at 10, and IsLookAd is back to false.
        Play.Click("GameStartPanel/btnVideo");
        Play.Wait(0.1f);
        Assert.Equal(new[] { "PlayingPanel" }, Seen.Forms());
        Assert.Equal(10, Play.Runtime.PlayerHeadSheepActorEntity.FlockNum);
        Assert.False(Play.Runtime.IsLookAd);
    }

    /// <summary>A promoted app with the manHead icon that counts how often it is opened.</summary>
    private sealed class PromotedApp : IPromoteAppData
    {
        /// <summary>
        /// Counts calls to open; the first test expects exactly one.
        /// </summary>
        public int Opened;

        public string getIconPath()
        {
            // The icon is the manHead image under the test's base directory, so the menu loads a
            // real file for the button's sprite.
            return Path.Combine(AppContext.BaseDirectory, "Resources/Prefabs/UI/Icon/manHead.png");
        }

        public bool open()
        {
            Opened++;
            return true;
        }
    }
}
