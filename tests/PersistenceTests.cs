/*
 * Checks that the player name and skin persist. One run types a name and picks skin 2005, saving
 * to a known prefs file. A second start, in a fresh context on the same file, must bring both
 * back.
 */
using System;
using System.IO;
using lygame;
using Xunit;

/// <summary>
/// The player name and the skin are kept across restarts (a second start in a fresh
/// context with the same saved-data file).
/// </summary>
public class PersistenceTests
{
    [Fact]
    public void Name_and_skin_are_kept_across_restarts()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        // A unique temporary path keeps this test's saved data apart from any other test's.
        string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");
        Play.Start(prefs);
        Play.Click("MainPanel/btnSet");
        Program.Type("SetPanel/imgBg/TextName/nameInputField", "Bob");
        Play.Click("SetPanel/imgBg/btnClose");
        // The player is given one of item 2005 before skin2005 is picked in the skin panel.
        LyGameRank.setSelfGoods("yjcc", 2005, 1);
        Play.Click("MainPanel/btnSkin");
        Play.Click("SkinPanel/imgBg/skins/skin2005");

        // Isolated.Invoke loads fresh copies of the assemblies, so SecondStart shares only the
        // prefs path with the first start.
        Assert.Equal("Bob SkinPeople2005Entity", Isolated.Invoke(typeof(PersistenceTests), nameof(SecondStart), prefs));
    }

    private static string SecondStart(string prefs)
    {
        Play.Start(prefs);
        Assert.Equal(2005, GameKernel.GetDataCenter().SkinData.CurSkinId);
        Assert.IsType<SkinPeople2005Entity>(CameraCtrl.Instance.Anchor.GetComponent<HeadSheepActorEntity>());
        Play.StartRound();
        HeadSheepActorEntity leader = Play.Runtime.PlayerHeadSheepActorEntity;
        // A plain string is returned because it can cross between the two load contexts without
        // its type having to match in both.
        return leader.SheepName + " " + leader.GetType().Name;
    }
}
