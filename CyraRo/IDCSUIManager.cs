/*
 * Declares the contract for a manager of a DCS user-interface model built from layouts, tabs, and
 * per-tab frames, labels, LEDs, text boxes and checkboxes. Callers query the model by layout name
 * or by tab, then change its elements through matching add, remove and update method groups.
 * Further members save, reload and delete layouts and keep a current project. They also write and
 * read projects, state machines and layouts through named files, with writers reporting success as
 * a bool.
 */
using System.Collections.Generic;
using DCSUIComponent;
using AS_DynamicCellSUpervisorData;

namespace CyraRo
{
    /// <summary>
    /// Abstract Interface for the DALNEZO UI Manager.
    /// </summary>
    public interface IDCSUIManager
    {
        Dictionary<string, bool> AvailableComponents { get; set; }
        Dictionary<string, string> AvailableCfgItems { get; set; }
        Dictionary<string, string> AvailablePlcItems { get; set; }
        List<string> AvailableEvents { get; set; }
        Dictionary<string, string> GetUpdatedCfgItems(string layoutName);
        void UpdateDisplayItems(List<DCSUIData> items);
        List<DCSUIData> GetEditableItems();
        void UpdateEditableItems(Dictionary<string,string> data, string layoutName);
        List<DCSUIData> GetAvailableUIData();
        List<DCSUILayout> GetAvailableLayouts();
        List<DCSUITab> GetAvailableTabsForLayout(string layoutName);
        List<DCSUIItemLed> GetAvailableItemLedsForTab(DCSUITab tab);
        List<DCSUIItemTextBox> GetAvailableItemTextboxsForTab(DCSUITab tab);
        List<DCSUIItemCheckbox> GetAvailableItemCheckboxsForTab(DCSUITab tab);
        List<DCSUIFrame> GetAvailableFramesForTab(DCSUITab tab);
        List<DCSUILabel> GetAvailableLabelForTab(DCSUITab tab);
        /// <summary>
        /// Returns a Guid for the added source; when editable is omitted it is passed as false.
        /// </summary>
        System.Guid AddUiSource(DCSUIData data, bool editable = false);
        void AddLayout(DCSUILayout layout);
        void AddTab(DCSUITab newTab);
        void AddFrameToTab(DCSUITab tab, DCSUIFrame frame);
        void AddLabelToTab(DCSUITab tab, DCSUILabel label );
        /// <summary>
        /// Unlike AddFrameToTab and AddLabelToTab, the LED, text box and checkbox adders take no
        /// tab argument, so the caller does not name the target tab.
        /// </summary>
        void AddLedToTab(DCSUIItemLed led);
        void AddTextboxToTab(DCSUIItemTextBox textbox);
        void AddCheckboxToTab(DCSUIItemCheckbox checkbox);

        /// <summary>
        /// Here editable has no default, so every caller must pass it explicitly, unlike
        /// AddUiSource.
        /// </summary>
        void RemoveUiSource(DCSUIData data, bool editable);
        void RemoveLayout(DCSUILayout layout);
        void RemoveTab(DCSUITab tab);
        void RemoveFrame(DCSUIFrame frame);
        void RemoveLabel(DCSUILabel label);
        void RemoveLedFromTab(DCSUIItemLed led);
        void RemoveTextboxFromTab(DCSUIItemTextBox textbox);
        void RemoveCheckboxFromTab(DCSUIItemCheckbox checkbox);
        
        void UpdateLayout(DCSUILayout layout);
        void UpdateTab(DCSUITab tab);
        void UpdateFrame(DCSUIFrame frame);
        void UpdateLabel(DCSUILabel label );
        void UpdateLed(DCSUIItemLed led);
        void UpdateTextbox(DCSUIItemTextBox textbox);
        void UpdateCheckbox(DCSUIItemCheckbox checkbox);

        void LoadUiDataFromDb();
        /// <summary>
        /// The isUpdate flag lets one method cover both saving a layout anew and updating it, and
        /// the bool reports whether the save succeeded.
        /// </summary>
        bool SaveUiDataToDb(DCSUILayout layout, bool isUpdate);
        bool DeleteLayoutFromDb(DCSUILayout layout);
        bool ReLoadTabsForLayout(DCSUILayout layout);
        List<DcsProject> GetProjects();
        /// <summary>
        /// WriteProjectToFile and ReadProjectFile form a pair over a filename, as do the state
        /// machine and layout writer and reader pairs below.
        /// </summary>
        bool WriteProjectToFile(DcsProject project, string filename);
        DcsProject ReadProjectFile(string filename);
        DcsProject GetCurrentProject();
        void SetCurrentProject(DcsProject project);
        bool UpdateLayoutInCurrentProject();
        bool SetLayoutInUiManager(DCSUILayout layout);
        AS_StateMachine ReLoadStateMachine();
        DCSUILayout ReLoadLayout();
        bool WriteStateMachineToFile(AS_StateMachine stateMachine, string filename);
        AS_StateMachine ReadStateMachineFile(string filename);
        bool WriteLayoutToFile(DCSUILayout layout, string filename);
        DCSUILayout ReadLayoutFile(string filename);

             
    }
}
