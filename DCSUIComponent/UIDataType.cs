/*
 * Source kinds; DCSUIData stores the number in XML and maps each kind to text.
 */
namespace DCSUIComponent
{
    public enum UIDataType
    {
        Unknown = 0,
        Event = 1,
        EventData = 2,
        CONFIG_ITEM = 3,
        PLC_ITEM = 4,
    }
}
