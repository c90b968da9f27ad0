using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

/// <summary>
/// Runs each test in a fresh copy of the game's assemblies (its own load context), so that no static
/// state (singletons, pools, the engine's scene, the SDK's memory) is shared between tests.
/// </summary>
public static class Isolated
{
    private static readonly string[] Fresh = { "Tests", "Host", "Game", "Stubs" };

    /// <summary>
    /// In the default context: runs the calling test method again in a fresh context and answers true,
    /// so the caller returns; inside a fresh context: answers false, so the test body runs.
    /// </summary>
    public static bool Rerun(object test, [CallerMemberName] string method = null)
    {
        if (AssemblyLoadContext.GetLoadContext(typeof(Isolated).Assembly) != AssemblyLoadContext.Default)
        {
            return false;
        }
        Invoke(test.GetType(), method);
        return true;
    }

    /// <summary>Calls a method of a test class (static, or on a new instance) in a fresh context.</summary>
    public static object Invoke(Type type, string method, params object[] args)
    {
        Assembly tests = new FreshContext().LoadFromAssemblyPath(typeof(Isolated).Assembly.Location);
        Type copy = tests.GetType(type.FullName);
        MethodInfo m = copy.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
        try
        {
            return m.Invoke(m.IsStatic ? null : Activator.CreateInstance(copy), args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            throw;
        }
    }

    private sealed class FreshContext : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name) =>
            Array.IndexOf(Fresh, name.Name) >= 0
                ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"))
                : null;
    }
}
