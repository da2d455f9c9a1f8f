namespace DCSUIComponent
{
    /// <summary>
    /// Numeric values may be stored, so keep the existing numbers when adding members.
    /// </summary>
    public enum Orientation
    {
        NoTag = 0,
        Vertical = 1,
        Horizontal = 2
    }
}
