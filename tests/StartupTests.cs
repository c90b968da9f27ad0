/*
 * One test re-runs the SDK set-up with leaderboard updates forced to fail, and counts the failures
 * through captured stderr. The other samples the entry loading panel and the object pools at set
 * times after the start. Both read the SDK and pool state directly, and some of it through
 * reflection on non-public members.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using lygame;
using Umbrace.Unity.PurePool;
using UnityEngine;
using Xunit;

/// <summary>
/// The SDK set-up behind the signature check, and the entry loading panel.
/// </summary>
public class StartupTests
{
    [Fact]
    public void Sdk_setup_makes_a_guest_and_retries_the_leaderboard_while_it_fails()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        GameSceneMachine machine = Play.Start();
        // Stderr is swapped for a StringWriter so the update log lines can be counted, and it is
        // restored before the count.
        TextWriter stderr = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        // A nonzero retCode makes every leaderboard update fail until it is reset to 0.
        LyGameRank.updateRankInfoRetCode = 1;
        // Init is non-public, so reflection runs the set-up again on the already started machine.
        typeof(GameSceneMachine).GetMethod("Init", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(machine, null);

        GameUserInfo guest = LyGameRank.getSelfInfo("yjcc");
        // The guest is 游客 plus four digits, male, with manHead, and owns skin 2001.
        Assert.Matches("^游客[0-9]{4}$", guest.user_name);
        Assert.Equal(1, guest.sex);
        Assert.Equal("manHead", guest.head_id);
        Assert.Equal(1, LyGameRank.getSelfGoods("yjcc", 2001, 0));
        // Shows that set-up registered the awaken listener, read from its private static field.
        Assert.NotNull(typeof(LyGames).GetField("_awakenListener", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));

        LyGameRank.setDefaultUserInfo("yjcc", new GameUserInfo());
        // While updates fail, clearing the user and waiting 59 s brings no guest back.
        Play.Wait(59f);
        Assert.Null(LyGameRank.getSelfInfo("yjcc").user_name);
        LyGameRank.updateRankInfoRetCode = 0;
        // Once updates succeed, the retry due at about 60 s recreates the guest.
        Play.Wait(1.1f);
        Assert.Matches("^游客[0-9]{4}$", LyGameRank.getSelfInfo("yjcc").user_name);
        // Two failed updates, then one retry's two updates.
        Console.SetError(stderr);
        // Splitting on the marker yields one more piece than there are occurrences, hence the
        // minus one.
        Assert.Equal(4, log.ToString().Split("UpdateRankInfo retCode").Length - 1);

        LyGameRank.setDefaultUserInfo("yjcc", new GameUserInfo());
        // After a success, 61 s passes with no further retry.
        Play.Wait(61f);
        Assert.Null(LyGameRank.getSelfInfo("yjcc").user_name);
    }

    [Fact]
    public void Entry_loading_fills_to_full_in_a_second_warms_the_pools_and_closes()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        // At 0.4 s the bar shows 40%, so the fill rate is 100% per second, and no pool is warmed
        // yet.
        Play.Start(wait: 0.4f);
        Assert.Equal(new[] { "MainPanel", "StartLoadingPanel" }, Seen.Forms());
        Assert.Equal("正在加载40%···", Seen.Text("StartLoadingPanel/txtProgress"));
        Assert.Equal("filled 0.40", Seen.Text("StartLoadingPanel/imgBar"));
        Assert.Empty(Pooled());

        // By 0.95 s the bar reads 95%, and all 13 kinds from People1000 to People1012 wait
        // inactive in the pools, none live.
        Play.Wait(0.55f);
        Assert.Equal("正在加载95%···", Seen.Text("StartLoadingPanel/txtProgress"));
        Assert.Equal(Enumerable.Range(1000, 13).Select(id => "People" + id + "Entity"), Pooled());
        Assert.Empty(People1012Context.Instance.GetEntities());

        // By 1.05 s the loading panel has closed.
        Play.Wait(0.1f);
        Assert.Equal(new[] { "MainPanel" }, Seen.Forms());
    }

    /// <summary>The kinds of followers and free sheep waiting in the pools, by class name.</summary>
    private static string[] Pooled()
    {
        // Takes the pool manager's direct children, keeps the inactive sheep entities and returns
        // their distinct type names sorted, so the comparison does not depend on pool order.
        return GameObjectPoolManager.Instance.transform.Cast<Transform>()
            .Select(t => t.GetComponent<SheepActorEntity>())
            .Where(e => e != null && !e.gameObject.activeSelf)
            .Select(e => e.GetType().Name).Distinct().OrderBy(n => n).ToArray();
    }
}
