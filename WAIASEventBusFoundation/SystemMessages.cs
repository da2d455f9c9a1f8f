/*
 * Message classes for the bus's own protocol: registration, filter setting, connection-table
 * requests, heartbeats and status reports, plus the parameter pairs that registration and the
 * table carry. Each class sets its id through the base constructor. The overloads chain to the
 * parameterless one, so the id is set whichever constructor is used.
 */
using System.Collections.Generic;
using Ids = WAIASEventBusFoundation.GenericEventMessageFactory.GenericEventMessageType;

namespace WAIASEventBusFoundation
{
    public class ASParameterPair
    {
        public string ID { get; set; } = "";
        /// <summary>
        /// Typed as object, so XmlSerializer records the runtime type of the value along with it.
        /// </summary>
        public object Value { get; set; } = "";

        public ASParameterPair()
        {
        }

        public ASParameterPair(string id, object value)
        {
            ID = id;
            Value = value;
        }
    }

    public class ASParameterPairCollection : List<ASParameterPair>
    {
        /// <summary>
        /// Makes a new pair for each entry, but Value is not copied, so a mutable value object
        /// stays shared between the original and the copy.
        /// </summary>
        public ASParameterPairCollection Clone()
        {
            ASParameterPairCollection copy = new ASParameterPairCollection();
            foreach (ASParameterPair pair in this)
            {
                copy.Add(new ASParameterPair(pair.ID, pair.Value));
            }
            return copy;
        }
    }

    /// <summary>
    /// One component in the connection table: its id and its parameters.
    /// </summary>
    public class ASConnectionEntry
    {
        public string ID { get; set; } = "";
        public ASParameterPairCollection Parameters { get; set; } = new ASParameterPairCollection();
    }

    /// <summary>
    /// State of a bus component; 017 starts a component as Stopped.
    /// </summary>
    public enum ASESys_ComponentStateType
    {
        /// <summary>
        /// Numbering starts at 0; ASESys_Live.State carries these same values as a plain int.
        /// </summary>
        ASESys_ComponentState_Stopped = 0,
        STATE_INITIALIZED = 1,
        STATE_RUNNING = 2,
        STATE_ERROR = 3,
        STATE_EXIT = 4
    }

    /// <summary>
    /// Sent first, unencrypted; Parameters go into the server's connection table.
    /// </summary>
    public class ASESys_Register : GenericEventMessageObject
    {
        public int InitialKey { get; set; }
        public ASParameterPairCollection Parameters { get; set; } = new ASParameterPairCollection();

        public ASESys_Register() : base(Ids.ASESys_Register)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor, so EventType is set before the key.
        /// </summary>
        public ASESys_Register(int initialkey) : this()
        {
            InitialKey = initialkey;
        }
    }

    /// <summary>
    /// The session's id and the key that encodes the session's messages.
    /// </summary>
    public class ASESys_RegisterResponse : GenericEventMessageObject
    {
        public string EncryptionKey { get; set; } = "";

        public ASESys_RegisterResponse() : base(Ids.ASESys_RegisterResponse)
        {
        }
    }

    public class ASESys_Unregister : GenericEventMessageObject
    {
        public ASESys_Unregister() : base(Ids.ASESys_Unregister)
        {
        }
    }

    /// <summary>
    /// The message type ids the sender wants to receive.
    /// </summary>
    public class ASESys_SetFilter : GenericEventMessageObject
    {
        /// <summary>
        /// An empty array by default rather than null.
        /// </summary>
        public int[] MessageIDs { get; set; } = new int[0];

        public ASESys_SetFilter() : base(Ids.ASESys_SetFilter)
        {
        }

        public ASESys_SetFilter(int[] messageids) : this()
        {
            // Keeps the caller's array itself, not a copy.
            MessageIDs = messageids;
        }
    }

    public class ASESys_SetFilterResponse : GenericEventMessageObject
    {
        public bool Success { get; set; }

        public ASESys_SetFilterResponse() : base(Ids.ASESys_SetFilterResponse)
        {
        }
    }

    public class ASESys_MessageFormatError : GenericEventMessageObject
    {
        public string SourceComponent { get; set; } = "";

        public ASESys_MessageFormatError() : base(Ids.ASESys_MessageFormatError)
        {
        }
    }

    public class ASESys_ConnectionTableRequest : GenericEventMessageObject
    {
        public ASESys_ConnectionTableRequest() : base(Ids.ASESys_ConnectionTableRequest)
        {
        }
    }

    public class ASESys_ConnectionTableResponse : GenericEventMessageObject
    {
        public List<ASConnectionEntry> Connections { get; set; } = new List<ASConnectionEntry>();

        public ASESys_ConnectionTableResponse() : base(Ids.ASESys_ConnectionTableResponse)
        {
        }
    }

    /// <summary>
    /// A component's heartbeat; State is an ASESys_ComponentStateType value.
    /// </summary>
    public class ASESys_Live : GenericEventMessageObject
    {
        /// <summary>
        /// An int rather than the enum, so a number outside the enum still arrives unchanged.
        /// </summary>
        public int State { get; set; }

        public ASESys_Live() : base(Ids.ASESys_Live)
        {
        }
    }

    public class ASESys_Status : GenericEventMessageObject
    {
        /// <summary>
        /// Typed as the enum, so XmlSerializer writes the member name, and reading a name that is
        /// not in the enum fails.
        /// </summary>
        public ASESys_ComponentStateType State { get; set; }
        public string ErrorCode { get; set; } = "";
        public int ErrorFacility { get; set; }

        public ASESys_Status() : base(Ids.ASESys_Status)
        {
        }
    }
}
