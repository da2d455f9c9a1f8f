using System;
using System.Collections.Generic;

namespace WelnoTec
{
    /// <summary>
    /// Type hold received event objects AND identifier - "who sent this" - of the "other end of communcation channel" for determining where to send responses
    /// </summary>
    public class ReceivedEventRecord
    {
        // DATA:
        /// <summary>
        /// Received event.
        /// </summary>
        public WAIASEventBusFoundation.GenericEventMessageObject Message;

        /// <summary>
        /// ID of the event sources. Namely the "CommID" property value.
        /// </summary>
        public String SourceID = "";

        // METHODS:

        /// <summary>
        /// Default constructor. SourceID and Message object are set to their default values.
        /// </summary>
        public ReceivedEventRecord() { }

        /// <summary>
        /// Construct possible with Message and SourceID
        /// </summary>
        /// <param name="msg">Received event.</param>
        /// <param name="sourceid">Event sources ID.</param>
        public ReceivedEventRecord(WAIASEventBusFoundation.GenericEventMessageObject msg, String sourceid)
        {
            this.Message = msg;
            // The source ID is trimmed so it compares consistently when choosing where to send a
            // response; a null sourceid throws here.
            this.SourceID = sourceid.Trim();
        }


    }//End of ReceivedEventRecord


    /// <summary>
    /// Collection of ReceivedEventRecord objects
    /// </summary>
    public class ReceivedEventRecordQueue : System.Collections.Generic.Queue<ReceivedEventRecord>
    {

    }//End of ReceivedEventRecordQueue
}
