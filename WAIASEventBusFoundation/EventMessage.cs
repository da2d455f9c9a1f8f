/*
 * Builds and reads the fixed-layout frames of the event bus. CreateMessage writes the 4-byte
 * length prefix, two 32-character ids, the type and the data into a buffer the caller supplies.
 * ParseMessage takes a body whose prefix has already been removed and fills the properties back
 * in. Integers are big-endian in both directions.
 */
using System;
using System.Text;

namespace WAIASEventBusFoundation
{
    /// <summary>
    /// The wire envelope. A frame is: body length (4 bytes, big-endian), sender entity id
    /// (32 ASCII), destination id (32 ASCII, blank for all), message type (4 bytes, big-endian),
    /// then the encoded message data.
    /// </summary>
    public class EventMessage
    {
        public const int IDLENGTH = 32;
        /// <summary>
        /// 68 bytes: two 32-byte ids plus the 4-byte type.
        /// </summary>
        private const int HEADERLENGTH = IDLENGTH * 2 + 4;

        public string EntityID { get; set; } = "";
        public string DestinationID { get; set; } = "";
        public string Address { get; set; } = "";
        public byte[] MessageData { get; set; } = new byte[0];
        public int MessageType { get; set; } = -1;

        /// <summary>
        /// Bytes of the whole frame, length prefix included.
        /// </summary>
        public int Size
        {
            // Example: 10 data bytes give 4 + 68 + 10 = 82.
            get { return 4 + HEADERLENGTH + (MessageData == null ? 0 : MessageData.Length); }
        }

        public bool CreateMessage(byte[] buffer, ref int length)
        {
            int size = Size;
            if (buffer == null || buffer.Length < size)
            {
                length = 0;
                return false;
            }
            // The prefix counts only the body, so 10 data bytes write 78 here.
            PutInt(buffer, 0, size - 4);
            PutID(buffer, 4, EntityID);
            PutID(buffer, 4 + IDLENGTH, DestinationID);
            PutInt(buffer, 4 + IDLENGTH * 2, MessageType);
            if (MessageData != null)
            {
                Array.Copy(MessageData, 0, buffer, 4 + HEADERLENGTH, MessageData.Length);
            }
            length = size;
            return true;
        }

        /// <summary>
        /// Reads one frame body (the bytes after the length prefix).
        /// </summary>
        public bool ParseMessage(byte[] buffer, int length)
        {
            // A body shorter than the 68-byte header is refused; a body of exactly 68 bytes gives
            // empty MessageData.
            if (buffer == null || length < HEADERLENGTH || length > buffer.Length)
            {
                return false;
            }
            // Ids keep their padding blanks, and bytes above 127 decode as '?'.
            EntityID = Encoding.ASCII.GetString(buffer, 0, IDLENGTH);
            DestinationID = Encoding.ASCII.GetString(buffer, IDLENGTH, IDLENGTH);
            // The first byte goes to the top of the int, so a value whose high bit is set comes
            // back negative, the inverse of PutInt. Example: type 103 arrives as 00 00 00 67.
            MessageType = (buffer[IDLENGTH * 2] << 24) + (buffer[IDLENGTH * 2 + 1] << 16) + (buffer[IDLENGTH * 2 + 2] << 8) + buffer[IDLENGTH * 2 + 3];
            MessageData = new byte[length - HEADERLENGTH];
            Array.Copy(buffer, HEADERLENGTH, MessageData, 0, MessageData.Length);
            return true;
        }

        private static void PutInt(byte[] buffer, int index, int value)
        {
            buffer[index] = (byte)(value >> 24);
            buffer[index + 1] = (byte)(value >> 16);
            buffer[index + 2] = (byte)(value >> 8);
            buffer[index + 3] = (byte)value;
        }

        private static void PutID(byte[] buffer, int index, string id)
        {
            // Pads with blanks or cuts to 32 characters, so the field is always full; null is
            // written as 32 blanks.
            string text = (id ?? "").PadRight(IDLENGTH).Substring(0, IDLENGTH);
            Encoding.ASCII.GetBytes(text, 0, IDLENGTH, buffer, index);
        }
    }
}
