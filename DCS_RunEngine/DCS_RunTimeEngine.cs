/*
 * Runs a configured state machine on its own thread. It takes the first STARTUP, BACKGROUND and
 * EXIT states from the machine's state list, then walks each state's ENTRY, TRANSITION and EXIT
 * stages in turn, retrying a stage until it reports completion. Transition stages read queued
 * events and connection states from a repository container, mark triggers complete, run the
 * actions of the first complete transition and name the next state. Action stages write config
 * entries and PLC items and send XML events. Background stages run on every retry pass against a
 * second container, and the EXIT state's stages run once after the main loop ends.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Threading;

using WAIASCellSupervisorSharedComponents;
using GalleVex;
using WAIASEventBusFoundation;

using AS_DynamicCellSUpervisorData;


namespace DCS_RunEngine
{
    /// <summary>
    /// Holds the state of a single run. RunThread sets the stage and container fields, and
    /// StartMachine and StopMachine work only through the two flags.
    /// </summary>
    public class DCS_RunTimeEngine
    {
        /// <summary>
        /// Supplies the logger, the peer manager and config writes, and creates and destroys the
        /// two containers used by RunThread.
        /// </summary>
        private AutomationServerRepositoryManager _RepoMgr;      
        /// <summary>
        /// Container for the main states and the exit state. It is created only after a STARTUP
        /// state is found.
        /// </summary>
        private AutomationServerRepositoryContainer _StateMachineContainer;
        /// <summary>
        /// Container used only by the background stages. It is created only when the background
        /// state has at least one ENTRY, TRANSITION or EXIT stage, and stays null otherwise.
        /// </summary>
        private AutomationServerRepositoryContainer _backgroundContainer;
        private AS_StateMachine _ActiveStateMachine;
        /// <summary>
        /// Set by a completed transition stage and read at the top of each pass of the outer loop.
        /// Starting from the STARTUP state, this is how the run moves from one state to the next.
        /// </summary>
        private AS_State nextState = null;
        /// <summary>
        /// First BACKGROUND state in the list, or null. Its three stage fields below are looked up
        /// once, before the loop starts.
        /// </summary>
        private AS_State backgroundState = null;
        private AS_Stage backgroundEntryStage = null;
        private AS_Stage backgroundTransitionStage = null;
        private AS_Stage backgroundExitStage = null;
        /// <summary>
        /// First EXIT state in the list, or null. Its stages are looked up before the loop and run
        /// only after the loop has stopped.
        /// </summary>
        private AS_State exitState = null;
        private AS_Stage exitEntryStage = null;
        private AS_Stage exitTransitionStage = null;
        private AS_Stage exitExitStage = null;


        /// <summary>
        /// Backs IsActive. It is true from StartMachine until RunThread returns, which includes the
        /// exit-state work and container teardown.
        /// </summary>
        private bool _ThreadActive = false;
        /// <summary>
        /// Loop flag checked by every loop in RunThread. It is cleared by StopMachine or by a
        /// transition into an EXIT-type state.
        /// </summary>
        private bool _mainThreadLoopActive = false;

        /// <summary>
        /// Milliseconds between retries of an incomplete stage, and the wait when no next state is
        /// set.
        /// </summary>
        private static int SLEEP_LOOP_TIME = 250;
        /// <summary>
        /// Milliseconds paused between leaving one state and starting the next, unless the next
        /// state is of EXIT type.
        /// </summary>
        private static int SLEEP_STATE_TRANSITION = 50;
        /// <summary>
        /// Milliseconds waited after the exit state's stages have run and before the containers are
        /// destroyed.
        /// </summary>
        private static int SLEEP_EXIT_WAIT = 1000;


        public bool IsActive 
        {
            get { return _ThreadActive; }
        }

        /// <summary>
        /// Passed to GetFirstEvent as its exclusion list whenever a transition stage pulls the next
        /// event.
        /// </summary>
        private List<string> excludeEventList = new List<string>(new string[] { "ASESys_Status" });

        /// <summary>
        /// Private, so an engine can only be built with a repository manager and a state machine.
        /// Logging through _RepoMgr depends on both.
        /// </summary>
        private DCS_RunTimeEngine() { }

        public DCS_RunTimeEngine(AutomationServerRepositoryManager mgr, AS_StateMachine machine)
        {
            _RepoMgr = mgr;
            _ActiveStateMachine = machine;
            Log("In ctor");
        }

        /// <summary>
        /// Every engine message goes through here with a fixed prefix, so log lines from this class
        /// can be told apart.
        /// </summary>
        public void _log(String strDebug)
        {        
            _RepoMgr.m_Logger.Add("[DCS RunTime Eng]" + strDebug);
        }

        public void Log(String strDebug)
        {
            Log(1, strDebug);
        }

        /// <summary>
        /// Level is written as two digits. For example, Log(1, "In ctor") becomes "[DCS RunTime
        /// Eng]01:In ctor".
        /// </summary>
        public void Log(int level, String strDebug)
        {
            _log(level.ToString("00") + ":" + strDebug);
        }
             
        /// <summary>
        /// Only acts while no run thread is active, so repeated calls do not start a second thread.
        /// </summary>
        public void StartMachine()
        {
            if (_ThreadActive == false)
            {
                Thread t = new Thread(new ThreadStart(this.RunThread));
                // Both flags are set before Start, so RunThread never sees the loop flag cleared
                // at the moment it begins.
                _ThreadActive = true;                
                _mainThreadLoopActive = true;
                t.Start();
                Log("StartMachine()");
            }
        }

        /// <summary>
        /// Clears only the loop flag. The thread still runs the exit state and destroys its
        /// containers, so watch IsActive to know when it has really ended.
        /// </summary>
        public void StopMachine()
        {
            _mainThreadLoopActive = false;
            Log("StopMachine()");
        }

        /// <summary>
        /// Thread body. It finds the special states, builds containers, drives the state and stage
        /// loops, runs the exit state, then releases the containers and clears IsActive.
        /// </summary>
        private void RunThread()
        {
            AS_State currentState = null;
            backgroundState = null;
            exitState = null;

            // Only the first state of each type is kept. A later STARTUP, BACKGROUND or EXIT state
            // in the list is ignored.
            foreach (AS_State state in _ActiveStateMachine.StateList)
            {
                if (currentState == null && state.Type == DCS_StateType.STARTUP)
                {
                    currentState = state;
                    Log("STARTUP State Found: " + state.Name);
                }
                else if (backgroundState == null && state.Type == DCS_StateType.BACKGROUND)
                {
                    backgroundState = state;
                    Log("BACKGROUND State Found: " + state.Name);
                }
                else if (exitState == null && state.Type == DCS_StateType.EXIT)
                {
                    exitState = state;
                    Log("EXIT State Found: " + state.Name);
                }
            }

            // Without a STARTUP state the thread ends at once. No container is created and no exit
            // state runs.
            if (currentState == null)
            {
                _ThreadActive = false;             
                return;
            }

            nextState = currentState;
            _StateMachineContainer = _RepoMgr.CreateRepoContainer();            

            if (backgroundState != null)
            {
                // Each Find returns the first stage of that type, or null. A null stage is simply
                // skipped during background processing.
                backgroundEntryStage = backgroundState.StageList.Find(delegate(AS_Stage i) { return i.Type == DCS_StageType.ENTRY; });
                backgroundTransitionStage = backgroundState.StageList.Find(delegate(AS_Stage i) { return i.Type == DCS_StageType.TRANSITION; });
                backgroundExitStage = backgroundState.StageList.Find(delegate(AS_Stage i) { return i.Type == DCS_StageType.EXIT; });

                if (backgroundEntryStage != null || backgroundTransitionStage != null || backgroundExitStage != null)
                {
                    _backgroundContainer = _RepoMgr.CreateRepoContainer();
                }
            }

            if (exitState != null)
            {
                exitEntryStage = exitState.StageList.Find(delegate(AS_Stage i) { return i.Type == DCS_StageType.ENTRY; });
                exitTransitionStage = exitState.StageList.Find(delegate(AS_Stage i) { return i.Type == DCS_StageType.TRANSITION; });
                exitExitStage = exitState.StageList.Find(delegate(AS_Stage i) { return i.Type == DCS_StageType.EXIT; });
            }

            Log("Starting RunTime Thread Loop");
            // The loop flag is set by StartMachine, so a StopMachine call made before this point
            // still holds.

            while (_mainThreadLoopActive)
            {
                // Every state begins at ENTRY. The switch below moves the stage type from ENTRY to
                // TRANSITION to EXIT, and EXIT sets breakOut so the state ends after that stage.
                DCS_StageType nextStgType = DCS_StageType.ENTRY;
                bool         breakOut     = false;

                currentState = nextState;
                nextState = null;

                if (currentState != null)
                {
                    Log("Starting State: " + currentState.Name);
                    // Reset runs each time a state is entered, including re-entry of a state
                    // already visited.
                    currentState.Reset();

                    // The log shows the event count before GetDataList is called. The returned
                    // list is not used here.
                    if (currentState.RemoveEvents == true)
                    {
                        Log("Removing > " + _StateMachineContainer.Events.EventListCount + "< Events from Event Repo");
                       
                        _StateMachineContainer.Events.GetDataList();
                    }
                }

                while (_mainThreadLoopActive && currentState != null && !breakOut)
                {
                    AS_Stage currentStage = null;
                    bool stageComplete = false;

                    // If a state has no stage of the current type, Find gives null, the retry loop
                    // below is skipped, and the next stage type is tried on the next pass.
                    switch (nextStgType)
                    {
                        case DCS_StageType.ENTRY:
                            currentStage = currentState.StageList.Find(i => i.Type == DCS_StageType.ENTRY);
                            nextStgType = DCS_StageType.TRANSITION;
                            Log("Starting ENTRY Stage of State:" + currentState.Name);
                            break;
                        case DCS_StageType.TRANSITION:
                            currentStage = currentState.StageList.Find(i => i.Type == DCS_StageType.TRANSITION);
                            nextStgType = DCS_StageType.EXIT;
                            Log("Starting TRANSITION Stage of State:" + currentState.Name);
                            break;
                        case DCS_StageType.EXIT:
                            currentStage = currentState.StageList.Find(i => i.Type == DCS_StageType.EXIT);
                            breakOut = true;
                            Log("Starting EXIT Stage of State:" + currentState.Name);
                            break;
                        default:
                            break;
                    }

                    while (_mainThreadLoopActive && currentStage != null && stageComplete == false)
                    {
                        // ProcessStage is retried every SLEEP_LOOP_TIME until it reports
                        // completion. An ENTRY or EXIT action stage therefore repeats all of its
                        // actions each pass until every write and send succeeds, so writes and
                        // sends can happen more than once.
                        stageComplete = ProcessStage(_StateMachineContainer, currentStage);

                        if (stageComplete == false)
                        {
                            Thread.Sleep(SLEEP_LOOP_TIME);
                        }
                        else
                        {
                            // Only a transition stage can set nextState. An action stage
                            // completing just lets the stage sequence move on.
                            AS_TransitionStage transStage = currentStage as AS_TransitionStage;

                            if (transStage != null)
                            {
                                nextState = transStage.destinationState;

                                // When the stage completes but its destination name matched no
                                // state, the state is reset and the same transition stage is
                                // retried after SLEEP_LOOP_TIME.
                                if (nextState == null)
                                {
                                    currentState.Reset();
                                    stageComplete = false;
                                    Thread.Sleep(SLEEP_LOOP_TIME);
                                }   
                            }
                        }

                        // Background stages run once on every retry pass of the current stage,
                        // whether or not that stage completed.
                        if (backgroundState != null)
                        {
                            // Each background stage's result replaces the one before, so update
                            // reflects only the last stage that ran. For example, entry true and
                            // then transition false gives false.
                            bool update = true;                            

                            if (backgroundEntryStage != null)
                            {
                                update = ProcessStage(_backgroundContainer, backgroundEntryStage);
                            }

                            if (backgroundTransitionStage != null)
                            {
                                update = ProcessStage(_backgroundContainer, backgroundTransitionStage);
                            }

                            if (backgroundExitStage != null)
                            {
                                update = ProcessStage(_backgroundContainer, backgroundExitStage);
                            }

                            if (update == true)
                            {
                                _backgroundContainer.Events.GetDataList();
                            }
                        }
                    }
                }

                // Reached after a state's EXIT stage, or after the loop flag was cleared.
                // nextState then holds whatever the transition stage last set.
                if (nextState != null)
                {
                    if (nextState.Type != DCS_StateType.EXIT)
                    {
                        Thread.Sleep(SLEEP_STATE_TRANSITION);
                    }
                    else
                    {
                        // Moving into an EXIT-type state ends the main loop instead of running
                        // that state here. Its stages then run once below, through the exitState
                        // fields.
                        _mainThreadLoopActive = false;
                    }
                }
                else
                {
                    // nextState is null when the loop was stopped, or when the state had no
                    // transition stage that set one. In that case the next pass has no state to
                    // run, so it only waits while the loop stays active.
                    Log("'nextState' is null! THIS IS AN ERROR AND SHOULD NEVER HAPPEN!!");
                    // Waits so that a pass with no state to run does not spin.
                    Thread.Sleep(SLEEP_LOOP_TIME);
                } 
            }

            // Each exit stage is processed once and its result is ignored, so an incomplete exit
            // stage is not retried.
            if (exitState != null)
            {
                Log("Processing EXIT State:" + exitState.Name);

                if (exitEntryStage != null)
                {
                    ProcessStage(_StateMachineContainer, exitEntryStage);
                }

                if (exitTransitionStage != null)
                {
                    ProcessStage(_StateMachineContainer, exitTransitionStage);
                }

                if (exitExitStage != null)
                {
                    ProcessStage(_StateMachineContainer, exitExitStage);
                }

                // Gives the exit stage's writes and sends time to go out before the containers are
                // destroyed.
                Thread.Sleep(SLEEP_EXIT_WAIT);
            }

            _RepoMgr.DestroyRepoContainer(_StateMachineContainer);
            _RepoMgr.DestroyRepoContainer(_backgroundContainer);

            _ThreadActive = false;            
        }

        /// <summary>
        /// Fills in the StrData of one event data item. Dynamic data refreshes its own value and
        /// its source's value, then calls Update. Other data just takes the value that
        /// GetDataFromSource returns.
        /// </summary>
        private void Update_AS_Data(AutomationServerRepositoryContainer currentContainer, AS_Data dataItem, List<EventItem> eventList)
        {
            AS_DynamicData newData = dataItem as AS_DynamicData;

            if (newData != null)
            {
                Log("Action.Data.DynamicData:"+
                    "Destination: " + newData.Name + 
                    ", Type:" + newData.Type +
                    "! Source: " + (newData.sourceData == null ? "" : newData.sourceData.Name + ", Type:" + newData.Type) + 
                    "Action:" + newData.Action);

                // Both values are read before Update is called, so Update sees the current
                // destination and source values together.
                newData.StrData       = GetDataFromSource(currentContainer, newData, eventList);

                if (newData.sourceData != null)
                {
                    newData.sourceData.StrData = GetDataFromSource(currentContainer, newData.sourceData, eventList);
                }

                newData.Update();  
            }
            else
            {
                dataItem.StrData = GetDataFromSource(currentContainer, dataItem, eventList);
            }
        }

        /// <summary>
        /// Refreshes the data values of an event action before the event is sent. ProcessActionList
        /// calls it just before SendEvent packs the same EventDataList into XML.
        /// </summary>
        private void UpdateEventData(AutomationServerRepositoryContainer currentContainer, AS_Event evnt, List<EventItem> eventList)
        {
            List<AS_Data> dataList = evnt.EventDataList;

            for (int i = 0, count = dataList.Count; i < count; ++i)
            {
                AS_Data currentData = dataList[i];

                // DataList is followed at most two levels down. Of an entry's children, one without
                // a list is updated itself, and one with a list only through its own children.
                if (currentData.DataList == null)
                {
                    Update_AS_Data(currentContainer, currentData, eventList);
                }
                else
                {
                    for (int j = 0, len = currentData.DataList.Count; j < len; ++j)
                    {
                        if (currentData.DataList[j].DataList != null)
                        {
                            // A grandchild's own DataList is not followed further. Each of its
                            // entries is passed to Update_AS_Data as it stands.
                            List<AS_Data> embeddedData = currentData.DataList[j].DataList;

                            for (int k = 0; k < embeddedData.Count; k++)
                            {
                                AS_Data nextData = embeddedData[k];
                                Update_AS_Data(currentContainer, nextData, eventList);
                            }
                        }
                        else
                        {
                            Update_AS_Data(currentContainer, currentData.DataList[j], eventList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Feeds one pulled event to every trigger of every transition in the stage. It returns
        /// true only if at least one event trigger matched this event, which tells the caller to
        /// keep the event for the actions.
        /// </summary>
        private bool UpdateTransitionStage(AutomationServerRepositoryContainer currentContainer, AS_TransitionStage transStage, EventItem evItem)
        {
            bool update = false;

            for (int i = 0, count = transStage.TransitionList.Count; i < count; ++i)
            {
                AS_Transition trans = transStage.TransitionList[i];

                for (int j = 0, lim = trans.triggerList.Count; j < lim; ++j)
                {
                    AS_Trigger currentTrigger = trans.triggerList[j];

                    AS_EventTrigger evtTrigger = currentTrigger as AS_EventTrigger;

                    if (evtTrigger != null)
                    {
                        // Once an event trigger is complete, later events are not checked against
                        // it, so the first matching event is the one whose data is kept.
                        if (evtTrigger.Complete == false)
                        {
                            // With no event pulled, that is when only DataChanged kept the
                            // caller's loop going, event triggers stay as they are.
                            if (evtTrigger.Complete == false && evItem != null)
                            {
                                // An empty SourceComponent accepts the event from any source.
                                // Otherwise both the source and the event type must match exactly.
                                if ((evtTrigger.SourceComponent.Equals(String.Empty) || evtTrigger.SourceComponent.Equals(evItem.EventSource)) &&
                                    evItem.EventType.Equals(evtTrigger.EventName))
                                {
                                    update = true;
                                    evtTrigger.Complete = true;
                                    Log("Event found:" + evtTrigger.EventName + ", Source:" + evItem.EventSource);

                                    if (evtTrigger.DataList != null && evtTrigger.DataList.Count > 0)
                                    {
                                        // Copies values out of the matching event's XML into this
                                        // trigger's data triggers, so the transition's completion
                                        // check can compare them.
                                        GetEventTriggerDataFromEvent(currentContainer, evItem, evtTrigger.DataList);
                                    }
                                }
                                else
                                {
                                    Log("Event discarded!: Looking for: " + evtTrigger.EventName +
                                        ", Found: " + evItem.EventType + ". From Component: " + evItem.EventSource);
                                }
                            }
                        }
                    }
                    else
                    {
                        AS_ConnectionTrigger conTrigger = currentTrigger as AS_ConnectionTrigger;

                        if (conTrigger != null)
                        {
                            // Connection triggers are worked out afresh on every call. Complete is
                            // cleared first, so a connection that drops, or a missing connection
                            // item, turns the trigger back to incomplete.
                            ConnectionDataItem conItem = currentContainer.Connections.GetDataItem(conTrigger.ConnectionName, false);
                            conTrigger.Complete = false;

                            if (conItem != null)
                            {
                                switch (conTrigger.RequiredState)
                                {
                                    // INITIALIZED also accepts a RUNNING component, and ERROR also
                                    // accepts a component in its EXIT state.
                                    case DCS_ConnectionState.INITIALIZED:
                                        if (conItem.MachineState == ASESys_ComponentStateType.STATE_INITIALIZED ||
                                            conItem.MachineState == ASESys_ComponentStateType.STATE_RUNNING)
                                        {
                                            conTrigger.Complete = true;
                                            Log("Connection:Initialized for Component:" + conItem.Name);
                                        }
                                        break;
                                    case DCS_ConnectionState.ERROR:
                                        if (conItem.MachineState == ASESys_ComponentStateType.STATE_ERROR ||
                                            conItem.MachineState == ASESys_ComponentStateType.STATE_EXIT)
                                        {
                                            conTrigger.Complete = true;
                                            Log("Connection:Error for Component:" + conItem.Name);
                                        }
                                        break;
                                    default:
                                        // Treat anything else(ALIVE) as the connection is alive.
                                        conTrigger.Complete = true;
                                        Log("Connection:Alive for Component:" + conItem.Name);
                                        break;
                                }
                            }
                        }
                        else  // A standard data trigger
                        {
                            // A data trigger reads its source and destination values, with the
                            // current event as the only event available to EVENT-type data.
                            List<EventItem> runList = new List<EventItem>(new EventItem[] { evItem });

                            currentTrigger.SrcData.StrData  = GetDataFromSource(currentContainer, currentTrigger.SrcData, runList);
                            currentTrigger.DestData.StrData = GetDataFromSource(currentContainer, currentTrigger.DestData, runList);
                        }
                    }
                }
            }

            return update;
        }

        /// <summary>
        /// For each data trigger, takes DestData's value from the event's XML record and refreshes
        /// SrcData from its source. Any exception, such as bad XML or a path with no node, ends the
        /// loop quietly and leaves the remaining triggers unchanged.
        /// </summary>
        private void GetEventTriggerDataFromEvent(AutomationServerRepositoryContainer currentContainer, EventItem item, List<AS_DataTrigger> dataList)
        {
            if (item != null)
            {
                XmlDocument SearchDoc = new XmlDocument();
                String xmlRec = item.RecordXml;

                try
                {
                    SearchDoc.LoadXml(xmlRec);

                    for (int i = 0; i < dataList.Count; i++)
                    {
                        AS_DataTrigger data = dataList[i];
                        String query = "";

                        // A bare name becomes a search anywhere in the document. For example,
                        // "Result" becomes "//Result", while "//Cell/Result" is used as it stands.
                        if (!data.DestData.Name.StartsWith("//", StringComparison.Ordinal))
                            query = "//";

                        query += data.DestData.Name;
                        var xn = SearchDoc.SelectSingleNode(query);

                        data.DestData.StrData = xn.InnerText;
                        data.SrcData.StrData  = GetDataFromSource(currentContainer, data.SrcData, item);
                        Log("GetEventTriggerDataFromEvent(). Updating EventData Trigger. Dest Name: " + data.DestData.Name + ", Value:" + data.DestData.StrData +
                            "Src Name: " + data.SrcData.Name + ", Value:" + data.SrcData.StrData);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns the inner text of the node named by the event's first data entry, found in a
        /// matching event's XML. It returns an empty string when there is no data entry, no
        /// matching event, or the lookup fails.
        /// </summary>
        private String GetEventData(AutomationServerRepositoryContainer currentContainer, AS_Event evnt, List<EventItem> eventList)
        {
            String retVal = "";
            EventItem evItem = null;
            AS_Data eventData = null;

            if (evnt.EventDataList.Count > 0)
            {
                eventData = evnt.EventDataList[0];                

                // With no event list, which is the case for action stages, the event is fetched
                // from the container by name, passing the event's RemoveFromQueue flag. With a
                // list, the first list item of that event type is used.
                if (eventList == null)
                {
                    evItem = currentContainer.Events.GetDataItem(evnt.Name, false, evnt.RemoveFromQueue);
                }
                else
                {
                    evItem = eventList.Find(i => i.EventType == evnt.Name);
                }
            }

            if (evItem != null && eventData != null)
            {
                XmlDocument SearchDoc  = new XmlDocument();
                String      xmlRec     = evItem.RecordXml;
                String      query      = "";

                if (!eventData.Name.StartsWith("//", StringComparison.Ordinal))
                    query = "//";

                query += eventData.Name;

                try
                {
                    SearchDoc.LoadXml(xmlRec);
                    var xn = SearchDoc.SelectSingleNode(query);
                    retVal = xn.InnerText;

                    Log("GetEventData(). Found Event: " + evnt.Name + "Event Data: " + eventData.Name + "Value: " + retVal);
                }
                catch
                {
                }
            }

            return retVal;
        }

        /// <summary>
        /// Wraps one event in a list so that single-event callers can use the list overload.
        /// </summary>
        private String GetDataFromSource(AutomationServerRepositoryContainer currentContainer, AS_Data data, EventItem eventItem)
        {
            List<EventItem> runList = new List<EventItem>(new EventItem[] { eventItem });
            return GetDataFromSource(currentContainer, data, runList);
        }

        /// <summary>
        /// Starts from the item's current StrData as a default. Only a config or PLC item that is
        /// found, or an event that yields data, replaces it.
        /// </summary>
        private String GetDataFromSource(AutomationServerRepositoryContainer currentContainer, AS_Data data, List<EventItem> eventList)
        {
            String strVal = "";

            if (data != null)
            {
                strVal = data.StrData;
                Log("GetDataFromSource(): Name:" + data.Name + ". Default Value: " + strVal + ". Type: " + data.ObjectType);

                switch (data.ObjectType)
                {
                    case DCS_DataObjectType.CONFIG:
                        ConfigDataItem conItem = currentContainer.ConfigItems.GetDataItem(data.Name, false);

                        if (conItem != null)
                        {
                            strVal = conItem.Record.Value;
                        }
                        break;
                    case DCS_DataObjectType.PLC:
                        PLCDataItem plcItem = currentContainer.PlcItems.GetDataItem(data.Name, false);

                        if (plcItem != null)
                        {
                            strVal = plcItem.Record.Value;
                        }
                        break;
                    // REUSE keeps the value already held in StrData.
                    case DCS_DataObjectType.REUSE:
                        strVal = data.StrData;
                        break;
                    case DCS_DataObjectType.EVENT:
                        // Data marked EVENT is expected to be an AS_Event, and the cast throws if
                        // it is not.
                        AS_Event evnt = (AS_Event)data;

                        if (evnt.EventDataList.Count > 0)
                        {
                            strVal = GetEventData(currentContainer, evnt, eventList);
                        }
                        break;                    
                    default:
                        break;
                }
            }

            Log("GetDataFromSource() returning: " + strVal);

            return strVal;
        }

        /// <summary>
        /// Builds the event message sent by SendEvent. For example, event "Move" with X="5" and Y
        /// holding Z="1" gives the XML declaration followed by
        /// &lt;Move&gt;&lt;X&gt;5&lt;/X&gt;&lt;Y&gt;&lt;Z&gt;1&lt;/Z&gt;&lt;/Y&gt;&lt;/Move&gt;.
        /// </summary>
        private String PackXmlEvent(AS_Event evnt)
        {
            String retVal = String.Empty;
            String eventName = "<" + evnt.Name + ">";

            retVal = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + eventName;
            retVal += PackEventData(evnt.EventDataList);
            retVal += "</" + evnt.Name+ ">";

            return retVal;
        }

        /// <summary>
        /// Recurses through nested DataLists. An entry with children writes only its children, not
        /// its own StrData, and StrData text is appended as it stands.
        /// </summary>
        private String PackEventData(List<AS_Data> dataList)
        {
            String retVal = "";

            if(dataList != null)
            {
                foreach(AS_Data data in dataList)
                {
                    retVal += "<" + data.Name + ">";

                    if(data.DataList != null)
                    {
                        retVal += PackEventData(data.DataList);
                    }
                    else
                    {
                        retVal += data.StrData;
                    }

                    retVal += "</" + data.Name + ">";
                }
            }

            return retVal;
        }
        
        /// <summary>
        /// Returns the result of SendEventXml. ProcessActionList uses it as that action's
        /// completion.
        /// </summary>
        private bool SendEvent(AutomationServerRepositoryContainer currentContainer, AS_Event evnt)
        {
            return currentContainer.Events.SendEventXml(_RepoMgr.PeerManager, PackXmlEvent(evnt), evnt.DestSrcComponent);
        }

        /// <summary>
        /// Returns the first state whose name equals the given name exactly, or null if none does.
        /// </summary>
        private AS_State FindStateByName(AS_StateMachine machine, String name)
        {
            AS_State retVal = null;

            foreach (AS_State state in machine.StateList)
            {
                if (state.Name.Equals(name))
                {
                    retVal = state;
                    break;
                }
            }

            return retVal;
        }
     
        /// <summary>
        /// Routes a stage to the transition or action handler. A stage of neither kind returns
        /// false, so the run loop keeps retrying it.
        /// </summary>
        private bool ProcessStage(AutomationServerRepositoryContainer currentContainer, AS_Stage currentStage)
        {
            bool retVal = false;
            AS_TransitionStage transStage = currentStage as AS_TransitionStage;

            if (transStage != null)
            {
                retVal = ProcessTransitionStage(currentContainer, transStage);
            }
            else
            {
                AS_ActionStage actionStage = currentStage as AS_ActionStage;

                if (actionStage != null)
                {
                    retVal = ProcessActionStage(currentContainer, actionStage);                 
                }
            }

            return retVal;
        }

        /// <summary>
        /// Pulls events one at a time and, after each, checks the transitions in list order. The
        /// first complete transition runs its actions and sets destinationState. The method returns
        /// false when events and data changes run out without a complete transition, and the caller
        /// retries later.
        /// </summary>
        private bool ProcessTransitionStage(AutomationServerRepositoryContainer currentContainer, AS_TransitionStage stage)
        {
            bool isComplete = false;
            int currentIndex = 0;
            // At most 100 events are pulled per call. Any further events wait for the next retry
            // pass.
            int maxIndex = 100; // Cap it at 100
            AS_Transition currentTrans = null;
            // Holds the latest matched event of each event type. It is handed to the winning
            // transition's actions so that EVENT-type data can read from it.
            List<EventItem> eventsList = new List<EventItem>();


            Log("Start ProcessTransitionStage()");

            while (currentIndex < maxIndex && isComplete == false)
            {
                Log("Event count before GetFirst(): " + currentContainer.Events.EventListCount);
                EventItem evItem = currentContainer.Events.GetFirstEvent(true, excludeEventList);
                Log("Event count after GetFirst(): " + currentContainer.Events.EventListCount);

                // With no queued event and no data change there is nothing new to test. Trigger
                // states from earlier passes are still kept in the trigger objects.
                if (evItem == null && currentContainer.DataChanged == false)
                {
                    break;
                }

                // Update reference list for all the data to check. 
                if( UpdateTransitionStage(currentContainer, stage, evItem) == true)
                {
                    // evItem is non-null here, because UpdateTransitionStage reports true only
                    // after matching a real event.
                    EventItem foundEvent = eventsList.Find(i => i.EventType == evItem.EventType);

                    if (foundEvent != null)
                    {
                        // Remove then readd the last event.
                        eventsList.Remove(foundEvent);
                    }

                    eventsList.Add(evItem);
                }

                // Order matters. When several transitions are complete at once, the earliest in
                // TransitionList wins.
                for (int listIndex = 0, listMax = stage.TransitionList.Count; listIndex < listMax && isComplete == false; listIndex++)
                {                                                            
                    currentTrans = stage.TransitionList[listIndex];

                    // Process the trigger list!!!!
                    isComplete = currentTrans.IsComplete();

                    if (isComplete == true)
                    {
                        Log("Transition '" + currentTrans.destinationName + "' Complete!");

                        foreach (AS_Trigger trigger in currentTrans.triggerList)
                        {
                            switch (trigger.TriggerType)
                            {
                                case DCS_TriggerType.CONNECTION:
                                    AS_ConnectionTrigger conTrigger = (AS_ConnectionTrigger)trigger;
                                    Log("Connection Trigger Complete:" + conTrigger.ConnectionName + ", State: " + conTrigger.RequiredState);
                                    break;
                                case DCS_TriggerType.EVENT:
                                    AS_EventTrigger evtTrigger = (AS_EventTrigger)trigger;
                                    Log("Event Trigger Complete:" + evtTrigger.EventName);

                                    foreach (AS_DataTrigger evntTrig in evtTrigger.DataList)
                                    {
                                        Log("Event Data Trigger Complete: " + evntTrig.DestData.Name + ", Value: " + evntTrig.DestData.StrData + ", Src Value:" +
                                            evntTrig.SrcData.StrData + ", Condition: " + evntTrig.Condition);
                                    }
                                    break;
                                case DCS_TriggerType.DATA:
                                    AS_DataTrigger dataTrigger = (AS_DataTrigger)trigger;
                                    Log("Data Trigger Complete: " + dataTrigger.DestData.Name + ", Value: " + dataTrigger.DestData.StrData + ", Src Value:" +
                                        dataTrigger.SrcData.StrData + ", Condition: " + dataTrigger.Condition);
                                    break;
                                default:
                                    break;
                            }
                        }

                        // Actions run before destinationState is set. Their success is not
                        // checked, so the transition counts as taken even if a write or send
                        // fails.
                        ProcessActionList(currentContainer, currentTrans.actionList, eventsList);

                        stage.destinationState = FindStateByName(_ActiveStateMachine, currentTrans.destinationName);
                        Log("ProcessTransitionStage().Complete. New State:" + (stage.destinationState == null ? "NO TRANSITION STATE!" : stage.destinationState.Name));
                        // Leaves the transition scan. The outer while then stops because
                        // isComplete is true.
                        break;
                    }
                    else
                    {
                        // Each incomplete transition logs every one of its triggers as failed,
                        // including triggers that are themselves already complete.
                        foreach (AS_Trigger trigger in currentTrans.triggerList)
                        {
                            switch (trigger.TriggerType)
                            {
                                case DCS_TriggerType.CONNECTION:
                                    AS_ConnectionTrigger conTrigger = (AS_ConnectionTrigger)trigger;
                                    Log("Connection Trigger Failed:" + conTrigger.ConnectionName + ", State: " + conTrigger.RequiredState);
                                    break;
                                case DCS_TriggerType.EVENT:
                                    AS_EventTrigger evtTrigger = (AS_EventTrigger)trigger;
                                    Log("Event Trigger Failed:" + evtTrigger.EventName);
                                    break;
                                case DCS_TriggerType.DATA:
                                    AS_DataTrigger dataTrigger = (AS_DataTrigger)trigger;
                                    Log("Data Trigger Failed: " + dataTrigger.DestData.Name + ", Value: " + dataTrigger.DestData.StrData + ", Src Value:" +
                                        dataTrigger.SrcData.StrData + ", Condition: " + dataTrigger.Condition);
                                    break;
                                default:
                                    break;
                            }
                        }                     
                    }
                }

                currentIndex++;
            }

            Log("Exit ProcessTransitionStage()");

            return isComplete;
        }

        /// <summary>
        /// Runs the stage's actions with no event list, so EVENT-type data is fetched from the
        /// container queue by name.
        /// </summary>
        private bool ProcessActionStage(AutomationServerRepositoryContainer currentContainer, AS_ActionStage stage)
        {
            return ProcessActionList(currentContainer, stage.ActionList, null);
        }

        /// <summary>
        /// Refreshes each action's value, then writes it according to its ObjectType. An empty list
        /// returns true. A non-empty list with no CONFIG, PLC or EVENT action returns false.
        /// </summary>
        private bool ProcessActionList(AutomationServerRepositoryContainer currentContainer, List<AS_Data> actionList, List<EventItem> eventList)
        {
            bool complete = false;
            bool failed = false;
            Log("ProcessActionList().Count:" + actionList.Count);
            int actionCount = actionList.Count;

            if (actionCount == 0)
            {
                complete = true;
            }

            for (int i = 0; i < actionCount; ++i)
            {
                AS_Data nextData = actionList[i];
                // Dynamic data refreshes its destination and source values and calls Update before
                // the write below, so the write uses the updated StrData.
                AS_DynamicData actionData = nextData as AS_DynamicData;

                if (actionData != null)
                {
                    Log("Action.DynamicData:" +
                        "Destination: " + actionData.Name +
                        ", Type:" + actionData.Type +
                        "! Source: " + (actionData.sourceData == null ? "" : actionData.sourceData.Name + ", Type:" + actionData.Type) + 
                        "Action:" + actionData.Action);

                    actionData.StrData = GetDataFromSource(currentContainer, actionData, eventList);

                    if (actionData.sourceData != null)
                    {
                        actionData.sourceData.StrData = GetDataFromSource(currentContainer, actionData.sourceData, eventList);
                    }

                    actionData.Update();
                }
                else
                {
                    AS_Event eventData = nextData as AS_Event;

                    // Event actions refresh their nested data first, so the SendEvent below packs
                    // current values.
                    if (eventData != null)
                    {
                        int eventCount = eventData.EventDataList.Count;
                        Log("Action.Event:" + eventData.Name + ", Data Count:" + eventCount);
                        UpdateEventData(currentContainer, eventData, eventList);
                    }
                }

                String value = "";                

                // complete reflects the last CONFIG, PLC or EVENT action in the list, and failed
                // keeps an earlier failure, so a later success does not hide it.
                switch (nextData.ObjectType)
                {                 
                    case DCS_DataObjectType.CONFIG:
                        // The read-back value is for the log only. It does not affect complete.
                        complete = _RepoMgr.UpdateConfigEntry(nextData.Name, nextData.StrData);
                        failed = failed || !complete;
                        ConfigDataItem conItem = currentContainer.ConfigItems.GetDataItem(nextData.Name, false);

                        value = (conItem == null) ? "" : conItem.Record.Value;

                        Log("Action.CONFIG Updated: Name: '" + nextData.Name + "', Value:" + nextData.StrData + ", Complete:" + complete +
                            ", Update Value: " + value);

                        break;
                    case DCS_DataObjectType.PLC:
                        complete = currentContainer.PlcItems.WritePlcItem(_RepoMgr.PeerManager, nextData.Name, nextData.StrData);
                        failed = failed || !complete;
                        PLCDataItem plcItem = currentContainer.PlcItems.GetDataItem(nextData.Name, false);

                        value = (plcItem == null) ? "" : plcItem.Record.Value;

                        Log("Action.PLC Updated: Name: '" + nextData.Name + "', Value:" + nextData.StrData + ", Complete:" + complete +
                            ", Update Value: " + value);

                        break;
                    case DCS_DataObjectType.EVENT:
                        // EVENT-type actions are sent as XML to the event's DestSrcComponent
                        // through the peer manager.
                        complete = SendEvent(currentContainer, (AS_Event)nextData);
                        failed = failed || !complete;
                        Log("Action.Event Sent: Name: '" + nextData.Name + "', Value:" + nextData.StrData + ", Complete:" + complete);
                        break;
                    default:
                        break;
                }
            }

            // True only if the last write or send succeeded and none before it failed. For
            // example, CONFIG fails and then PLC succeeds gives complete true but failed true, so
            // the result is false.
            return complete && !failed;
        }
    }
}
