/*
 * Defines the message base class, the wire ids and the registries that map ids to classes.
 * EventXRef is the process-wide map, used for lookups by id (GetTypeForMessage) and by class name,
 * and both of those lock the dictionary itself. EventMessageTypeDecryptionDecoder holds the
 * smaller set that one receiver decodes, and EventMessageHelper.DecodeEvent locks it before
 * looking up a type.
 */
using System;
using System.Collections.Generic;
using Ids = WAIASEventBusFoundation.GenericEventMessageFactory.GenericEventMessageType;

namespace WAIASEventBusFoundation
{
    /// <summary>
    /// Base of every event-bus message; EventType is its message type id.
    /// </summary>
    public class GenericEventMessageObject
    {
        /// <summary>
        /// Stays -1 until a derived constructor sets the id. It is public with a setter, so
        /// XmlSerializer writes and reads it along with the rest of the message.
        /// </summary>
        public int EventType { get; set; } = -1;
        public string SessionID { get; set; } = "";

        /// <summary>
        /// The public parameterless constructor is what XmlSerializer needs to create instances.
        /// </summary>
        public GenericEventMessageObject()
        {
        }

        /// <summary>
        /// Derived messages pass their own id here from their parameterless constructors.
        /// </summary>
        protected GenericEventMessageObject(Ids type)
        {
            EventType = (int)type;
        }
    }

    public static class GenericEventMessageFactory
    {
        /// <summary>
        /// Message type ids as they go on the wire.
        /// </summary>
        public enum GenericEventMessageType
        {
            /// <summary>
            /// These numbers are the ids on the wire: 0 to 9 for bus protocol messages and 100
            /// upward for sensor messages. A peer using a different number for a type will not
            /// match it.
            /// </summary>
            ASESys_Register = 0,
            ASESys_RegisterResponse = 1,
            ASESys_Unregister = 2,
            ASESys_SetFilter = 3,
            ASESys_SetFilterResponse = 4,
            ASESys_ConnectionTableRequest = 5,
            ASESys_ConnectionTableResponse = 6,
            ASESys_Live = 7,
            ASESys_Status = 8,
            ASESys_MessageFormatError = 9,
            Sensor_InitDevice = 100,
            Sensor_CloseDevice = 101,
            Sensor_PrepareMeasure = 102,
            Sensor_Measure = 103,
            Sensor_DeviceData = 104
        }
    }

    /// <summary>
    /// The message-type registry: message type id to message class. A custom-events plug-in
    /// adds its own types to EventXRef.
    /// </summary>
    public static class GenericEventMessageType
    {
        /// <summary>
        /// Public and mutable, so plug-ins can add types; the readers shown lock this dictionary
        /// before reading.
        /// </summary>
        public static Dictionary<int, Type> EventXRef = new Dictionary<int, Type>
        {
            { (int)Ids.ASESys_Register, typeof(ASESys_Register) },
            { (int)Ids.ASESys_RegisterResponse, typeof(ASESys_RegisterResponse) },
            { (int)Ids.ASESys_Unregister, typeof(ASESys_Unregister) },
            { (int)Ids.ASESys_SetFilter, typeof(ASESys_SetFilter) },
            { (int)Ids.ASESys_SetFilterResponse, typeof(ASESys_SetFilterResponse) },
            { (int)Ids.ASESys_ConnectionTableRequest, typeof(ASESys_ConnectionTableRequest) },
            { (int)Ids.ASESys_ConnectionTableResponse, typeof(ASESys_ConnectionTableResponse) },
            { (int)Ids.ASESys_Live, typeof(ASESys_Live) },
            { (int)Ids.ASESys_Status, typeof(ASESys_Status) },
            { (int)Ids.ASESys_MessageFormatError, typeof(ASESys_MessageFormatError) },
            { (int)Ids.Sensor_InitDevice, typeof(FixedSensorManager.ASE_GenSensor_InitDevice) },
            { (int)Ids.Sensor_CloseDevice, typeof(FixedSensorManager.ASE_GenSensor_CloseDevice) },
            { (int)Ids.Sensor_PrepareMeasure, typeof(FixedSensorManager.ASE_GenSensor_PrepareMeasure) },
            { (int)Ids.Sensor_Measure, typeof(FixedSensorManager.ASE_GenSensor_Measure) },
            { (int)Ids.Sensor_DeviceData, typeof(FixedSensorManager.ASE_GenSensor_DeviceData) }
        };

        /// <summary>
        /// Null for an id nothing registered.
        /// </summary>
        public static Type GetTypeForMessage(int messageid)
        {
            Type type = null;
            lock (EventXRef)
            {
                // TryGetValue leaves type null when the id is not registered.
                EventXRef.TryGetValue(messageid, out type);
            }
            return type;
        }
    }

    /// <summary>
    /// The message types one receiver decodes: type id to message class.
    /// </summary>
    public class EventMessageTypeDecryptionDecoder : Dictionary<int, Type>
    {
        public void AppendEventMessageType(int messageid, Type messagetype)
        {
            // Locks the instance itself, the same object DecodeEvent locks, so adding a type
            // cannot overlap a lookup. A repeated id replaces the earlier class.
            lock (this)
            {
                this[messageid] = messagetype;
            }
        }

        public void ClearEventMessageTypes()
        {
            lock (this)
            {
                Clear();
            }
        }
    }
}
