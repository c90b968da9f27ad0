// Stand-in for the LyGames SDK's promoted app (not the real SDK).

/// <summary>
/// An app promoted in the game.
/// </summary>
public interface IPromoteAppData
{
    /// <summary>
    /// Path of the app's icon.
    /// </summary>
    string getIconPath();

    /// <summary>
    /// Opens the app; answers whether it opened.
    /// </summary>
    bool open();
}
