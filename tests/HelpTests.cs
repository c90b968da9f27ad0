using Xunit;

/// <summary>
/// The help panel opens from the main menu and closes.
/// </summary>
public class HelpTests
{
    [Fact]
    public void Help_opens_and_closes()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        Play.Click("MainPanel/btnHelp");
        Assert.Contains("== HelpPanel", Play.Screen);
        Play.Click("HelpPanel/btnClose");
        Assert.DoesNotContain("== HelpPanel", Play.Screen);
        Assert.Contains("== MainPanel", Play.Screen);
    }
}
