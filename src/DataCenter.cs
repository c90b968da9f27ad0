using UnityEngine;

/// <summary>
/// The player's saved data, kept in PlayerPrefs as JSON.
/// </summary>
public class DataCenter
{
    private const string PlayerDataKey = "PlayerData";
    private const string SkinDataKey = "SkinData";

    /// <summary>
    /// Saved player data (name, records).
    /// </summary>
    public PlayerData PlayerData;

    /// <summary>
    /// Saved skin data (current skin).
    /// </summary>
    public SkinData SkinData;

    /// <summary>
    /// Reads the saved data, or starts from defaults when none is saved.
    /// </summary>
    public DataCenter()
    {
        PlayerData = PlayerPrefs.HasKey(PlayerDataKey)
            ? JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString(PlayerDataKey, string.Empty))
            : new PlayerData();
        SkinData = PlayerPrefs.HasKey(SkinDataKey)
            ? JsonUtility.FromJson<SkinData>(PlayerPrefs.GetString(SkinDataKey, string.Empty))
            : new SkinData();
    }

    /// <summary>
    /// Sets the player's name and saves it.
    /// </summary>
    public void SavePlayerNameData(string name)
    {
        PlayerData.userName = name;
        Save(PlayerDataKey, PlayerData);
    }

    /// <summary>
    /// Sets the current skin and saves it.
    /// </summary>
    public void SaveCurSelectSkin(int id)
    {
        SkinData.CurSkinId = id;
        Save(SkinDataKey, SkinData);
    }

    private void Save(string key, object data)
    {
        PlayerPrefs.SetString(key, JsonUtility.ToJson(data));
        PlayerPrefs.Save();
    }
}
