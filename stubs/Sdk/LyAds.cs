// Stand-in for the LyGames SDK's ads (not the real SDK; no real ads behind it).
using System.Collections.Generic;

/// <summary>
/// Called with whether the ad was shown.
/// </summary>
public delegate void OpenAdResultCallback(bool isSuccess);

/// <summary>
/// Called when a shown ad is closed, with whether it earned its reward.
/// </summary>
public delegate void OnAdCloseCallback(bool isReward);

/// <summary>
/// The SDK's ads by slot name. No slot is ready unless a test makes it ready.
/// </summary>
public static class LyAds
{
    private static readonly Dictionary<string, bool> _readySlots = new Dictionary<string, bool>();

    /// <summary>
    /// Stand-in only: makes the slot's ad ready; rewards says whether watching it earns the reward.
    /// </summary>
    public static void setAdReady(string slot, bool rewards)
    {
        _readySlots[slot] = rewards;
    }

    /// <summary>
    /// Whether the slot has an ad ready.
    /// </summary>
    public static bool isAdReady(string slot)
    {
        return _readySlots.ContainsKey(slot);
    }

    /// <summary>
    /// Shows the slot's ad once: with one ready, result(true) then close(rewards); else result(false).
    /// </summary>
    public static void openAd(string slot, OpenAdResultCallback result, OnAdCloseCallback close = null)
    {
        bool rewards;
        if (_readySlots.TryGetValue(slot, out rewards))
        {
            _readySlots.Remove(slot);
            result(true);
            close?.Invoke(rewards);
        }
        else
        {
            result(false);
        }
    }
}
