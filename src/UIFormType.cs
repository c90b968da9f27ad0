/// <summary>
/// Where a form is placed under the canvas.
/// </summary>
public enum UIFormType
{
    /// <summary>
    /// Full-screen form, under Normal.
    /// </summary>
    Normal,

    /// <summary>
    /// Fixed form, under Fixed.
    /// </summary>
    Fixed,

    /// <summary>
    /// Pop-up form, under PopUp, shown with a mask behind it.
    /// </summary>
    PopUP
}
