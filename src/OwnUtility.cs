using System.Collections.Generic;

/// <summary>
/// Small helpers over the game's tables.
/// </summary>
public static class OwnUtility
{
    /// <summary>
    /// The auto names for computer players, in table order.
    /// </summary>
    public static List<string> GetAutoNames()
    {
        return GameKernel.GetBinData().GetAutoNames();
    }
}
