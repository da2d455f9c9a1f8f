using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using WAIASEventBusFoundation;
using WelnoTec;

namespace WAIASCellSupervisorSharedComponents
{
    /// <summary>
    /// One reader's view of the repository: the components seen on the bus, the events received,
    /// the PLC items and the config entries. Each part keeps its own change flag.
    /// </summary>
    public class AutomationServerRepositoryContainer
    {
        private bool prvDataChanged;

        internal AutomationServerRepositoryContainer(AutomationServerRepositoryManager manager)
        {
            Connections = new ConnectionRepository(this);
            Events = new EventRepository(this);
            PlcItems = new PLCRepository(this, manager);
            ConfigItems = new ConfigRepository(this);
        }

        public ConnectionRepository Connections { get; private set; }
        public EventRepository Events { get; private set; }
        public PLCRepository PlcItems { get; private set; }
        public ConfigRepository ConfigItems { get; private set; }

        /// <summary>
        /// True when anything changed since the last read: reading it clears it. The parts' own
        /// flags stay until their GetDataAr.
        /// </summary>
        public bool DataChanged
        {
            get
            {
                lock (this)
                {
                    bool changed = prvDataChanged;
                    prvDataChanged = false;
                    return changed;
                }
            }
        }

        internal void FlagChanged()
        {
            lock (this)
            {
                prvDataChanged = true;
            }
        }
    }

    /// <summary>
    /// Named items; names are looked up ignoring case unless caseSensitive.
    /// </summary>
    public class ItemRepository<T> where T : class
    {
        protected readonly List<T> prvItems = new List<T>();
        private readonly AutomationServerRepositoryContainer prvOwner;
        private readonly Func<T, string> prvName;
        private bool prvChanged;

        internal ItemRepository(AutomationServerRepositoryContainer owner, Func<T, string> name)
        {
            prvOwner = owner;
            prvName = name;
        }

        public bool DataChanged
        {
            get { lock (prvItems) return prvChanged; }
        }

        public T GetDataItem(string name, bool caseSensitive)
        {
            StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            lock (prvItems)
            {
                return prvItems.Find(i => string.Equals(prvName(i), name, comparison));
            }
        }

        /// <summary>
        /// All items; clears DataChanged.
        /// </summary>
        public T[] GetDataAr()
        {
            lock (prvItems)
            {
                prvChanged = false;
                return prvItems.ToArray();
            }
        }

        protected void Changed()
        {
            prvChanged = true;
            prvOwner.FlagChanged();
        }
    }

    public class ConnectionDataItem : ActiveEBComponent
    {
        public ConnectionDataItem(ActiveEBComponent component)
            : base(component.Name, component.Active, component.Disconnected, component.TimedOut, component.LastLiveMessage,
                   component.MachineState, component.ErrorCode, component.ErrorFacility)
        {
        }
    }

    public class ConnectionRepository : ItemRepository<ConnectionDataItem>
    {
        internal ConnectionRepository(AutomationServerRepositoryContainer owner) : base(owner, i => i.Name)
        {
        }

        internal void Replace(List<ConnectionDataItem> items)
        {
            lock (prvItems)
            {
                prvItems.Clear();
                prvItems.AddRange(items);
                Changed();
            }
        }
    }

    public class ConfigRecord
    {
        public string Label { get; set; }
        public string Value { get; set; }
    }

    public class ConfigDataItem
    {
        public ConfigRecord Record { get; set; }
    }

    public class ConfigRepository : ItemRepository<ConfigDataItem>
    {
        internal ConfigRepository(AutomationServerRepositoryContainer owner) : base(owner, i => i.Record.Label)
        {
        }

        internal void Set(string name, string value)
        {
            lock (prvItems)
            {
                ConfigDataItem item = prvItems.Find(i => i.Record.Label == name);
                if (item == null)
                {
                    prvItems.Add(new ConfigDataItem { Record = new ConfigRecord { Label = name, Value = value } });
                }
                else if (item.Record.Value == value)
                {
                    return;
                }
                else
                {
                    item.Record.Value = value;
                }
                Changed();
            }
        }
    }

    public class PLCRecord
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class PLCDataItem
    {
        public PLCRecord Record { get; set; }
    }

