using System;

/// <summary>
/// A form's display settings, set in its prefab.
/// </summary>
[Serializable]
public class UIFormInfo
{
    /// <summary>
    /// Where the form is placed.
    /// </summary>
    public UIFormType UiFormType;

    /// <summary>
    /// How showing the form treats the others.
    /// </summary>
    public UIFormShowMode UiFormShowMode;

    /// <summary>
    /// Whether showing the form empties the form stack.
    /// </summary>
    public bool IsClearStack;
}
