/*
 * Seeds the SDK's default user, opens the settings panel from the main menu, switches sex and
 * name, then closes it. It then checks the SDK's self info, the toast, the main menu's best score
 * and the name carried by the next round's player leader. Each step reads the state the step
 * before left, so the order of clicks and calls matters.
 */
using lygame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The settings panel shows the SDK user, saves the choice to the SDK and the local name.
/// </summary>
public class SettingsTests
{
    [Fact]
    public void Settings_show_the_user_and_save_name_and_sex()
    {
        // When Isolated.Rerun reports true, this run stops here and the body below is skipped.
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        // The seeded user is female with womanHead, so the later btnMan click has a change to
        // show.
        LyGameRank.setDefaultUserInfo("yjcc", new GameUserInfo { user_name = "游客1234", sex = 2, head_id = "womanHead" });
        Play.Click("MainPanel/btnSet");
        Assert.Contains("nameInputField: [游客1234]", Play.Screen);
        // The head is checked through the Image's overrideSprite name rather than the screen text.
        Image head = Object.FindObjectOfType<SetPanel>().transform.Find("imgBg/Image/imgHead").GetComponent<Image>();
        Assert.Equal("womanHead", head.overrideSprite.name);

        Play.Click("SetPanel/imgBg/TextSex/btnMan");
        Assert.Equal("manHead", head.overrideSprite.name);
        Program.Type("SetPanel/imgBg/TextName/nameInputField", "Bob");
        // 77 is submitted while the panel is open, and the main menu is expected to show it once
        // the panel closes.
        LyGameRank.submitRankScore("yjcc", "77", code => { });
        Play.Click("SetPanel/imgBg/btnClose");

        GameUserInfo user = LyGameRank.getSelfInfo("yjcc");
        // btnMan maps to sex 1 and manHead, and the typed name replaces the guest name.
        Assert.Equal(("Bob", 1, "manHead"), (user.user_name, user.sex, user.head_id));
        Assert.Equal("设置成功", LyGames.lastToast);
        Assert.Contains("MainPanel/Image/txtMaxScore: 77", Play.Screen);
        Assert.DoesNotContain("== SetPanel", Play.Screen);

        // A fresh round shows whether the saved name reaches the player's leader and its name
        // label.
        Play.StartRound();
        Assert.Equal("Bob", Play.Runtime.PlayerHeadSheepActorEntity.SheepName);
        Assert.Contains("txtMyName: Bob", Play.Screen);
    }
}
