/// <summary>
/// How showing a form treats the other forms.
/// </summary>
public enum UIFormShowMode
{
    /// <summary>
    /// Shown beside the others.
    /// </summary>
    Normal,

    /// <summary>
    /// Pushed on the form stack; the form below is frozen and comes back when this one closes.
    /// </summary>
    ReverseChange,

    /// <summary>
    /// Hides every other form while shown.
    /// </summary>
    HideOther
}
