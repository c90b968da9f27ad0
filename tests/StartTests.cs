/*
 * Starts the game with a 0.1 s wait and checks the state the start leaves behind. That state is
 * the main scene active, the signature refusal toast, the main and loading panels both shown, a
 * data center present and portrait orientation.
 */
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The start, from the AppStart object to the main menu.
/// </summary>
public class StartTests
{
    [Fact]
    public void Start_refuses_the_signature_and_shows_the_main_menu()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        // At 0.1 s the entry loading panel has not yet closed, so both forms are expected.
        Play.Start(wait: 0.1f);

        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        Assert.Equal("签名无效", LyGames.lastToast);
        Assert.Contains("== MainPanel", Play.Screen);
        Assert.Contains("== StartLoadingPanel", Play.Screen);
        Assert.NotNull(GameKernel.GetDataCenter());
        Assert.Equal(UnityEngine.ScreenOrientation.Portrait, UnityEngine.Screen.orientation);
    }
}
