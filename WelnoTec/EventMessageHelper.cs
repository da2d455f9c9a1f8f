using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using WAIASEventBusFoundation;

namespace WelnoTec
{
    /// <summary>
    /// Encodes event-bus messages for the wire: the message as XML, enciphered by DataReconstructor
    /// with the session's key. It stands here, beside DataReconstructor, because the message
    /// library (WAIASEventBusFoundation) is below this assembly.
    /// </summary>
    public static class EventMessageHelper
    {
        private static Dictionary<Type, XmlSerializer> prvSerializers = new Dictionary<Type, XmlSerializer>();

        public static byte[] EncodeEvent(string key, GenericEventMessageObject msg)
        {
            MemoryStream stream = new MemoryStream();
            GetSerializer(msg.GetType()).Serialize(stream, msg);
            return Cipher(key, stream.ToArray(), true);
        }

        /// <summary>
        /// Null when the type is not in the decoder or the data does not decode with the key.
        /// </summary>
        public static object DecodeEvent(string key, int messagetype, byte[] data, EventMessageTypeDecryptionDecoder decoder)
        {
            Type type = null;
            lock (decoder)
            {
                if (decoder.TryGetValue(messagetype, out type) == false)
                {
                    return null;
                }
            }
            byte[] plain = Cipher(key, data, false);
            if (plain == null)
            {
                return null;
            }
            try
            {
                return GetSerializer(type).Deserialize(new MemoryStream(plain));
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// An empty key (the register exchange, before a session has one) leaves the data plain;
        /// otherwise the key is the session's DES key number.
        /// </summary>
        public static byte[] Cipher(string key, byte[] data, bool encrypt)
        {
            int keynum = 0;
            if (string.IsNullOrEmpty(key))
            {
                return data;
            }
            if (int.TryParse(key, out keynum) == false || data == null || data.Length < 1)
            {
                return null;
            }
            try
            {
                DataReconstructor recon = new DataReconstructor();
                return encrypt ? recon.Encrypt(keynum, data, data.Length) : recon.Decrypt(keynum, data, data.Length);
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                return null;
            }
        }

        private static XmlSerializer GetSerializer(Type type)
        {
            lock (prvSerializers)
            {
                XmlSerializer serializer = null;
                if (prvSerializers.TryGetValue(type, out serializer) == false)
                {
                    serializer = new XmlSerializer(type);
                    prvSerializers[type] = serializer;
                }
                return serializer;
            }
        }
    }
}
