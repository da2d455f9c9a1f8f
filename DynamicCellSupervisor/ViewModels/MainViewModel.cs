/*
 * Connects the main window to the automation server's repositories and to a state-machine runtime.
 * At construction it reads the event-bus address and port from config.xml, opens the repository
 * manager, loads the projects and builds one tab per layout tab. The start command builds a new
 * runtime engine from the selected project, pushes edited configuration values to the repository,
 * starts the engine and launches a worker thread. Until the engine stops, that thread copies
 * repository changes into the shared collections of the UI manager, which are locked, and sends
 * user edits back. The stop command and Exit stop the engine, and Exit also shuts down the
 * repository manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.IO;
using System.Windows;
using DynamicCellSupervisor.Commands;
using WelnoTec;
using DCSUIComponent;
using System.Collections.ObjectModel;
using WAIASCellSupervisorSharedComponents;
using WAIASApplicationLibrary;
using CyraRo;
using CalvoLix;
using AS_DynamicCellSUpervisorData;
using DCS_RunEngine;
using System.Threading;
using WAIASSystemReference;
using GarviTo;
using System.IO.Ports;
using GalleVex;

namespace DynamicCellSupervisor.ViewModels
{
    /// <summary>
    /// Data context of the main window, which calls Exit when the window closes.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        #region Declaration

        private const string MODULE_NAME                = "Dynamic Cell Supervisor";
        /// <summary>
        /// Milliseconds the worker thread sleeps between repository polls while the engine is
        /// active.
        /// </summary>
        private const int UPDATE_THREAD_SLEEP_INTERVAL  = 1000;
        /// <summary>
        /// Once the event list holds more than this many entries, the next event batch clears it
        /// first, so it can briefly exceed the limit by one batch.
        /// </summary>
        private const int MAX_EVENT_LIST_COUNT          = 100;
        /// <summary>
        /// Set by SetStateMachine from the UI manager's current project; UpdateRepoData writes live
        /// values into uiDataList and reads user edits from uiEditableList.
        /// </summary>
        private List<DCSUIData> uiDataList, uiEditableList;
        private List<AS_Data> cfgList                   = new List<AS_Data>();
        private AutomationServerRepositoryContainer ASRepo;
        /// <summary>
        /// Definition of the selected project's state machine; null means no project matched, and
        /// then Start does nothing.
        /// </summary>
        private AS_StateMachine stateMachine;
        private string _eventBusAddress                 = "" ;
        private int _eventBusPort;
        private bool _useAutoDetect                     = true;
        private readonly DCSUIManager uiMgr             = new DCSUIManager();
        private ObservableCollection<TabItem> _tabCollection = new ObservableCollection<TabItem>();
        private List<DcsProject> _projects = new List<DcsProject>();
        private int _selectedTabIndex;
        private bool _canPressStart;
        private bool _canPressStop;
        private List<string> _stateMachineList;
        private string _selectedStateMachine;

        public RelayCommand StartCommand { get; set; }
        public RelayCommand StopCommand { get; set; }
        public RelayCommand StateMachineChangedCommand { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// The order matters: StateMachineList must exist before InitializeStateMachineFromXml
        /// clears it, and the project must be selected before LoadTabs reads its layout.
        /// </summary>
        public MainViewModel()
        {
            Name = "MainViewModel";
            StateMachineList = new List<string>();
            // Placeholder that InitializeStateMachineFromXml replaces with the first project name,
            // or with null if there are no projects.
            SelectedStateMachine = "Initial Run";
            CanPressStart = true;
            CanPressStop = false;
            UpdateThreadActive = false;
            RepoMgr = null;
            SmRuntimeEngine = null;
            // Shows an error and ends the process if no event-bus configuration is found.
            InitializeRepositoryManager();
            InitializeStateMachineFromXml();
            LoadTabs();
            StartCommand = new RelayCommand(OnStartStateMachine);
            StopCommand = new RelayCommand(OnStopStateMachine);
            StateMachineChangedCommand = new RelayCommand(OnStateMachineChanged);
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// Worker loop flag; cleared by Exit and by the worker itself when the engine stops.
        /// </summary>
        public bool UpdateThreadActive { get; set; }
        public AutomationServerRepositoryManager RepoMgr { get; set; }
        /// <summary>
        /// Replaced with a new engine on every start; the running worker compares its captured
        /// engine with this value to know when to exit.
        /// </summary>
        public DCS_RunTimeEngine SmRuntimeEngine { get; set; }
        public ObservableCollection<TabItem> TabCollection
        {
            get { return _tabCollection; }
        }

        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }

            set
            {
                if (value != _selectedTabIndex)
                {
                    _selectedTabIndex = value;
                    RaisePropertyChanged("SelectedTabIndex");
                }
            }
        }
        public bool CanPressStart
        {
            get { return _canPressStart; }

            set
            {
                _canPressStart = value;
                RaisePropertyChanged("CanPressStart");
            }
        }
		public bool CanPressStop
        {
            get { return _canPressStop; }

            set
            {
                _canPressStop = value;
                RaisePropertyChanged("CanPressStop");
            }
        }
        /// <summary>
        /// A null value clears the current list in place instead of replacing it.
        /// </summary>
        public List<string> StateMachineList
        {
            get { return _stateMachineList; }
            set
            {
                if (value == null)
                {
                    _stateMachineList.Clear();
                }
                else
                {
                    _stateMachineList = value;
                }
                RaisePropertyChanged("StateMachineList");
            }
        }

        public string SelectedStateMachine
        {
            get { return _selectedStateMachine; }
            set
            {
                _selectedStateMachine = value;
                RaisePropertyChanged("SelectedStateMachine");
            }
        }
        #endregion Properties

        #region  private_methods
        /// <summary>
        /// Makes the named project current in the UI manager and reloads both UI data lists from
        /// it. An empty name changes nothing; an unknown name clears stateMachine but keeps the
        /// previous data lists.
        /// </summary>
        private void SetStateMachine(string name)
        {
            if (string.IsNullOrEmpty(name))
                return;

            var project = _projects.FirstOrDefault(p => p.ProjectName == name);
            if (project != null)
            {
                stateMachine = project.StateMachine;
                uiMgr.SetCurrentProject(project);
                this.uiDataList = this.uiMgr.GetAvailableUIData();
                this.uiEditableList = this.uiMgr.GetEditableItems();
            }
            else
            {
                stateMachine = null;
            }
        }

        /// <summary>
        /// Returns the layout tabs of the named project, or an empty list when the name is empty or
        /// the project or its layout is missing.
        /// </summary>
        private List<DCSUITab> GetAvailableTabsForProject(string name)
        {
            if (string.IsNullOrEmpty(name) || _projects == null)
                return new List<DCSUITab>();

            var project = _projects.FirstOrDefault(p => p.ProjectName == name);
            if (project != null && project.Layout != null)
            {
                DCSUILayout uiLayout = project.Layout;
                return uiLayout.Tabs;
            }

            return new List<DCSUITab>();
        }

        /// <summary>
        /// Rebuilds TabCollection from the selected project, with one DefaultViewModel tab per
        /// layout tab and a final Available Data tab. For example, a layout with two tabs gives
        /// three tab items.
        /// </summary>
        private void LoadTabs()
        {
            if (string.IsNullOrEmpty(this.SelectedStateMachine))
                return;

            List<DCSUITab> tabs = null;
            tabs = GetAvailableTabsForProject(this.SelectedStateMachine);

            if (tabs == null)
                return;

            // Cleared only once tabs are found, so an empty selection leaves the old tabs in
            // place.
            this.TabCollection.Clear();
            foreach (var tab in tabs)
            {
                this.TabCollection.Add(new TabItem
                {
                    TabName = tab.DisplayName,
                    TabContent = new DefaultViewModel(this.uiMgr, tab)
                });
            }
            this.TabCollection.Add(new TabItem
            {
                TabName = "Available Data",
                TabContent = new AutomationServerViewModel(this.uiMgr)
            });
        }

        /// <summary>
        /// Runs after the engine stops. It re-enables editing and clears the started flag on every
        /// tab whose content is named DefaultViewModel.
        /// </summary>
        private void UpdateEditableControls()
        {
            DefaultViewModel vm;
            foreach (var tabItem in this.TabCollection)
            {
                if (tabItem.TabContent.Name != "DefaultViewModel")
                    continue;
                vm = tabItem.TabContent as DefaultViewModel;
                if (vm != null)
                {
                    vm.UpdateEditableControls(true);
                    vm.IsStateMachineStarted = false;
                }
            }
        }
        /// <summary>
        /// Initialize Repo and start repository manager
        /// </summary>
        private void InitializeRepositoryManager()
        {
            // instantiate repo manager which creates all repos and opens the connection
            if (GetEBConnectionInfo())
            {
                // The custom events identifier read here is passed to the repository manager, so
                // the load comes first.
                CustomEventsAssmLoader.Load(null);
                RepoMgr = new AutomationServerRepositoryManager(MODULE_NAME,
                    CustomEventsAssmLoader.GetCustomEventsUID(), new Logger(1024, "WAI.LOG.DYNCELL.PIPE"), _eventBusAddress, _eventBusPort);
            }
            else
            {
                System.Windows.MessageBox.Show("Cannot find Configured IP Address/Port", "DCS Initialize Error", MessageBoxButton.OK);
                // The application cannot work without an event bus, so it shows the message and
                // ends with exit code 1.
                System.Environment.Exit(1);
            }
            // gets the defined event list from the System Reference class 
            SystemReference systemRef = new SystemReference();
            // Copies the name of every entry in the system reference event tree into an array,
            // which becomes the set of events the manager listens for.
            ReferenceEntry[] events = systemRef.EventTree.ToArray();
            string[] arrevents = new string[events.Count()];
            for (int i = 0; i < events.Count(); i++)
            {
                arrevents[i] = events[i].Name;
            }
            // The container is created before Start so ASRepo exists when the worker first polls
            // it.
            ASRepo = RepoMgr.CreateRepoContainer();
            RepoMgr.AddEventsToListen(arrevents);
            RepoMgr.Start();
        }

        /// <summary>
        /// Obtain different eventbus config from xml file
        /// </summary>
        private bool GetEBConnectionInfo()
        {
            // Returns true only when config.xml exists, loads, and network adapters can be listed.
            // In every other case it returns false with the default address and port already set.
            bool bRetVal = false;
            string FileName = "config.xml";
            string xmlPath = Path.Combine(ApplicationSetting.GetEventBusConfigDir(), FileName);
            ConfigSettings config = null;
            AdapterInformationCollection adapterInfo = null;
            NetworkHelper.GetAdapters();
            string ip = "127.0.0.1";
            string busport = "4561";
            string messagePort;

            _eventBusAddress = ip;
            _eventBusPort = Convert.ToInt32(busport, 10);
            _useAutoDetect = true;
            if (!System.IO.File.Exists(xmlPath))
            {
                return bRetVal;
            }
            // Returns false if the file exists but does not load.
            config = DALNEZOConfigHelper.Load<ConfigSettings>(xmlPath);
            if (config == null)
            {
                return bRetVal;
            }
            // A failure to list adapters is ignored here and becomes a false return through the
            // null check below.
            try
            {
                adapterInfo = NetworkHelper.GetAdapters();
            }
            catch
            {
                
            }
            
            if (adapterInfo == null)
            {
                return bRetVal;
            }

            messagePort = config.GetValue("Message Port");

            // A Message Port value that is missing or not a number falls back to 4561. For
            // example, "5000" gives port 5000 and "abc" gives 4561.
            try {
                _eventBusPort = Convert.ToInt32(messagePort, 10);
            } catch {
                _eventBusPort = Convert.ToInt32(busport, 10);
            }

            // A Multicell Support value of "1" turns off auto-detect; any other value, including a
            // missing one, leaves it on.
            if (config.GetValue("Multicell Support") == "1")
            {
                _useAutoDetect = false;
            }
            else
            {
                _useAutoDetect = true;
            }
            // Uses the address of the first adapter whose name equals Bound Adapter; with no match
            // the address stays 127.0.0.1.
            for (int i = 0; i < adapterInfo.Count; i++)
            {
                if (adapterInfo[i].Name == config.GetValue("Bound Adapter"))
                {
                    ip = adapterInfo[i].Address;
                    break;
                }
            }
            
            _eventBusAddress = ip;

            return true;

        }

        /// <summary>
        /// Load state machine definitions from XML files (tabs+status).
        /// </summary>
        private void InitializeStateMachineFromXml()
        {
            // Each project becomes one entry in the state-machine dropdown, in the order the UI
            // manager returns them.
            _projects = uiMgr.GetProjects();
            // Reset lists
            StateMachineList.Clear();
            // Populate the project (state-machine) dropdown.
            foreach (var project in _projects)
            {
                StateMachineList.Add(project.ProjectName);
            }
            // Set the first state machine as selected and set the corresponding parameters
            SelectedStateMachine = StateMachineList.Count > 0 ? StateMachineList[0] : null;
            SetStateMachine(SelectedStateMachine);
        }

        /// <summary>
        /// Add configuration items to Repo
        /// </summary>
        private bool AddCfgListToRepo()
        {
            // Writes the default value of every configuration item in the current project to the
            // repository; the worker calls it once before polling.
            bool bRetVal = false;

            foreach (var item in uiMgr.GetCurrentProject().ConfigurationItems)
            {
                this.RepoMgr.UpdateConfigEntry(item.Name, item.DefaultValue);
            }

            return bRetVal;
        }
        /// <summary>
        /// Updates repository data items if available
        /// </summary>
        private void UpdateRepoData()
        {
            // Each repository collection is copied only when its DataChanged flag is set. Every
            // copy runs under a lock on the UI manager collection it replaces, because the worker
            // thread and the UI both use them.
            if (ASRepo.DataChanged)
            {
                if (ASRepo.Connections.DataChanged)
                {
                    var dataAr = ASRepo.Connections.GetDataAr();
                    lock (uiMgr.AvailableComponents) {
                        uiMgr.AvailableComponents.Clear();
                        foreach (var item in dataAr) {
                            // Connection state is also written into matching CONFIG_ITEM display
                            // data, with names compared case-insensitively through ToUpper.
                            uiMgr.AvailableComponents.Add(item.Name, item.Active);
                            // update ui data list
                            foreach (DCSUIData data in this.uiDataList)
                            {
                                if (data.SourceType == UIDataType.CONFIG_ITEM
                                    && data.Name.ToUpper().Equals(item.Name.ToUpper()))
                                {
                                    data.ItemValue = item.Active.ToString(); // required for updating UI
                                }
                            }
                        }
                    }
                }
                if (ASRepo.Events.DataChanged)
                {
                    var dataAr = ASRepo.Events.GetDataAr();
                    lock (uiMgr.AvailableEvents) {
                        // Events are added and not replaced, so the list is only cleared when it
                        // holds more than 100. For example, at 101 entries a batch of 5 leaves 5
                        // entries.
                        if (uiMgr.AvailableEvents.Count > MAX_EVENT_LIST_COUNT) {
                            uiMgr.AvailableEvents.Clear();
                        }
                        foreach (var item in dataAr) {
                            uiMgr.AvailableEvents.Add(item.EventType + " From: " + item.EventSource);
                        }
                    }
                }
                if (ASRepo.PlcItems.DataChanged)
                {
                    var dataAr = ASRepo.PlcItems.GetDataAr();
                    lock (uiMgr.AvailablePlcItems)
                    {
                        uiMgr.AvailablePlcItems.Clear();
                        foreach (var item in dataAr)
                        {
                            uiMgr.AvailablePlcItems.Add(item.Record.Name, item.Record.Value);
                            // update ui data list
                            foreach (DCSUIData data in this.uiDataList)
                            {
                                if (data.SourceType == UIDataType.PLC_ITEM
                                    && data.Name.ToUpper().Equals(item.Record.Name.ToUpper()))
                                {
                                    data.ItemValue = item.Record.Value; // required for updating UI
                                }
                            }
                        }
                    }
                }

                if (ASRepo.ConfigItems.DataChanged)
                {
                    var dataAr = ASRepo.ConfigItems.GetDataAr();
                    lock (uiMgr.AvailableCfgItems)
                    {
                        uiMgr.AvailableCfgItems.Clear();
                        foreach (var item in dataAr)
                        {
                            // A null repository value is stored as an empty string in the
                            // available list, but the display data below gets the raw value.
                            uiMgr.AvailableCfgItems.Add(item.Record.Label, (item.Record.Value == null) ? "" : item.Record.Value);
                            // update ui data list
                            foreach (DCSUIData data in this.uiDataList)
                            {
                                if (data.SourceType == UIDataType.CONFIG_ITEM
                                    && data.Name.ToUpper().Equals(item.Record.Label.ToUpper()))
                                {
                                    // Read-only items take the repository value. For editable
                                    // items the UI value wins, and a differing value is written
                                    // back to the repository.
                                    if (!data.IsEditable)
                                    {
                                        data.ItemValue = item.Record.Value; // required for updating UI
                                    }
                                    else
                                    {
                                        if (data.ItemValue != item.Record.Value)
                                        {
                                            this.RepoMgr.UpdateConfigEntry(item.Record.Label, data.ItemValue);
                                        }
                                    }
                                }
                            }
                            }
                        }
                    }
                // Publishes the updated display data once all changed collections have been
                // applied.
                uiMgr.UpdateDisplayItems(this.uiDataList);
            }
            {
                // UI data exists, check updated editable values from user
                var dataAr = ASRepo.ConfigItems.GetDataAr();
                // This block runs on every call, whether or not the repository changed, so user
                // edits reach the repository at least once per poll.
                if (dataAr == null)
                    return;
                // update repo's value by ui data value if user edited data value.
                foreach (DCSUIData data in this.uiEditableList)
                {
                    foreach (var item in dataAr)
                    {
                        // Check if the UI data is the same as the editable data.
                        if (data.SourceType == UIDataType.CONFIG_ITEM
                            && data.Name.ToUpper().Equals(item.Record.Label.ToUpper())
                            && data.ItemValue != item.Record.Value)
                        {
                            //update repo
                            this.RepoMgr.UpdateConfigEntry(item.Record.Label, data.ItemValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Worker thread body. It seeds the configuration, then polls about once a second until
        /// UpdateThreadActive is cleared or another start replaces the engine it captured. When the
        /// engine is no longer active, it runs the stop handler and resets the editable controls
        /// itself, then ends.
        /// </summary>
        private void UpdateRepoDataThread()
        {
            if (this.ASRepo == null)
                return;
            // A later Start replaces SmRuntimeEngine; this worker then leaves its loop.
            DCS_RunTimeEngine engine = this.SmRuntimeEngine;
            AddCfgListToRepo();
            UpdateThreadActive = true;

            // Comparing references lets a worker from an earlier run end without touching the
            // engine built by a later start.
            while (this.UpdateThreadActive && engine == this.SmRuntimeEngine)
            {
                UpdateRepoData();
                // Reads the current engine, which the loop condition has just matched to the
                // captured one.
                if (this.SmRuntimeEngine.IsActive)
                {
                    System.Threading.Thread.Sleep(UPDATE_THREAD_SLEEP_INTERVAL);
                }
                else
                {
                    this.UpdateThreadActive = false;
                    OnStopStateMachine();
                    StopUI();
                }
            }
        }
        
        /// <summary>
        /// Starts the current engine only if one exists and is not already active.
        /// </summary>
        private void StartStateMachine()
        {
            if (this.SmRuntimeEngine != null)
            {
                if (!this.SmRuntimeEngine.IsActive)
                {
                    this.SmRuntimeEngine.StartMachine();
                }
            }
        }

        /// <summary>
        /// Stops the current engine only if one exists and is active, so repeated stops do nothing.
        /// </summary>
        private void StopStateMachine()
        {
            if (this.SmRuntimeEngine != null)
            {
                if (this.SmRuntimeEngine.IsActive)
                {
                    this.SmRuntimeEngine.StopMachine();
                }
            }
        }
        #endregion  private_methods
        #region  public_methods

        /// <summary>
        /// Called when the main window closes. Clearing the flag ends the worker loop, and after
        /// the engine stops, the 500 ms wait runs before the logger and then the repository manager
        /// are stopped.
        /// </summary>
        public void Exit()
        {
            this.UpdateThreadActive = false;
            StopStateMachine();
            Thread.Sleep(500);
            if (RepoMgr != null)
            {
                RepoMgr.m_Logger.Add(LoggerEntryType.Information, "Exiting System");
                RepoMgr.m_Logger.Stop();
                RepoMgr.Stop();
            }
        }
        #region Command Handlers
        /// <summary>
        /// Bound to the state-machine selection. It makes the chosen project current and rebuilds
        /// its tabs.
        /// </summary>
        private void OnStateMachineChanged()
        {
            SetStateMachine(SelectedStateMachine);
            LoadTabs();
        }
        /// <summary>
        /// The order is: disable Start, build the engine, send each tab's pending data and lock its
        /// editing, write the edited configuration items, sync the repository once, start the
        /// engine, launch the worker and enable Stop. Last, start each tab's timer and mark it as
        /// started.
        /// </summary>
        private void OnStartStateMachine()
        {
            // With no project selected there is no state machine or UI data to run.
            if (this.stateMachine == null)
                return;
            CanPressStart = false;
            // A new engine is built on every start from the current stateMachine.
            SmRuntimeEngine = new DCS_RunTimeEngine(RepoMgr, this.stateMachine);

            if (uiMgr != null)
            {
                DefaultViewModel vm;
                foreach (var tabItem in this.TabCollection)
                {
                    if (tabItem.TabContent.Name != "DefaultViewModel")
                        continue;
                    vm = tabItem.TabContent as DefaultViewModel;
                    if (vm != null)
                    {
                        // Tab data is sent before GetUpdatedCfgItems, which reads the changed
                        // configuration values of the selected project so they can be written to
                        // the repository.
                        vm.SendUpdatedData();
                        vm.UpdateEditableControls(false);
                    }
                }
                Dictionary<string, string> newCfgItems = uiMgr.GetUpdatedCfgItems(SelectedStateMachine);
                foreach (KeyValuePair<string, string> kvp in newCfgItems)
                {
                    this.RepoMgr.UpdateConfigEntry(kvp.Key, kvp.Value);
                }
            }
            // One synchronous pass, so the repository and display data are current before the
            // engine starts.
            UpdateRepoData();
            StartStateMachine();
            RepoMgr.m_Logger.Add(LoggerEntryType.Information, "Starting State Machine: ");

            Thread updateRepoDataThread = new Thread(UpdateRepoDataThread);
            updateRepoDataThread.Start();
            // Stop is enabled about 100 ms after the worker thread is launched.
            Thread.Sleep(100);
            CanPressStop = true;
            DefaultViewModel tabViewModel;
            foreach (var tabItem in this.TabCollection)
            {
                if (tabItem.TabContent.Name != "DefaultViewModel")
                    continue;
                tabViewModel = tabItem.TabContent as DefaultViewModel;
                if (tabViewModel != null)
                {
                    tabViewModel.StartTimer();
                    tabViewModel.IsStateMachineStarted = true;
                }
            }

        }

        /// <summary>
        /// Swaps the button states and stops the engine. The worker sees the engine inactive on its
        /// next pass, calls this handler again and then resets the editable controls through
        /// StopUI.
        /// </summary>
        private void OnStopStateMachine()
        {
            CanPressStop = false;
            CanPressStart = true;
            StopStateMachine();
        }

        /// <summary>
        /// Called from the worker thread when the engine stops, to return the tabs to edit mode.
        /// </summary>
        private void StopUI()
        {
            UpdateEditableControls();

        }
        #endregion

        #endregion  public_method
    }
}
