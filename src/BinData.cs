using System.Collections.Generic;
using System.Globalization;
using DataBase;
using UnityEngine;

/// <summary>
/// The data tables, read from tab-separated text assets (header line first, one record a line).
/// </summary>
public class BinData
{
    private readonly Dictionary<int, PlayerCharacterDefine> _playerCharacterDefines = new Dictionary<int, PlayerCharacterDefine>();
    private readonly List<PlayerAutoNameDefine> _playerAutoNameDefines = new List<PlayerAutoNameDefine>();

    /// <summary>
    /// Reads the character table and the auto name table.
    /// </summary>
    public BinData()
    {
        foreach (string[] cols in ReadTable("Data/PlayerCharacterDefine"))
        {
            PlayerCharacterDefine define = new PlayerCharacterDefine()
            {
                ID = int.Parse(cols[0], CultureInfo.InvariantCulture),
                ResID = int.Parse(cols[1], CultureInfo.InvariantCulture),
                Speed = float.Parse(cols[2], CultureInfo.InvariantCulture),
                Acceleration = float.Parse(cols[3], CultureInfo.InvariantCulture),
                IndicatorColor = cols[4].Trim()
            };
            _playerCharacterDefines[define.ID] = define;
        }

        foreach (string[] cols in ReadTable("Data/PlayerAutoNameDefine"))
        {
            _playerAutoNameDefines.Add(new PlayerAutoNameDefine()
            {
                ID = long.Parse(cols[0], CultureInfo.InvariantCulture),
                Name = cols[1].Trim()
            });
        }
    }

    /// <summary>
    /// The character record of the given id, or null.
    /// </summary>
    public PlayerCharacterDefine GetPlayerCharacterDefineById(int id)
    {
        PlayerCharacterDefine define;
        _playerCharacterDefines.TryGetValue(id, out define);
        return define;
    }

    /// <summary>
    /// The auto names in file order.
    /// </summary>
    public List<string> GetAutoNames()
    {
        List<string> names = new List<string>();
        for (int i = 0; i < _playerAutoNameDefines.Count; i++)
        {
            names.Add(_playerAutoNameDefines[i].Name);
        }

        return names;
    }

    /// <summary>
    /// The records of a table: its lines after the header, blank ones skipped, split on tabs.
    /// </summary>
    private static List<string[]> ReadTable(string path)
    {
        List<string[]> rows = new List<string[]>();
        string[] lines = Resources.Load<TextAsset>(path).text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            if (line.Trim().Length == 0)
            {
                continue;
            }

            rows.Add(line.Split('\t'));
        }

        return rows;
    }
}
