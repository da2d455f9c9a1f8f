/*
 * Connects one module to the event bus and passes what arrives on to repository containers. The
 * constructor registers the heartbeat and status types, AddEventsToListen adds more, and Start
 * connects, sets the filters and runs a background receive loop until Stop. The loop keeps the
 * component table in prvComponents current and serializes each received message except heartbeats
 * to XML for every container's Events. Config and PLC values are also kept in two dictionaries, so
 * a container created later starts with all of them. prvContainers is the lock that guards the
 * containers and both dictionaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using CalvoLix;
using WAIASEventBusFoundation;
using WelnoTec;
using Ids = WAIASEventBusFoundation.GenericEventMessageFactory.GenericEventMessageType;

namespace WAIASCellSupervisorSharedComponents
{
    /// <summary>
    /// A module's connection to the event bus at the address and port it is given. Every event it
    /// receives (the types named by AddEventsToListen, and the components' ASESys_Live/Status)
    /// goes to each repository container it created; config entries and PLC items written
    /// through it reach every container too.
    /// </summary>
    public class AutomationServerRepositoryManager
    {
        /// <summary>
        /// Milliseconds the receive loop sleeps after a Receive that returned false, so an idle bus
        /// does not keep the thread spinning.
        /// </summary>
        private const int RECEIVE_SLEEP = 10;

        /// <summary>
        /// May be null; Log then writes nothing.
        /// </summary>
        public Logger m_Logger;

        private readonly EventBusClient prvClient;
        private readonly string prvAddress;
        private readonly int prvPort;
        /// <summary>
        /// Also the lock for prvConfig, prvPlc and every walk over the containers, so a container
        /// added in CreateRepoContainer cannot miss an update made at the same time.
        /// </summary>
        private readonly List<AutomationServerRepositoryContainer> prvContainers = new List<AutomationServerRepositoryContainer>();
        private readonly Dictionary<string, string> prvConfig = new Dictionary<string, string>();
        private readonly Dictionary<string, string> prvPlc = new Dictionary<string, string>();
        /// <summary>
        /// Component table fed by the receive thread; Snapshot locks it while copying it.
        /// </summary>
        private readonly ActiveEBComponentCollection prvComponents = new ActiveEBComponentCollection();
        private Thread prvThread;
        /// <summary>
        /// Volatile, so the receive thread sees the false that Stop writes at its next loop test.
        /// </summary>
        private volatile bool prvRunning;

        public AutomationServerRepositoryManager(string module, string customEventsUID, Logger logger, string address, int port)
        {
            m_Logger = logger;
            prvAddress = address;
            prvPort = port;
            prvClient = new EventBusClient(module);
            if (string.IsNullOrEmpty(customEventsUID) == false)
            {
                prvClient.AddConnectionParameter("CUSTOMEVENTSUID", customEventsUID);
            }
            // Heartbeat and status are registered in every case, because the receive loop uses
            // them to keep the connection table.
            prvClient.RegisterMessageObject((int)Ids.ASESys_Live);
            prvClient.RegisterMessageObject((int)Ids.ASESys_Status);
        }

        /// <summary>
        /// The bus client that events and PLC writes go out through.
        /// </summary>
        public EventBusClient PeerManager
        {
            get { return prvClient; }
        }

        public AutomationServerRepositoryContainer CreateRepoContainer()
        {
            // Inside the lock, the new container gets every stored config and PLC value and the
            // current connection snapshot before it joins the list, so it starts with the same
            // state as older containers.
            AutomationServerRepositoryContainer container = new AutomationServerRepositoryContainer(this);
            lock (prvContainers)
            {
                foreach (KeyValuePair<string, string> entry in prvConfig)
                {
                    container.ConfigItems.Set(entry.Key, entry.Value);
                }
                foreach (KeyValuePair<string, string> entry in prvPlc)
                {
                    container.PlcItems.Set(entry.Key, entry.Value);
                }
                // Snapshot locks prvComponents while prvContainers is held, which is the same
                // order PublishConnections uses.
                container.Connections.Replace(Snapshot());
                prvContainers.Add(container);
            }
            return container;
        }

        public void DestroyRepoContainer(AutomationServerRepositoryContainer container)
        {
            lock (prvContainers)
            {
                // Removing a container that is not in the list does nothing; a removed container
                // gets no further events or values.
                prvContainers.Remove(container);
            }
        }

        /// <summary>
        /// Names of message types (class names) to receive. Call before Start: the filter is set
        /// when the connection opens.
        /// </summary>
        public void AddEventsToListen(string[] events)
        {
            foreach (string name in events)
            {
                // A linear search by class name. The default pair has a null Value, and that is
                // how a name with no registered type is detected. If two ids map to classes with
                // the same name, the first one found is used.
                KeyValuePair<int, Type> entry = GenericEventMessageType.EventXRef.FirstOrDefault(i => i.Value.Name == name);

                if (entry.Value == null)
                {
                    Log(LoggerEntryType.Warning, "No message type for event: " + name);
                    continue;
                }
                // Registers the id with its class so the client can decode that type; unknown
                // names are logged and skipped, and the call still goes on.
                prvClient.RegisterMessageObject(entry.Key, entry.Value);
            }
        }

        public bool Start()
        {
            // SetFilters runs only after Connect succeeds; either failure ends in Disconnect and
            // false.
            if (prvClient.Connect(prvAddress, prvPort) == false || prvClient.SetFilters() == false)
            {
                Log(LoggerEntryType.Error, "Cannot connect to the event bus at " + prvAddress + ":" + prvPort);
                prvClient.Disconnect();
                return false;
            }
            // Set before the thread starts, so its first loop test passes.
            prvRunning = true;
            prvThread = new Thread(ReceiveThread) { IsBackground = true };
            prvThread.Start();
            return true;
        }

        public void Stop()
        {
            prvRunning = false;
            if (prvThread != null)
            {
                // Waits for the current pass of the loop to finish after prvRunning turns false.
                prvThread.Join();
                prvThread = null;
            }
            // Disconnects only after the receive thread has ended.
            prvClient.Disconnect();
        }

        /// <summary>
        /// Stores the value for future containers and pushes it to each existing one. A null or
        /// empty name is refused with false, and a repeated name overwrites the earlier value.
        /// </summary>
        public bool UpdateConfigEntry(string name, string value)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            lock (prvContainers)
            {
                prvConfig[name] = value;
                foreach (AutomationServerRepositoryContainer container in prvContainers)
                {
                    container.ConfigItems.Set(name, value);
                }
            }
            return true;
        }

        /// <summary>
        /// Same rules as UpdateConfigEntry, applied to PLC items.
        /// </summary>
        internal bool UpdatePlcEntry(string name, string value)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            lock (prvContainers)
            {
                prvPlc[name] = value;
                foreach (AutomationServerRepositoryContainer container in prvContainers)
                {
                    container.PlcItems.Set(name, value);
                }
            }
            return true;
        }

        /// <summary>
        /// The message class registered under a name, or null.
        /// </summary>
        internal static Type FindMessageType(string name)
        {
            // Locks the registry itself, the same object GetTypeForMessage locks; returns the
            // first class whose name matches.
            lock (GenericEventMessageType.EventXRef)
            {
                return GenericEventMessageType.EventXRef.Values.FirstOrDefault(i => i.Name == name);
            }
        }

        private void ReceiveThread()
        {
            // msg and source are passed by ref and reused on every pass; Receive fills them.
            GenericEventMessageObject msg = null;
            string source = "";

            while (prvRunning)
            {
                if (prvClient.Receive(ref msg, ref source) == false)
                {
                    // When nothing was received, the table is still checked on each pass, and
                    // containers get a new snapshot when CheckActiveStatus returns true.
                    if (prvComponents.CheckActiveStatus())
                    {
                        PublishConnections();
                    }
                    Thread.Sleep(RECEIVE_SLEEP);
                    continue;
                }
                // Leading and trailing blanks are removed before the source is used as a component
                // key and stored with the event.
                source = source.Trim();

                ASESys_Live live = msg as ASESys_Live;
                if (live != null)
                {
                    prvComponents.RefreshActiveStatus(live, source);
                    PublishConnections();
                    // Heartbeats only update the table; they are not stored as events.
                    continue;
                }
                ASESys_Status status = msg as ASESys_Status;
                if (status != null)
                {
                    // A status message counts as a sign of life and records the state. Unlike a
                    // heartbeat, it then falls through and is stored as an event too.
                    prvComponents.RefreshActiveStatus(source);
                    prvComponents.UpdateMachineState(source, status);
                    PublishConnections();
                }

                StringWriter record = new StringWriter();
                // Each message is serialized once, and the same EventItem is added to every
                // container.
                new XmlSerializer(msg.GetType()).Serialize(record, msg);
                EventItem item = new EventItem(msg.GetType().Name, source, record.ToString());
                lock (prvContainers)
                {
                    foreach (AutomationServerRepositoryContainer container in prvContainers)
                    {
                        container.Events.Add(item);
                    }
                }
            }
        }

        private void PublishConnections()
        {
            lock (prvContainers)
            {
                // One snapshot list is shared by all containers in this pass.
                List<ConnectionDataItem> items = Snapshot();
                foreach (AutomationServerRepositoryContainer container in prvContainers)
                {
                    container.Connections.Replace(items);
                }
            }
        }

        private List<ConnectionDataItem> Snapshot()
        {
            lock (prvComponents)
            {
                List<ConnectionDataItem> items = prvComponents.Select(i => new ConnectionDataItem(i)).ToList();
                // The flag is reset under the same lock as the copy, so no change can land between
                // copying and clearing.
                prvComponents.ResetChangeFlag();
                return items;
            }
        }

        private void Log(LoggerEntryType type, string text)
        {
            if (m_Logger != null)
            {
                m_Logger.Add(type, text);
            }
        }
    }
}
