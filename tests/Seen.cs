using System.Linq;

/// <summary>
/// Reads the host's screen text for the tests of jobs 2–9 and their rules: the shown forms and
/// the text at a path.
/// </summary>
public static class Seen
{
    /// <summary>The names of the shown forms, in screen order.</summary>
    public static string[] Forms()
    {
        return Lines().Where(l => l.StartsWith("== ")).Select(l => l.Substring(3)).ToArray();
    }

    /// <summary>The text shown at the path (form name first), or null when none is shown.</summary>
    public static string Text(string path)
    {
        string line = Lines().FirstOrDefault(l => l.StartsWith("  " + path + ": "));
        return line?.Substring(path.Length + 4);
    }

    private static string[] Lines()
    {
        return Play.Screen.Replace("\r", "").Split('\n');
    }
}
