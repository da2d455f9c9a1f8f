using System.Collections.Generic;
using System.Linq;
using WAIASEventBusFoundation;

namespace WAIASSystemReference
{
    /// <summary>
    /// One event of the system, by the name of its message class.
    /// </summary>
    public class ReferenceEntry
    {
        public ReferenceEntry(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// The system's events: every message type registered with the event-bus foundation (the
    /// sensor messages and those a custom-events plug-in added) except the bus's own ASESys_
    /// protocol messages, in message-id order.
    /// </summary>
    public class SystemReference
    {
        public SystemReference()
        {
            lock (GenericEventMessageType.EventXRef)
            {
                EventTree = GenericEventMessageType.EventXRef.OrderBy(i => i.Key)
                    .Where(i => !i.Value.Name.StartsWith("ASESys_"))
                    .Select(i => new ReferenceEntry(i.Value.Name)).ToList();
            }
        }

        public List<ReferenceEntry> EventTree { get; private set; }
    }
}
