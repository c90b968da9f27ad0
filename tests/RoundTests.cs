/*
 * Drives whole rounds through the game and reads back the HUD. Each test starts a round in its own
 * context. It then moves leaders or sheep, holds the joystick, sends the end-of-round message or
 * waits out the clock. Results are checked against RuntimeData, scene objects and the printed
 * screen. The tests cover the opening HUD and rivals, conversions and kills with the camera and a
 * see-through wall, pause and its three exits, the results panel and its buttons, the countdown,
 * and how long the kill notice stays up.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>
/// The round, flocks, pause and the round ending by time, and the countdown rule:
/// mm:ss text, the pulse from 10 s and what the end of a round stops; the kill notice stays up 3 s
/// after the latest kill.
/// </summary>
public class RoundTests
{
    /// <summary>
    /// Path of the countdown text, read through Seen.Text in several tests.
    /// </summary>
    private const string Clock = "PlayingPanel/imgTimeBg/txtTime";

    [Fact]
    public void Round_shows_the_hud_and_runs_the_player_against_nine_rivals()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        Play.StartRound();
        RuntimeData run = Play.Runtime;
        HeadSheepActorEntity me = run.PlayerHeadSheepActorEntity;
        Vector3 start = me.transform.position;
        // The nine rivals carry the first nine auto names, in the same order.
        Assert.Equal(OwnUtility.GetAutoNames().Take(9), run.OtherHeadSheepActorEntities.Select(r => r.SheepName));
        Assert.True(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().isPlaying);
        // At the start of a round the music plays, every free-sheep generator is enabled and free
        // sheep already exist.
        Assert.True(Object.FindObjectsOfType<GeneratorFreeSheep>().All(g => g.IsEnable));
        Assert.NotEmpty(People1000Context.Instance.GetEntities());

        // Holding the joystick along +x for one second must turn the player to face +x (forward.x
        // above 0.9) and move it more than a unit that way.
        ETCInput.GetControlJoystick("PlayerJoyStick").Hold(new Vector2(1, 0));
        Play.Wait(1f);

        Assert.True(me.transform.forward.x > 0.9f && me.transform.position.x > start.x + 1);
        // Every living rival's NavMeshAgent must be heading to the position of one of the children
        // of AiHeadSheepPoints.
        Transform[] waypoints = GameObject.Find("AiHeadSheepPoints").transform.Cast<Transform>().ToArray();
        foreach (HeadSheepActorEntity rival in run.OtherHeadSheepActorEntities.Where(r => !r.IsDie))
        {
            Assert.Contains(waypoints, w => w.position == rival.GetComponent<NavMeshAgent>().destination);
        }
        string screen = Play.Screen;
        // About a second into the round the clock has gone from 03:00 to 02:59.
        Assert.Equal("02:59", Seen.Text(Clock));
        Assert.Contains("PlayingPanel/imgMyInfo/txtMyRank: " + run.PlayerInGameRankInfo.RankNum + "th", screen);
        Assert.Contains("PlayingPanel/imgMyInfo/txtMyName: 玩家", screen);
        // The loop covers all ten sorted entries. The first three must appear by name in the top
        // slots. Each living entry, at index i, has a colour-tagged name and its flock count.
        for (int i = 0; i < 10; i++)
        {
            InGameRankInfo info = run.SortedRankInfoList[i];
            if (i < 3)
            {
                Assert.Contains("top" + (i + 1) + "/txtName: " + info.PlayerName, screen);
            }
            if (!info.IsDead)
            {
                // The name is wrapped in a rich-text colour tag built from the entry's
                // TeamColor_Hex.
                Assert.Contains("txtName" + i + ": <color=#" + info.TeamColor_Hex + ">" + info.PlayerName + "</color>", screen);
                Assert.Contains("icon" + i + "/txtNum: " + info.FlockNum, screen);
            }
        }
    }

    [Fact]
    public void Flocks_convert_free_sheep_and_smaller_flocks_and_the_camera_follows()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        Play.StartRound();
        RuntimeData run = Play.Runtime;
        HeadSheepActorEntity me = run.PlayerHeadSheepActorEntity;
        People1000Entity sheep = People1000Context.Instance.GetEntities()[0];
        // A free sheep placed on the player is converted within 0.1 s. It leaves the free-sheep
        // context, the flock becomes 1, and exactly one flock sheep follows the player.
        sheep.transform.position = me.transform.position;
        Play.Wait(0.1f);

        Assert.Equal(1, me.FlockNum);
        Assert.DoesNotContain(sheep, People1000Context.Instance.GetEntities());
        SheepActorEntity follower = Object.FindObjectsOfType<SheepActorEntity>().Single(s => s.HeadSheepActorEntity == me && s.SheepType == SheepType.FlockSheep);
        // A transform whose name starts with fusion must appear within 2 units of the player after
        // the conversion.
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("fusion") && Vector3.Distance(t.position, me.transform.position) < 2);
        // The follower is moved 10 units off and a free sheep is placed on it. That conversion
        // also counts toward the player's flock, one more than before.
        follower.transform.position = me.transform.position + new Vector3(10, 0, 0);
        People1000Context.Instance.GetEntities()[0].transform.position = follower.transform.position;
        int flock = me.FlockNum;
        Play.Wait(0.1f);
        Assert.Equal(flock + 1, me.FlockNum);
        Play.Wait(2f);
        // Two seconds later the follower has come back to within 5 units of the player.
        Assert.True(Vector3.Distance(follower.transform.position, me.transform.position) < 5);

        // A living rival under 99 meets the player, whose flock is set to 99, so the player wins.
        // The rival dies, is parked at (1000, 1000, 1000), the kill count rises by one and the
        // kill sound plays.
        HeadSheepActorEntity rival = run.OtherHeadSheepActorEntities.First(r => !r.IsDie && r.FlockNum < 99);
        me.FlockNum = 99;
        int kills = run.LocalPlayerKillCount;
        rival.transform.position = me.transform.position;
        Play.Wait(0.1f);
        Assert.True(rival.IsDie);
        Assert.Equal(new Vector3(1000, 1000, 1000), rival.transform.position);
        Assert.Equal(kills + 1, run.LocalPlayerKillCount);
        Assert.Contains(GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().playedOneShots, c => c.name == "kill");
        string screen = Play.Screen;
        // The kill counter and the notice naming the player as killer and the rival as dead are on
        // screen right after the kill.
        Assert.Contains("PlayingPanel/imgKillBg/txtKillNum: " + (kills + 1), screen);
        Assert.Contains("killInfo/txtKillerName: 玩家", screen);
        Assert.Contains("killInfo/txtDeadName: " + rival.SheepName, screen);
        // No later kill renews the notice.
        run.StopAllFlockEntity();

        // After 0.6 s, longer than the half-second ease, the camera rig's scale is exactly 1.1 on
        // every axis for the player's enlarged flock.
        Play.Wait(0.6f);
        Assert.Equal(Vector3.one * 1.1f, CameraCtrl.Instance.transform.localScale);
        // A wall with a nested Pane child, each with a 4-unit box collider and a renderer, is
        // placed midway between the camera and the player.
        GameObject wall = new GameObject("Wall");
        wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        wall.AddComponent<MeshRenderer>();
        GameObject pane = new GameObject("Pane");
        pane.transform.SetParent(wall.transform, false);
        pane.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        Material glass = new Material { name = "Glass" };
        pane.AddComponent<MeshRenderer>().material = glass;
        Transform eye = Camera.main.transform;
        wall.transform.position = (eye.position + me.transform.position) / 2;
        Play.Wait(0.05f);
        // While the wall stands in the line of sight, its material is replaced by one named
        // Transparent.
        Assert.Equal("Transparent", wall.GetComponent<MeshRenderer>().material.name);
        Play.Wait(3f);
        // By now over 3 s have passed since the only kill, and stopped flocks made no other, so
        // the notice is gone.
        Assert.DoesNotContain("killInfo", Play.Screen);
        // The pane is reached through both colliders, and still gets its own material back.
        wall.transform.position += Vector3.up * 100;
        Play.Wait(0.05f);
        Assert.Same(glass, pane.GetComponent<MeshRenderer>().material);
        // The wall is put back in view and the pane is destroyed while its material is swapped.
        // Play.Wait then checks that no script threw over the missing object.
        wall.transform.position = (eye.position + me.transform.position) / 2;
        Play.Wait(0.05f);
        Object.Destroy(pane);
        Play.Wait(0.1f);
    }

    [Fact]
    public void Pause_stops_time_then_continues_replays_or_goes_back()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        Play.StartRound();
        Transform me = Play.Runtime.PlayerHeadSheepActorEntity.transform;
        // Pausing opens PausePanel over PlayingPanel and sets timeScale to 0. Two seconds of
        // waiting then leave the clock text and the player's position unchanged.
        Play.Click("PlayingPanel/btnPause");
        string clock = Seen.Text(Clock);
        Vector3 at = me.position;
        Play.Wait(2f);
        Assert.Equal(new[] { "PlayingPanel", "PausePanel" }, Seen.Forms());
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(clock, Seen.Text(Clock));
        Assert.Equal(at, me.position);

        // Continue closes the pause panel. One second later both the clock and the player have
        // moved again.
        Play.Click("PausePanel/imgBg/btnContinue");
        Play.Wait(1f);
        Assert.Equal(new[] { "PlayingPanel" }, Seen.Forms());
        Assert.NotEqual(clock, Seen.Text(Clock));
        Assert.NotEqual(at, me.position);

        Play.Click("PlayingPanel/btnPause");
        // Replay resets timeScale to 1 at once and shows LoadingPanel over MainPanel. After 3.1 s
        // a fresh round runs from 03:00 with all nine rivals alive.
        Play.Click("PausePanel/imgBg/btnReplay");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { "MainPanel", "LoadingPanel" }, Seen.Forms());
        Play.Wait(3.1f);
        Assert.Equal(new[] { "PlayingPanel" }, Seen.Forms());
        Assert.Equal("03:00", Seen.Text(Clock));
        Assert.Equal(9, Play.Runtime.OtherHeadSheepActorEntities.Count(r => !r.IsDie));

        Play.Click("PlayingPanel/btnPause");
        // Going back resets timeScale, leaves only MainPanel, puts the player's leader at the
        // birth point and empties the rival list.
        Play.Click("PausePanel/imgBg/btnBackMainPage");
        Play.Wait(0.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { "MainPanel" }, Seen.Forms());
        Assert.Equal(GameObject.FindGameObjectWithTag("BirthPoint").transform.position, me.position);
        Assert.Empty(Play.Runtime.OtherHeadSheepActorEntities);
    }

    [Fact]
    public void Results_show_every_row_submit_the_bonus_and_lead_to_again_or_back()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        lygame.LyGameRank.submitRankScore("yjcc", "100", code => { });
        LyAds.setAdReady("finish_people_size", true);
        Play.Start();
        Play.StartRound();
        // The end message with a delay of 0 ends the round, opening GameOverPanel with the comment
        // prompt on top.
        MessageDispatcher.SendMessage("BrawlModeEntityState_EndGameMode", 0f);
        Play.Wait(0.1f);
        InGameRankInfo mine = Play.Runtime.PlayerInGameRankInfo;
        // A negative place bonus is shown and submitted as 0, so the clamped value is expected
        // both on screen and in the stored score. A bonus of 3 gives 100 + 3 = 103, and a bonus of
        // -2 gives 100 + 0 = 100.
        int bonus = System.Math.Max(0, mine.RankBonusScore);
        Assert.Equal(new[] { "GameOverPanel", "PingLunPanel" }, Seen.Forms());
        // The results hold one row per leader: the player and the nine rivals.
        Assert.Equal(10, GameObject.Find("rows").transform.childCount);
        foreach (InGameRankInfo row in Play.Runtime.SortedRankInfoList)
        {
            Assert.Contains("txtName: " + row.PlayerName, Play.Screen);
        }
        Assert.Equal(mine.RankNum + "", Seen.Text("GameOverPanel/imgBg/rows/gameOverMe/imgRankBg/txtRank"));
        Assert.Equal(bonus + "", Seen.Text("GameOverPanel/imgBg/rows/gameOverMe/txtBonus"));
        Assert.Equal(100 + bonus + "", lygame.LyGameRank.getSelfRankScore("yjcc", "all"));

        Play.Click("PingLunPanel/imgBg/btnClose");
        // btnPerfectAgain goes through LoadingPanel into a new round with a flock of 10. btnAgain,
        // below, gives a flock of 0.
        Play.Click("GameOverPanel/imgBg/btnGrid/btnPerfectAgain");
        Assert.Equal(new[] { "LoadingPanel" }, Seen.Forms());
        Play.Wait(3.1f);
        Assert.Equal("03:00", Seen.Text(Clock));
        Assert.Equal(10, Play.Runtime.PlayerHeadSheepActorEntity.FlockNum);

        MessageDispatcher.SendMessage("BrawlModeEntityState_EndGameMode", 0f);
        Play.Wait(0.1f);
        Play.Click("GameOverPanel/imgBg/btnGrid/btnAgain");
        Assert.Equal(new[] { "LoadingPanel" }, Seen.Forms());
        Play.Wait(3.1f);
        Assert.Equal(new[] { "PlayingPanel" }, Seen.Forms());
        Assert.Equal(0, Play.Runtime.PlayerHeadSheepActorEntity.FlockNum);

        MessageDispatcher.SendMessage("BrawlModeEntityState_EndGameMode", 0f);
        Play.Wait(0.1f);
        // btnBack from the results leads only to MainPanel.
        Play.Click("GameOverPanel/imgBg/btnBack");
        Play.Wait(0.1f);
        Assert.Equal(new[] { "MainPanel" }, Seen.Forms());
    }

    [Fact]
    public void Countdown_shows_minutes_and_seconds_pulses_from_ten_and_ends_the_round()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        Play.StartRound();
        // Shortly after the round starts the clock shows 03:00. 105 s later it reads 01:15 (180 -
        // 105 = 75), and 64 s after that it reads 00:11.
        Play.Wait(0.35f);
        Transform clock = GameObject.Find("imgTimeBg").transform;
        Assert.Equal("03:00", Seen.Text(Clock));
        Play.Wait(105f);
        Assert.Equal("01:15", Seen.Text(Clock));
        Play.Wait(64f);
        Assert.Equal("00:11", Seen.Text(Clock));
        // At 00:11 the clock is unscaled. At 00:10 it has begun to pulse, so its x scale exceeds
        // 1.01.
        Assert.Equal(Vector3.one, clock.localScale);
        Play.Wait(1f);
        Assert.Equal("00:10", Seen.Text(Clock));
        Assert.True(clock.localScale.x > 1.01f);
        Play.Wait(9f);
        Assert.Equal("00:01", Seen.Text(Clock));

        HeadSheepActorEntity me = Play.Runtime.PlayerHeadSheepActorEntity;
        // One second after 00:01 the round is over. The position taken then must not change in the
        // next second.
        Play.Wait(1f);
        Vector3 at = me.transform.position;
        Play.Wait(1f);
        // At the end GameOverPanel is the first form and PlayingPanel is gone.
        Assert.Equal("GameOverPanel", Seen.Forms()[0]);
        Assert.DoesNotContain("PlayingPanel", Seen.Forms());
        Assert.Equal(at, me.transform.position);
        // Ending the round puts the player and every rival in NoneState, disables all free-sheep
        // generators and stops the music.
        Assert.True(me.InternalEntityMachine.IsCurrentState<NoneState>());
        Assert.All(Play.Runtime.OtherHeadSheepActorEntities, r => Assert.True(r.InternalEntityMachine.IsCurrentState<NoneState>()));
        Assert.DoesNotContain(Object.FindObjectsOfType<GeneratorFreeSheep>(), g => g.IsEnable);
        Assert.False(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void Kill_notice_stays_three_seconds_after_the_latest_kill()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        Play.StartRound();
        RuntimeData run = Play.Runtime;
        // Flocks are stopped so that only the two deaths recorded by hand drive the kill notice.
        run.StopAllFlockEntity();
        string me = run.PlayerHeadSheepActorEntity.SheepName;
        // Each death is recorded directly, with a rival's name as the dead and the player's name
        // as the killer.
        run.RecordFlockDeath(run.OtherHeadSheepActorEntities[0].SheepName, me);
        Play.Wait(2f);
        // The second death, 2 s after the first, restarts the 3 s window. At 2.5 s after it (4.5 s
        // after the first) the notice still names the second rival, and at 3.1 s after it the
        // notice is gone.
        run.RecordFlockDeath(run.OtherHeadSheepActorEntities[1].SheepName, me);
        Play.Wait(2.5f);
        Assert.Contains("killInfo/txtDeadName: " + run.OtherHeadSheepActorEntities[1].SheepName, Play.Screen);
        Play.Wait(0.6f);
        Assert.DoesNotContain("killInfo", Play.Screen);
    }
}
