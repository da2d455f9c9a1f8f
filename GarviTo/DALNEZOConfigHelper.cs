/*
 * Reads and writes one object of any XML-serializable type to a file with XmlSerializer, reporting
 * failures through the return value rather than an exception: Load yields default(T) and Save
 * yields false.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace GarviTo
{
    public class DALNEZOConfigHelper
    {
        public static T Load<T>(string filename)
        {
            XmlSerializer serializer = null;
            StreamReader reader = null;
            // A null or whitespace-only name never reaches the file system, and the name is
            // trimmed before the file is opened.
            if(filename == null || filename.Trim() == "")
            {
                return default(T);
            }
            try
            {
                reader = new StreamReader(filename.Trim());
            }
            catch
            {
                return default(T);
            }
            serializer = new XmlSerializer(typeof(T));
            T obj;
            try
            {
                // A DTD in the input makes the reader throw, which the catch below turns into
                // default(T), and the null resolver keeps external references from being fetched.
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                obj = (T) serializer.Deserialize(XmlReader.Create(reader, settings));
            }
            catch
            {
                reader.Close();
                return default(T);
            }
 
            reader.Close();
            return obj;
        }
        public static bool Save<T>(T obj, string filename)
        {
            XmlSerializer serializer = null;
            StreamWriter writer = null;
            if(obj == null || filename == null || filename.Trim() == "")
            {
                return false;
            }
            try
            {
                // Opening the writer replaces any existing contents of the file before
                // serialization begins.
                writer = new StreamWriter(filename.Trim());
            }
            catch
            {
                return false;
            }
            serializer = new XmlSerializer(typeof(T));
            try
            {
                serializer.Serialize(writer, obj);
            }
            catch
            {
                writer.Close();
                return false;
            }
            writer.Close();
            return true;
        }
    }
}
