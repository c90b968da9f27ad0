/// <summary>
/// Form ids.
/// </summary>
public static class UIType
{
    /// <summary>
    /// StartLoadingPanel.
    /// </summary>
    public const int TabTask_Level = 1001;

    /// <summary>
    /// MainPanel.
    /// </summary>
    public const int MAIN = 1002;

    /// <summary>
    /// MainPanel (same form as MAIN).
    /// </summary>
    public const int MainMenu = 1002;

    /// <summary>
    /// SetPanel.
    /// </summary>
    public const int SET = 1003;

    /// <summary>
    /// RankPanel.
    /// </summary>
    public const int RANK = 1004;

    /// <summary>
    /// HelpPanel.
    /// </summary>
    public const int HELP = 1005;

    /// <summary>
    /// SkinPanel.
    /// </summary>
    public const int SKIN = 1006;

    /// <summary>
    /// GameStartPanel.
    /// </summary>
    public const int HINT = 1007;

    /// <summary>
    /// PlayingPanel.
    /// </summary>
    public const int GAMEHUD = 1010;

    /// <summary>
    /// LoadingPanel.
    /// </summary>
    public const int LOADING = 1012;
}
