/*
 * Reads a SystemExtract.xml file laid out as SystemData with ActiveComponents, Events and PlcData
 * sections, and turns each section into a list: component names, AsEvent objects with their
 * fields, and AsPlcItem objects. When no file name is given, each public getter falls back to
 * SystemExtract.xml in the application's system data directory. It then passes the path to a
 * private reader, which loads the file through LoadXPathDocument and selects its section by XPath.
 * A missing file or an exception while reading does not propagate: the reader returns the list
 * built so far, usually empty. Fields here use a Type attribute, while AsEventField.ImportXML
 * reads FieldType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using WAIASApplicationLibrary;

namespace ASSystemDataHelper
{
    public static class AsSystemDataHelper
    {
        // To determine if SystemExtract.xml is valid (events, PLC and Components)
        public static bool IsValid(string i_FileName)
        {
            if (GetAllEvents(i_FileName).Count == 0 || GetPlcData(i_FileName).Count == 0 || GetActiveComponents(i_FileName).Count == 0)
            {
                return false;
            }
            return true;

        }
        // To get the active components of system data
        public static List<String> GetActiveComponents(String i_FileName)
        {
            // A null or empty name is replaced by SystemExtract.xml in the directory from
            // ApplicationSetting.GetSystemDataDir; a non-empty name is used exactly as given.
            if (string.IsNullOrEmpty(i_FileName))
            {
                String dir = ApplicationSetting.GetSystemDataDir();
                i_FileName = System.IO.Path.Combine(dir, "SystemExtract.xml");
            }
            return GetComponentsFromXmlFile(i_FileName);
        }

        // To get the events of the system data
        public static List<AsEvent> GetAllEvents(String i_FileName)
        {
            if (string.IsNullOrEmpty(i_FileName))
            {
                String dir = ApplicationSetting.GetSystemDataDir();
                i_FileName = System.IO.Path.Combine(dir, "SystemExtract.xml");
            }
            return GetEventsFromXmlFile(i_FileName);
        }

        // To get the plc data of the system data
        public static List<AsPlcItem> GetPlcData(String i_FileName)
        {
            if (string.IsNullOrEmpty(i_FileName))
            {
                String dir = ApplicationSetting.GetSystemDataDir();
                i_FileName = System.IO.Path.Combine(dir, "SystemExtract.xml");
            }
            return GetPlcDataFromXmlFile(i_FileName);
        }

        // Loads the file without resolving external entities
        private static XPathDocument LoadXPathDocument(string i_FileName)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;

            // XPathDocument reads the whole input in its constructor, so the stream and reader can
            // be closed before the document is used.
            using (FileStream fs = File.OpenRead(i_FileName))
            using (XmlReader reader = XmlReader.Create(fs, settings))
            {
                return new XPathDocument(reader);
            }
        }

        // To return the active components as a list from SystemExtract.xml
        private static List<String> GetComponentsFromXmlFile(string i_FileName)
        {
            List<String> o_Components = new List<String>();

            if (string.IsNullOrEmpty(i_FileName))
            {
                return o_Components;
            }
            if (!File.Exists(i_FileName))
            {
                    return o_Components;
            }

            try
            {
                XPathDocument doc = LoadXPathDocument(i_FileName);
                XPathNavigator nav = doc.CreateNavigator();
                // The leading // matches a SystemData element at any depth, not only at the root.
                XPathNodeIterator it = nav.Select(@"//SystemData/ActiveComponents/Component");
                foreach (XPathNavigator item in it)
                {
                    // A Component without a Name attribute gets an empty string from GetAttribute
                    // and is skipped.
                    String t_ItemName = item == null ? String.Empty : item.GetAttribute("Name", "");
                    if (!String.IsNullOrEmpty(t_ItemName))
                    {
                        o_Components.Add(t_ItemName);
                    }
                }

            }
            catch (Exception)
            {
                // Don't do anything
            }

            return o_Components;
        }

        // To return events as a list from SystemExtract.xml
        private static List<AsEvent> GetEventsFromXmlFile(string i_FileName)
        {
            List<AsEvent> o_Events = new List<AsEvent>();

            if (string.IsNullOrEmpty(i_FileName))
            {
                return o_Events;
            }
            if (!File.Exists(i_FileName))
            {
                return o_Events;
            }

            try
            {
                XPathDocument doc = LoadXPathDocument(i_FileName);
                XPathNavigator nav = doc.CreateNavigator();
                XPathNodeIterator it = nav.Select(@"//SystemData/Events/Event");
                foreach (XPathNavigator item in it)
                {
                    String t_ItemName = item.GetAttribute("Name", "");
                    if (!String.IsNullOrEmpty(t_ItemName))
                    {
                        // The event is added before its fields are read, so an exception while
                        // reading fields still leaves it in the returned list with the fields
                        // gathered so far.
                        AsEvent eventParent = new AsEvent() { EventName = t_ItemName };
                        o_Events.Add(eventParent);
                        if (item.HasChildren)
                        {
                            // The iterator's current navigator is moved to the first child and
                            // then across its siblings. GetCustomObject moves it further down for
                            // tables and enums and back up to the field before the next
                            // MoveToNext.
                            item.MoveToFirstChild();
                            do
                            {
                                String t_FieldName = item.GetAttribute("Name", "");
                                String t_FieldType = item.GetAttribute("Type", "");
                                // A child that lacks either Name or Type, such as a text node, is
                                // skipped together with anything nested under it.
                                if (!String.IsNullOrEmpty(t_FieldName) && !String.IsNullOrEmpty(t_FieldType))
                                {
                                    AsEventField myField = new AsEventField() { FieldName = t_FieldName, FieldType = t_FieldType, ParentEvent = eventParent };
                                    eventParent.FieldsList.Add(myField);
                                    GetCustomObject(item, myField);
                                }
                            }
                            while (item.MoveToNext());
                        }
                    }
                }

            }
            catch (Exception)
            {
                // Don't do anything
            }


            return o_Events;
        }
        // To get the child fields of a table or the values of an enum
        private static void GetCustomObject(XPathNavigator item, AsEventField obj)
        {
            // Only one level below the field is read. A table's columns become fields with both
            // ParentEvent and ParentObject set, but a column's own children are not visited. Enum
            // children need both Name and Type, though only Name is stored. Any type other than
            // table or enum leaves the navigator where it is.
            if (obj == null)
            {
                return;
            }
            if (obj.FieldType == "table")
            {
                // A childless table has no columns; the navigator stays on the field, so the
                // caller's MoveToNext goes on to the next sibling field.
                if (!item.MoveToFirstChild())
                    return;
                do
                {
                    String t_FieldName = item.GetAttribute("Name", "");
                    String t_FieldType = item.GetAttribute("Type", "");
                    if (!String.IsNullOrEmpty(t_FieldName) && !String.IsNullOrEmpty(t_FieldType))
                    {
                        AsEventField myField = new AsEventField() { FieldName = t_FieldName, FieldType = t_FieldType, ParentEvent = obj.ParentEvent, ParentObject = obj };
                        obj.Fields.Add(myField);
                    }
                }
                while (item.MoveToNext());
                // Moves the navigator from the last column back to the table field, so the
                // caller's MoveToNext continues with the field after the table.
                item.MoveToParent();
            }
            else
            {
                if (obj.FieldType == "enum")
                {  // Handling for enums
                    if (!item.MoveToFirstChild())
                        return;
                    do
                    {
                        String t_Name = item.GetAttribute("Name", "");
                        String t_Type = item.GetAttribute("Type", "");
                        if (!String.IsNullOrEmpty(t_Name) && !String.IsNullOrEmpty(t_Type))
                        {
                            obj.Enums.Add(t_Name);
                        }
                    }
                    while (item.MoveToNext());
                    item.MoveToParent();
                }
            }
        }
        // To return PlcItems as a list from SystemExtract.xml
        private static List<AsPlcItem> GetPlcDataFromXmlFile(string i_FileName)
        {
            List<AsPlcItem> o_PlcData = new List<AsPlcItem>();

            if (string.IsNullOrEmpty(i_FileName))
            {
                return o_PlcData;
            }

            if (!File.Exists(i_FileName))
            {
                return o_PlcData;
            }

            try
            {
                XPathDocument doc = LoadXPathDocument(i_FileName);
                XPathNavigator nav = doc.CreateNavigator();
                XPathNodeIterator it = nav.Select(@"//SystemData/PlcData/PlcItem");
                foreach (XPathNavigator item in it)
                {
                    String t_ItemName = item.GetAttribute("Name", "");
                    String t_ItemUniqueName = item.GetAttribute("UniqueName", "");
                    String t_Description = item.GetAttribute("Description", "");
                    String t_ValueType = item.GetAttribute("ValueType", "");
                    // Only Name is required here; a missing UniqueName, Description or ValueType
                    // becomes an empty string, whereas AsPlcItem.ImportXML rejects an empty
                    // ValueType.
                    if (!String.IsNullOrEmpty(t_ItemName))
                    {
                        AsPlcItem myItem = new AsPlcItem() { Name = t_ItemName, Description = t_Description, UniqueName = t_ItemUniqueName, ValueType = t_ValueType };
                        o_PlcData.Add(myItem);
                    }
                }

            }
            catch (Exception)
            {
                // Don't do anything
            }

            return o_PlcData;
        }
    }
}
