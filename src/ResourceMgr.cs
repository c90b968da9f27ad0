using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads forms, character prefabs and other assets from Resources.
/// </summary>
public class ResourceMgr
{
    /// <summary>
    /// Form prefab names under Prefabs/UI by form id.
    /// </summary>
    private readonly Dictionary<int, string> _uiFormNames = new Dictionary<int, string>()
    {
        { 1001, "StartLoadingPanel" },
        { 1002, "MainPanel" },
        { 1003, "SetPanel" },
        { 1004, "RankPanel" },
        { 1005, "HelpPanel" },
        { 1006, "SkinPanel" },
        { 1007, "GameStartPanel" },
        { 1008, "GameOverPanel" },
        { 1009, "KillGameOverPanel" },
        { 1010, "PlayingPanel" },
        { 1011, "PausePanel" },
        { 1012, "LoadingPanel" },
        { 1015, "PingLunPanel" },
    };

    /// <summary>
    /// Instantiates the form prefab of the given id; null for an unknown id.
    /// </summary>
    public GameObject LoadUiSync(int id)
    {
        string name;
        if (!_uiFormNames.TryGetValue(id, out name))
        {
            return null;
        }

        return Object.Instantiate(Resources.Load<GameObject>("Prefabs/UI/" + name));
    }

    /// <summary>
    /// Returns the character prefab of the given resource id (not instantiated).
    /// </summary>
    public GameObject LoadResSyncMemory(int resId)
    {
        return Resources.Load<GameObject>("Prefabs/Characters/" + resId);
    }

    /// <summary>
    /// Loads an asset of type T from Resources.
    /// </summary>
    public T LoadNormalObjSync<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }
}
