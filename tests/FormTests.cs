using UnityEngine;
using Xunit;

/// <summary>
/// The form modes of UIManager: Normal forms stay under pop-ups, ReverseChange pop-ups
/// stack (the one below frozen, still shown) and pop back, HideOther hides every other form until
/// it closes, a form that clears the stack hides the stacked pop-ups, and the mask sits right
/// behind the top pop-up with the UI camera raised.
/// </summary>
public class FormTests
{
    [Fact]
    public void ReverseChange_popups_stack_freeze_and_pop_behind_the_mask()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        Transform canvas = GameObject.FindGameObjectWithTag("_TagCanvas").transform;
        Transform mask = canvas.Find("_UIMaskPanel");
        Camera ui = GameObject.FindGameObjectWithTag("_TagUICamera").GetComponent<Camera>();
        float depth = ui.depth;

        Play.Click("MainPanel/btnSet");
        Assert.Equal(new[] { "MainPanel", "SetPanel" }, Seen.Forms());
        AssertMaskBehind("SetPanel", mask);
        Assert.Equal(depth + 100, ui.depth);

        Play.Click("MainPanel/btnHelp");
        Assert.Equal(new[] { "MainPanel", "SetPanel", "HelpPanel" }, Seen.Forms());
        AssertMaskBehind("HelpPanel", mask);

        Play.Click("HelpPanel/btnClose");
        Assert.Equal(new[] { "MainPanel", "SetPanel" }, Seen.Forms());
        AssertMaskBehind("SetPanel", mask);
        Assert.Equal(depth + 100, ui.depth);

        Play.Click("SetPanel/imgBg/btnClose");
        Assert.Equal(new[] { "MainPanel" }, Seen.Forms());
        Assert.False(mask.gameObject.activeSelf);
        Assert.Equal(depth, ui.depth);
    }

    [Fact]
    public void HideOther_form_hides_the_others_until_it_closes()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        HelpFormType().UiFormShowMode = UIFormShowMode.HideOther;

        Play.Click("MainPanel/btnSet");
        Play.Click("MainPanel/btnHelp");
        Assert.Equal(new[] { "HelpPanel" }, Seen.Forms());

        Play.Click("HelpPanel/btnClose");
        Assert.Equal(new[] { "MainPanel", "SetPanel" }, Seen.Forms());
        AssertMaskBehind("SetPanel", GameObject.FindGameObjectWithTag("_TagCanvas").transform.Find("PopUp/_UIMaskPanel"));
    }

    [Fact]
    public void Form_that_clears_the_stack_hides_the_stacked_popups()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        HelpFormType().IsClearStack = true;

        Play.Click("MainPanel/btnSet");
        Play.Click("MainPanel/btnHelp");
        Assert.Equal(new[] { "MainPanel", "HelpPanel" }, Seen.Forms());

        Play.Click("HelpPanel/btnClose");
        Assert.Equal(new[] { "MainPanel" }, Seen.Forms());
    }

    /// <summary>Starts the game and answers the type of the help panel, once loaded and closed.</summary>
    private static UIFormInfo HelpFormType()
    {
        Play.Start();
        Play.Click("MainPanel/btnHelp");
        HelpPanel help = Object.FindObjectOfType<HelpPanel>();
        Play.Click("HelpPanel/btnClose");
        return help.CurrentType;
    }

    private static void AssertMaskBehind(string form, Transform mask)
    {
        Transform layer = mask.parent;
        Assert.True(mask.gameObject.activeSelf);
        Assert.Equal("PopUp", layer.name);
        Assert.Equal(form, layer.GetChild(layer.childCount - 1).name);
        Assert.Same(mask, layer.GetChild(layer.childCount - 2));
    }
}
