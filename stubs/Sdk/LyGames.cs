// Stand-in for the LyGames SDK's game services (not the real SDK; no server behind it).
using System;
using System.Collections.Generic;

/// <summary>
/// Called when the user comes back from a jump out of the game.
/// </summary>
public delegate void OnJumpReturnCallback();

/// <summary>
/// The SDK's game services: signature check, toast, resume listener, comment and promoted apps.
/// </summary>
public class LyGames
{
    /// <summary>Stand-in only: the text of the last toast shown.</summary>
    public static string lastToast;

    /// <summary>Stand-in only: promoted apps by id, supplied by tests (empty otherwise).</summary>
    public static Dictionary<string, IPromoteAppData> promoteApps = new Dictionary<string, IPromoteAppData>();

    private static Action _awakenListener;

    /// <summary>
    /// Whether the app's signature is valid: always false, like a licence server that refuses.
    /// </summary>
    public static bool checkSignature()
    {
        return false;
    }

    /// <summary>
    /// Shows a toast: prints "[toast] text" to the console and keeps the text.
    /// </summary>
    public static void showToast(string text)
    {
        Console.WriteLine("[toast] " + text);
        lastToast = text;
    }

    /// <summary>
    /// Keeps the listener called when the app resumes.
    /// </summary>
    public static void setOnAwakenListener(Action listener)
    {
        _awakenListener = listener;
    }

    /// <summary>
    /// Whether the comment prompt is on: true.
    /// </summary>
    public static bool isComment()
    {
        return true;
    }

    /// <summary>
    /// Opens the store's comment page; the user comes back at once, so the callback is called.
    /// </summary>
    public static void openComment(OnJumpReturnCallback callback)
    {
        callback();
    }

    /// <summary>
    /// The promoted app with the given id, or null when none was supplied.
    /// </summary>
    public static IPromoteAppData fetchPromotAppData(string id)
    {
        IPromoteAppData data;
        promoteApps.TryGetValue(id, out data);
        return data;
    }

    /// <summary>
    /// Path of the share icon.
    /// </summary>
    public static string getWhShareIconPath()
    {
        return "sdk/wh_share_icon.png";
    }
}
