/*
 * Describes a manager that holds the available config items, Plc items, events and components,
 * refreshes them through the Update methods, and returns the tabs and UI data. For a given tab
 * index, it also returns that tab's LEDs, text boxes, frames and labels.
 */
namespace DCSUIComponent
{
    using System.Collections.Generic;

    public interface IDCSUIManager
    {
        Dictionary<string, string> AvailableCfgItems { get; set; }

        Dictionary<string, string> AvailablePlcItems { get; set; }

        List<string> AvailableEvents { get; set; }

        Dictionary<string, bool> AvailableComponents { get; set; }

        void UpdateDisplayItems(List<DCSUIData> items);

        void UpdatePlcItems(Dictionary<string, string> data);

        void UpdateCfgItems(Dictionary<string, string> data);

        void UpdateEvents();

        void UpdateEventsData();

        List<DCSUIData> GetAvailableUIData();

        List<DCSUITab> GetAvailableTabs();

        List<DCSUIItemLed> GetAvailableItemLedsForTab(int tabIndex);

        List<DCSUIItemTextBox> GetAvailableItemTextboxsForTab(int tabIndex);

        List<DCSUIFrame> GetAvailableFramesForTab(int tabIndex);

        List<DCSUILabel> GetAvailableLabelForTab(int tabIndex);
    }
}
