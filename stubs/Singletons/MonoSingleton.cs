// Stand-in for the project's outside MonoBehaviour singleton base (not the real library).
using UnityEngine;

/// <summary>
/// Base of a component singleton: uses the scene's instance, or makes one that survives scene loads.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    /// <summary>
    /// The kept instance; when it is missing or destroyed, the scene's instance is taken, else a new
    /// object named after the type is made with the component and kept across scene loads.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Object.FindObjectOfType<T>();
                if (_instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    _instance = go.AddComponent<T>();
                    Object.DontDestroyOnLoad(go);
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Called by the engine when the component is destroyed; subclasses extend it.
    /// </summary>
    protected virtual void OnDestroy()
    {
    }
}