    /// <summary>
    /// The message library has no PLC message, so a written item is kept in the repository, where
    /// every container reads it.
    /// </summary>
    public class PLCRepository : ItemRepository<PLCDataItem>
    {
        private readonly AutomationServerRepositoryManager prvManager;

        internal PLCRepository(AutomationServerRepositoryContainer owner, AutomationServerRepositoryManager manager) : base(owner, i => i.Record.Name)
        {
            prvManager = manager;
        }

        public bool WritePlcItem(EventBusClient peer, string name, string value)
        {
            return prvManager.UpdatePlcEntry(name, value);
        }

        internal void Set(string name, string value)
        {
            lock (prvItems)
            {
                PLCDataItem item = prvItems.Find(i => i.Record.Name == name);
                if (item == null)
                {
                    prvItems.Add(new PLCDataItem { Record = new PLCRecord { Name = name, Value = value } });
                }
                else if (item.Record.Value == value)
                {
                    return;
                }
                else
                {
                    item.Record.Value = value;
                }
                Changed();
            }
        }
    }

    /// <summary>
    /// A received event: its message type name, the sending component and the message as XML
    /// (root element the type name, one child element per field).
    /// </summary>
    public class EventItem
    {
        public EventItem(string eventType, string eventSource, string recordXml)
        {
            EventType = eventType;
            EventSource = eventSource;
            RecordXml = recordXml;
        }

        public string EventType { get; private set; }
        public string EventSource { get; private set; }
        public string RecordXml { get; private set; }
    }

    /// <summary>
    /// Received events in arrival order.
    /// </summary>
    public class EventRepository
    {
        private readonly List<EventItem> prvList = new List<EventItem>();
        private readonly AutomationServerRepositoryContainer prvOwner;
        private bool prvChanged;

        internal EventRepository(AutomationServerRepositoryContainer owner)
        {
            prvOwner = owner;
        }

        public bool DataChanged
        {
            get { lock (prvList) return prvChanged; }
        }

        public int EventListCount
        {
            get { lock (prvList) return prvList.Count; }
        }

        internal void Add(EventItem item)
        {
            lock (prvList)
            {
                prvList.Add(item);
                prvChanged = true;
            }
            prvOwner.FlagChanged();
        }

        /// <summary>
        /// The oldest event whose type is not in exclude (which may be null); taken off the queue
        /// when remove is true. Excluded events stay queued.
        /// </summary>
        public EventItem GetFirstEvent(bool remove, List<string> exclude)
        {
            lock (prvList)
            {
                EventItem item = prvList.Find(i => exclude == null || exclude.Contains(i.EventType) == false);
                if (item != null && remove)
                {
                    prvList.Remove(item);
                }
                return item;
            }
        }

        /// <summary>
        /// The oldest event of the given type, or null.
        /// </summary>
        public EventItem GetDataItem(string eventType, bool caseSensitive, bool remove)
        {
            StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            lock (prvList)
            {
                EventItem item = prvList.Find(i => string.Equals(i.EventType, eventType, comparison));
                if (item != null && remove)
                {
                    prvList.Remove(item);
                }
                return item;
            }
        }

        /// <summary>
        /// Takes every queued event; clears DataChanged.
        /// </summary>
        public List<EventItem> GetDataList()
        {
            lock (prvList)
            {
                List<EventItem> list = new List<EventItem>(prvList);
                prvList.Clear();
                prvChanged = false;
                return list;
            }
        }

        public EventItem[] GetDataAr()
        {
            return GetDataList().ToArray();
        }

        /// <summary>
        /// Sends an event given as XML: the root element names the message type, each child
        /// element a field. An empty destination sends it to every listener. False when the XML
        /// or the type is not known, or the bus is not connected.
        /// </summary>
        public bool SendEventXml(EventBusClient peer, string xml, string destination)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                Type type = AutomationServerRepositoryManager.FindMessageType(doc.DocumentElement.Name);

                if (type == null)
                {
                    return false;
                }
                GenericEventMessageObject msg = (GenericEventMessageObject)new XmlSerializer(type).Deserialize(new XmlNodeReader(doc));
                return peer.Send(msg, destination ?? "");
            }
            catch (XmlException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}
