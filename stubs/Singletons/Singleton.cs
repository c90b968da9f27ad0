// Stand-in for the project's outside plain-class singleton base (not the real library).

/// <summary>
/// Base of a plain-class singleton: the one instance is created on first use.
/// </summary>
public class Singleton<T> where T : Singleton<T>, new()
{
    private static T _instance;

    /// <summary>
    /// The one instance; created on first use, then <see cref="OnSingletonInit"/> runs on it.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
                _instance.OnSingletonInit();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Called once, right after the instance is created.
    /// </summary>
    public virtual void OnSingletonInit()
    {
    }
}
