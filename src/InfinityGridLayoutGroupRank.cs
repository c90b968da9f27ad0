using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Row list of the leaderboard: clones its first (inactive) child as a row template and fills the
/// rows through <see cref="updateChildrenCallback"/> on a later frame.
/// </summary>
public class InfinityGridLayoutGroupRank : MonoBehaviour
{
    /// <summary>
    /// Fills row i (0-based) of the list.
    /// </summary>
    public Action<int, Transform> updateChildrenCallback;

    private GameObject _template;
    private readonly List<Transform> _rows = new List<Transform>();
    private int _amount;
    private bool _dirty;

    /// <summary>
    /// Shows exactly amount rows, reusing earlier ones; they are filled at the next Update.
    /// </summary>
    public void SetAmount(int amount)
    {
        if (_template == null)
        {
            _template = transform.GetChild(0).gameObject;
        }

        while (_rows.Count < amount)
        {
            _rows.Add(Instantiate(_template, transform).transform);
        }

        for (int i = 0; i < _rows.Count; i++)
        {
            _rows[i].gameObject.SetActive(i < amount);
        }

        _amount = amount;
        _dirty = true;
    }

    private void Update()
    {
        if (!_dirty || updateChildrenCallback == null)
        {
            return;
        }

        _dirty = false;
        for (int i = 0; i < _amount; i++)
        {
            updateChildrenCallback(i, _rows[i]);
        }
    }
}
