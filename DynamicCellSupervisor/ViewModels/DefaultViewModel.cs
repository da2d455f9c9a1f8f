using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using DCSUIComponent;

namespace DynamicCellSupervisor.ViewModels
{
    /// <summary>
    /// One layout tab: a view model per frame, label and item, each placed by its origin. While
    /// the state machine runs, a timer copies the items' values into their view models each second.
    /// </summary>
    public class DefaultViewModel : ViewModelBase
    {
        private const int UPDATE_TIMER_INTERVAL = 1000;
        private readonly DCSUIManager _uiMgr;
        private readonly Dictionary<ViewModelBase, DCSUIItem> _itemOf = new Dictionary<ViewModelBase, DCSUIItem>();
        private Timer _timer;
        private bool _isStateMachineStarted;

        public DefaultViewModel(DCSUIManager uiMgr, DCSUITab tab)
        {
            ViewModelBase vm;

            Name = "DefaultViewModel";
            _uiMgr = uiMgr;
            Items = new ObservableCollection<ViewModelBase>();
            foreach (DCSUIFrame frame in tab.Frames)
            {
                Items.Add(new ItemFrameViewModel(frame));
            }
            foreach (DCSUILabel label in tab.Labels)
            {
                Items.Add(new ItemLabelViewModel(label));
            }
            foreach (DCSUIItem item in tab.Items)
            {
                if (item is DCSUIItemLed)
                    vm = new ItemLedViewModel((DCSUIItemLed)item);
                else if (item is DCSUIItemTextBox)
                    vm = new ItemTextAndBoxViewModel((DCSUIItemTextBox)item);
                else if (item is DCSUIItemCheckbox)
                    vm = new ItemCheckboxViewModel((DCSUIItemCheckbox)item);
                else
                    continue;
                Items.Add(vm);
                _itemOf[vm] = item;
            }
        }

        public ObservableCollection<ViewModelBase> Items { get; private set; }

        public bool IsStateMachineStarted
        {
            get { return _isStateMachineStarted; }
            set
            {
                _isStateMachineStarted = value;
                RaisePropertyChanged("IsStateMachineStarted");
            }
        }

        /// <summary>
        /// True lets the operator edit the editable items; false locks every item while the
        /// machine runs.
        /// </summary>
        public void UpdateEditableControls(bool editable)
        {
            foreach (ViewModelBase vm in Items)
            {
                if (vm is ItemTextAndBoxViewModel box)
                    box.IsEnabled = editable && box.IsEditable;
                else if (vm is ItemCheckboxViewModel check)
                    check.IsEnabled = editable;
            }
        }

        /// <summary>
        /// Hands the operator's values of the editable items to their items and bound data, and
        /// through the manager to every item bound to the same data.
        /// </summary>
        public void SendUpdatedData()
        {
            List<DCSUIData> edited = new List<DCSUIData>();
            string value;

            foreach (KeyValuePair<ViewModelBase, DCSUIItem> pair in _itemOf)
            {
                if (pair.Key is ItemTextAndBoxViewModel box && box.IsEditable)
                    value = box.ItemValue;
                else if (pair.Key is ItemCheckboxViewModel check && pair.Value.IsEditable)
                    value = check.Status ? "True" : "False";
                else
                    continue;
                pair.Value.ItemValue = value;
                if (pair.Value.UIData != null)
                {
                    pair.Value.UIData.ItemValue = value;
                    edited.Add(pair.Value.UIData);
                }
            }
            _uiMgr.UpdateDisplayItems(edited);
        }

        /// <summary>
        /// Refreshes the view models each second; the tick after IsStateMachineStarted turns false
        /// is the last.
        /// </summary>
        public void StartTimer()
        {
            if (_timer == null)
            {
                _timer = new Timer(OnTimer, null, UPDATE_TIMER_INTERVAL, UPDATE_TIMER_INTERVAL);
            }
        }

        private void OnTimer(object state)
        {
            string value;

            foreach (KeyValuePair<ViewModelBase, DCSUIItem> pair in _itemOf)
            {
                value = (pair.Value.UIData == null ? pair.Value.ItemValue : pair.Value.UIData.ItemValue) ?? "";
                if (pair.Key is ItemLedViewModel led)
                    led.Status = value.ToUpper() == "TRUE";
                else if (pair.Key is ItemTextAndBoxViewModel box)
                    box.ItemValue = value;
                else if (pair.Key is ItemCheckboxViewModel check)
                    check.Status = value.ToUpper() == "TRUE";
            }
            if (!IsStateMachineStarted && _timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }
    }
}
