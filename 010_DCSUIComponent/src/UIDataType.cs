namespace DCSUIComponent
{
    /// <summary>
    /// Zero is Unknown, so a default or unset value means no binding source.
    /// </summary>
    public enum UIDataType
    {
        Unknown = 0,
        Event = 1,
        EventData = 2,
        CfgItem = 3,
        PlcItem = 4,
    }
}
