using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace DynamicCellSupervisor.ViewModels
{
    /// <summary>
    /// The "Available Data" tab: the components, events, PLC items and configuration items the
    /// repository reported, read from the manager under its locks and refreshed each second.
    /// </summary>
    public class AutomationServerViewModel : ViewModelBase
    {
        private const int UPDATE_TIMER_INTERVAL = 1000;
        private readonly DCSUIManager _uiMgr;
        private readonly Timer _timer;

        public AutomationServerViewModel(DCSUIManager uiMgr)
        {
            Name = "AutomationServerViewModel";
            _uiMgr = uiMgr;
            _timer = new Timer(state => RaisePropertyChanged(""), null, UPDATE_TIMER_INTERVAL, UPDATE_TIMER_INTERVAL);
        }

        public List<KeyValuePair<string, bool>> Components
        {
            get { lock (_uiMgr.AvailableComponents) { return _uiMgr.AvailableComponents.ToList(); } }
        }

        public List<string> Events
        {
            get { lock (_uiMgr.AvailableEvents) { return _uiMgr.AvailableEvents.ToList(); } }
        }

        public List<KeyValuePair<string, string>> PlcItems
        {
            get { lock (_uiMgr.AvailablePlcItems) { return _uiMgr.AvailablePlcItems.ToList(); } }
        }

        public List<KeyValuePair<string, string>> CfgItems
        {
            get { lock (_uiMgr.AvailableCfgItems) { return _uiMgr.AvailableCfgItems.ToList(); } }
        }
    }
}
