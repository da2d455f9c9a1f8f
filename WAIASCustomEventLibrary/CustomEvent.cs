using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using WAIASApplicationLibrary;

// 
// CustomEvent.cs 
// 
// Defines classes for containing custom events and their elements. An event has 
// name, its elements (smallest pieces of data) and whether or not it is active. 
// 
// Each custom event library can have only one section node in its XML document. A section 
// has author's name and file's message version as its attributes. 
// 

namespace WAIASCustomEventLibrary
{
    /// <summary>
    /// Stores a custom event to send to a particular client 
    /// There is one event per event ID and these event IDs is how it is identified.
    /// </summary>
    public class CustomEvent
    {
        // ===================================================== 
        // File Internal Variables - Used throughout Class 
        // ===================================================== 
        private string eventName = string.Empty;
        private EventElementCollection eventElements = new EventElementCollection();
        private bool isActive = true;

        public CustomEvent() { }

        public CustomEvent(string name)
        {
            eventName = name;
        }

        // ===================================================== 
        // Properties - Controlled access to class members 
        // ===================================================== 
        public string EventName
        {
            get { return eventName; }
            set { eventName = value; }
        }

        public EventElementCollection EventElements
        {
            get { return eventElements; }
            set 
            {
                // Assigning null empties the current collection instead of storing null, so
                // EventElements is never null.
                if (null == value) 
                {
                    eventElements.Clear();
                    return;
                }

                eventElements = value; 
            }
        }

        // Whether a custom event is active or not. This field is important, 
        // since we do not want to remove any custom events for their information 
        // could be used later on. 
        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }
    }

    /// <summary>
    /// Simply stores a list of CustomEvents.  This can also be converted to array.
    /// </summary>
    public class CustomEventCollection : List<CustomEvent>
    {
        public CustomEventCollection()
            : base() 
        {
        }

        public CustomEventCollection(IEnumerable<CustomEvent> prototype)
            : base(prototype) 
        {
        }
    }

    /// <summary>
    /// An Element is the smallest peice of data to go into a custom event.  Elements for
    /// a CustomEvent are contained in a collection in the CustomEvent object.  This allows
    /// for a custom event to have any number of name/value pair elements.
    /// </summary>
    public class EventElement
    {
        private CustomEvent parentEvent;
        private CustomObject parentObject;
        private string elementName = string.Empty;
        private string dataType = "UNKNOWN";
        private bool isActive = true;

        // ===================================================== 
        // Constructor 
        // ===================================================== 
        public EventElement() { }

        /// <summary>
        /// Initialize a new EventElement
        /// </summary>
        /// <param name="name">Name of the Custom Element</param>
        /// <param name="type">Data Type of the Custom Element</param>
        /// <param name="parent">Owning CustomEvent</param>
        /// <param name="source">Owning CustomObject</param>
        public EventElement(string name, string type, CustomEvent parent, CustomObject source) 
        {
            elementName = name;
            dataType = type;
            parentEvent = parent;
            parentObject = source;
        }

        /// <summary>
        /// Name of the Element.  This shows up as the Element Name in an XML file.
        /// </summary>
        public string ElementName
        {
            get { return elementName; }
            set { elementName = value; }
        }

        /// <summary>
        /// DataType of the Data stored in this element.  This shows up as the 
        /// element type in the XML file.
        /// </summary>
        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        /// <summary>
        /// The parent CustomEvent that owns this element.
        /// </summary>
        public CustomEvent ParentEvent
        {
            get { return parentEvent; }
            set { parentEvent = value; }
        }

        /// <summary>
        /// The parent CustomObject that owns this element.  This parent object is not used
        /// when saving to XML.
        /// </summary>
        public CustomObject ParentObject
        {
            get { return parentObject; }
            set { parentObject = value; }
        }

        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }
    }

    /// <summary>
    /// A CustomObject is a special type of EventElement that contains a CustomEventList as its value.
    /// It 'is' an EventElement simply for convience in case the user wanted to 
    /// pass a single event element around. But it is a special element in the fact
    /// that it allows for a List of CustomObjects as it's value rather than a single data value.
    /// </summary>
    public class CustomObject : EventElement
    {
        private EventElementCollection customElements = new EventElementCollection();

        // ===================================================== 
        // Constructors 
        // ===================================================== 
        public CustomObject() 
        {
            // This fixed DataType string is what the save and load code in CustomXMLUtility uses
            // to tell an object apart from a plain element, so it must not be changed.
            DataType = "Custom Object List";
            ParentObject = null;
        }

        /// <summary>
        /// Initialize a new CustomObject with a parent event and source object.
        /// </summary>
        /// <param name="name">Name of the Element.  This is shown on the 'elementname' attrib</param>
        /// <param name="parent">This is the Owning Event</param>
        /// <param name="source">This is the parent object</param>
        public CustomObject(string name, CustomEvent parent, CustomObject source) : 
            base(name, "Custom Object List", parent, source) 
        {
            ParentEvent = parent;
            ParentObject = source;
        }

        // ================================================================ 
        // Properties 
        // ================================================================ 
        public EventElementCollection CustomElements
        {
            get { return customElements; }
            set 
            {
                // Assigning null empties the current collection instead of storing null, so
                // CustomElements is never null.
                if (null == value)
                {
                    customElements.Clear();
                    return;
                }

                customElements = value; 
            }
        }
    }

    /// <summary>
    /// Simply stores a list of CustomObjects.  This can also be converted to an array.
    /// </summary>
    public class CustomObjectCollection : List<CustomObject>
    {
        public CustomObjectCollection()
            : base()
        {
        }

        public CustomObjectCollection(IEnumerable<CustomObject> prototype)
            : base(prototype) 
        {
        }
    }

    /// <summary>
    /// A class for working with Custom Event XML files.  The Custom Event editor uses 
    /// the functions in this class to save, convert and load custom event files.
    /// </summary>
    public class CustomXMLUtility
    {
        /// <summary>
        /// Opens and decrypts a file storing CustomEvents and corresponding XML data with the CustomEvents section
        /// </summary>
        public static CustomEventCollection OpenEncryptedFile(string filename, ref string sectionName, ref string version)
        {
            CustomEventCollection events = new CustomEventCollection();
            if (string.IsNullOrEmpty(filename)) 
            {
                return events;
            }

            XmlDocument doc = new XmlDocument();
            try {
                // Read and decrypt file.
                String encryptedString = LoadStringsFromFile(filename);

                // Use the same key and seed values that we used to encrypt the string.
                String keyVal = "KEY_PLACEHOLDER";
                // IMPORTANT: Cipher salt value must be 16 characters
                String cipherSaltVal = "SALT_PLACEHOLDER";

                String decryptedString = WAIASXMLHelper.DecryptString(encryptedString, keyVal, cipherSaltVal);

                doc.PreserveWhitespace = true;
                doc.XmlResolver = null;
                // With XmlResolver set to null, no external entities or DTDs are fetched while
                // parsing.
                doc.LoadXml(decryptedString);
            } catch {
                return events;
            }
            

            if (null == doc) 
            {
                return events;
            }

            // Only the first CustomEvents element in the document is read; any others are ignored.
            // Indexing a node list past its end returns null rather than throwing, so a file
            // without the tag falls through to the null check below.
            XmlNode section = doc.GetElementsByTagName("CustomEvents")[0];
            if (null == section) 
            {
                return events;
            }

            // The first child of the CustomEvents node is taken as the section holding author and
            // version, so this relies on CreateXmlDocument writing exactly one section and nothing
            // before it. Because the document is loaded with PreserveWhitespace set to true,
            // indented XML would make this first child a whitespace node, which has no attributes
            // and ends the load with an empty collection.
            XmlNode eventRoot = section.ChildNodes[0];
            if (null == eventRoot) 
            {
                return events;
            }

            // Going to loop over each event and pull the name, message type, id and active status.
            // The Attributes on this eventRoot node contains the name and version info.
            XmlAttributeCollection rootAttribs = eventRoot.Attributes;
            if (null == rootAttribs) 
            {
                return events;
            }

            XmlAttribute attr;
            attr = (XmlAttribute)rootAttribs.GetNamedItem("name");
            // GetNamedItem returns null when the attribute is absent, so a section without "name"
            // or "version" throws a NullReferenceException here. This happens outside the try
            // block and reaches the caller, unlike the failures above, which return an empty
            // collection.
            sectionName = attr.Value;

            attr = (XmlAttribute)rootAttribs.GetNamedItem("version");
            version = attr.Value;

            XmlNodeList eventNodes = eventRoot.ChildNodes;
            // Every child of the section is treated as an event and must carry "ID" and "IsActive"
            // attributes. Convert.ToBoolean accepts only "True" or "False" in any letter case,
            // which matches what bool.ToString writes on save, and throws FormatException for
            // anything else.
            foreach (XmlNode node in eventNodes) 
            {
                XmlAttributeCollection attribs = node.Attributes;

                XmlAttribute eventID = (XmlAttribute)attribs.GetNamedItem("ID");
                XmlAttribute isAct = (XmlAttribute)attribs.GetNamedItem("IsActive");

                CustomEvent entry = new CustomEvent();

                entry.EventName = eventID.Value;
                entry.IsActive = Convert.ToBoolean(isAct.Value);

                // The event is added before its elements are read, so if an element throws, the
                // exception still reaches the caller and the partly filled collection is never
                // returned.
                events.Add(entry);
                
                // Starting a new CustomEvent, reset the CustomObject for this event to null.
                CustomObject cObj = null;

                // Loop over each Element in the CustomEvent.
                foreach (XmlNode element in node.ChildNodes) 
                {
                    // Nodes that are neither "Element" nor "CustomObjectList", such as comments or
                    // text, come back as null and are skipped.
                    EventElement e = GetEventElements(element, entry, cObj);

                    if (null != e) 
                    {
                        entry.EventElements.Add(e);
                    }
                }
            }

            return events;
        }

        /// <summary>
        /// Pulls an element out of the node and returns it as a valid EventElement object.
        /// </summary>
        /// <param name="node">The XmlNode to pull the EventElement details from.</param>
        /// <param name="cevent">The CustomEvent that owns this element.</param>
        /// <param name="parentObj">The CustomObject that owns this element or null.</param>
        /// <returns>A valid EventElement.</returns>
        private static EventElement GetEventElements(XmlNode node, CustomEvent cevent, CustomObject parentObj) 
        {
            EventElement element = null;

            // Pull the attributes for this node
            XmlAttributeCollection attrib = node.Attributes;                
            XmlAttribute elementName = (XmlAttribute)attrib.GetNamedItem("name");

            // Get the Active attribute.  This allows for loading events with off elements.
            XmlAttribute active = (XmlAttribute)attrib.GetNamedItem("IsActive");

            if (node.Name == "Element") 
            {
                // Plain elements must carry "name", "type" and "IsActive" attributes, otherwise
                // this throws. A CustomObjectList needs only "name", and when "IsActive" is
                // missing it keeps its default of true.
                XmlAttribute dataType = (XmlAttribute)attrib.GetNamedItem("type");

                element = new EventElement();

                element.ElementName = elementName.Value;
                element.DataType = dataType.Value;
                element.IsActive = Convert.ToBoolean(active.Value);
                element.ParentEvent = cevent;
                element.ParentObject = parentObj;
            }
            else if (node.Name == "CustomObjectList")
            {
                // The type stored here is the fixed "Custom Object List" string, which is how
                // AppendElementToXML later recognises an object on save.
                CustomObject newObj = new CustomObject(elementName.Value, cevent, parentObj);

                if (null != active)
                {
                    newObj.IsActive = Convert.ToBoolean(active.Value);
                }

                foreach (XmlNode n in node.ChildNodes) 
                {
                    EventElement e = GetEventElements(n, cevent, newObj);

                    if (null != e)
                    {
                        newObj.CustomElements.Add(e);
                    }
                }

                element = newObj;
            }


            return element;
        }

        /// <summary>
        /// Opens a file of CustomEvents and corresponding XML data with the CustomEvents section
        /// </summary>
        public static CustomEventCollection LoadCustomEventsFromFile(string filename, ref string sectionName, ref string version)
        {
            CustomEventCollection events = new CustomEventCollection();
            if (string.IsNullOrEmpty(filename))
            {
                return events;
            }

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);

            XmlNode section = doc.GetElementsByTagName("CustomEvents")[0];
            if (null == section)
            {
                return events;
            }

            XmlNode eventRoot = section.ChildNodes[0];
            if (null == eventRoot)
            {
                return events;
            }

            // Going to loop over each event and pull the name, message type, id and active status.
            // The Attributes on this eventRoot node contains the name and version info.
            XmlAttributeCollection rootAttribs = eventRoot.Attributes;
            if (null == rootAttribs)
            {
                return events;
            }

            XmlAttribute attr;
            attr = (XmlAttribute)rootAttribs.GetNamedItem("name");
            sectionName = attr.Value;

            attr = (XmlAttribute)rootAttribs.GetNamedItem("version");
            version = attr.Value;

            XmlNodeList eventNodes = eventRoot.ChildNodes;
            foreach (XmlNode node in eventNodes)
            {
                XmlAttributeCollection attribs = node.Attributes;

                XmlAttribute eventID = (XmlAttribute)attribs.GetNamedItem("ID");
                XmlAttribute isAct = (XmlAttribute)attribs.GetNamedItem("IsActive");

                CustomEvent entry = new CustomEvent();

                entry.EventName = eventID.Value;
                entry.IsActive = Convert.ToBoolean(isAct.Value);

                events.Add(entry);
                
                // Starting a new CustomEvent, reset the CustomObject for this event to null.
                CustomObject cObj = null;

                // Loop over each Element in the CustomEvent.
                foreach (XmlNode element in node.ChildNodes)
                {
                    EventElement e = GetEventElements(element, entry, cObj);

                    if (null != e)
                    {
                        entry.EventElements.Add(e);
                    }
                }
            }

            return events;
        }

        /// <summary>
        /// Saves the CustomEventCollection of Custom Events to an XML file.
        /// </summary>
        public static bool SaveCustomEventsToXMLFile(string filename, string author, string version,
            CustomEventCollection cevents)
        {
            // Parameter check
            if (string.IsNullOrEmpty(filename) || cevents == null)
            {
                return false;
            }

            try
            {
                // Create the xml document.
                XmlDocument xmlDoc = CreateXmlDocument(cevents, author, version);
                if (null == xmlDoc)
                {
                    return false;
                }

                // Save the doc to a file.
                using (StreamWriter writer = File.CreateText(filename))
                {
                    xmlDoc.Save(writer);
                }
            }
            catch
            {
                // If anything goes wrong, return false.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses an array of CustomEvents and their respective elements to create a XML document.
        /// </summary>
        /// <returns>an XmlDocument containing the events information or null</returns>
        public static XmlDocument CreateXmlDocument(CustomEventCollection cevents, string author,
            string version)
        {
            XmlDocument xmlDoc = null;

            try {

                // Create Document and load in the custom events root node.
                // Then get a handle to the root node to pass to our other functions.
                xmlDoc = new XmlDocument();
                // The document version goes on the CustomEvents root, and
                // AppendEventsToXmlDocument writes it again on the section. Only the section copy
                // is read back on load.
                xmlDoc.LoadXml("<CustomEvents></CustomEvents>");

                XmlElement root = xmlDoc.DocumentElement;

                // Add the version info to the root node.
                XmlAttribute verattr = xmlDoc.CreateAttribute("version");
                verattr.Value = version;

                root.SetAttributeNode(verattr);

                return AppendEventsToXmlDocument( cevents, author, version, root, xmlDoc );

            } catch { 
                return null;
            }
        }

        /// <summary>
        /// Appends an array of CustomEvents and their respective elements to an EventXmlDocument.
        /// Returns the Xml Document on success, null on error.
        /// </summary>
        public static XmlDocument AppendEventsToXmlDocument(CustomEventCollection cevents, 
            string author, string version, XmlElement root, XmlDocument doc)
        {
            if (null == doc || null == root || null == cevents) 
            {
                return doc;
            }

            XmlAttribute attrib = null;
            
            try {
                // Create Root Node for this Custom Event Array, set owner info as attribs.
                XmlNode section;
                section = doc.CreateNode(XmlNodeType.Element, "section", null);

                attrib = doc.CreateAttribute("name");
                attrib.Value = author;
                section.Attributes.Append(attrib);

                attrib = doc.CreateAttribute("version");
                attrib.Value = version;
                section.Attributes.Append(attrib);

                // Add this section to the document root
                root.AppendChild(section);

                // Loop over each event creating a node for it.
                foreach (CustomEvent c in cevents) 
                {
                    // Create the event node.
                    XmlNode evt = doc.CreateNode(XmlNodeType.Element, "Message", null);

                    attrib = doc.CreateAttribute("ID");
                    attrib.Value = c.EventName;
                    evt.Attributes.Append(attrib);

                    attrib = doc.CreateAttribute("IsActive");
                    attrib.Value = c.IsActive.ToString();
                    evt.Attributes.Append(attrib);

                    // Append event to root section node
                    section.AppendChild(evt);

                    // Loop over all elements and append to this event...
                    foreach (EventElement el in c.EventElements) 
                    {
                        // The first element that fails aborts the whole save and returns null,
                        // which discards any nodes already appended.
                        if (!AppendElementToXML(evt, el, doc)) {
                            return null;    // This fails, something is bad!  Get out!
                        }
                    }
                }
            } catch {
                return null;
            }

            return doc;
        }

        private static bool AppendElementToXML(XmlNode parent, EventElement el, XmlDocument doc)
        {
            XmlAttribute attrib = null;

            // The root element node
            if (el.DataType == "Custom Object List")
            {
                CustomObject obj = (CustomObject)el;

                // A direct cast never yields null here unless el itself was null. In that case
                // this branch is never reached, because reading el.DataType throws first.
                if (null != obj) 
                {
                    XmlNode specialNode = doc.CreateNode(XmlNodeType.Element, "CustomObjectList", null);

                    attrib = doc.CreateAttribute("name");
                    attrib.Value = obj.ElementName;
                    specialNode.Attributes.Append(attrib);

                    attrib = doc.CreateAttribute("IsActive");
                    attrib.Value = obj.IsActive.ToString();
                    specialNode.Attributes.Append(attrib);

                    // Append to the parent.
                    parent.AppendChild(specialNode);

                    // Loop over all elements and append to this event...
                    foreach (EventElement e in obj.CustomElements)
                    {
                        if (!AppendElementToXML(specialNode, e, doc))
                        {
                            return false;    // This fails, something is bad!  Get out!
                        }
                    }
                }
            }
            else 
            {
                XmlNode element = doc.CreateNode(XmlNodeType.Element, "Element", null );

                attrib = doc.CreateAttribute( "name" );
                attrib.Value = el.ElementName;
                element.Attributes.Append( attrib );

                attrib = doc.CreateAttribute( "type" );
                attrib.Value = el.DataType;
                element.Attributes.Append( attrib );

                attrib = doc.CreateAttribute("IsActive");
                attrib.Value = el.IsActive.ToString();
                element.Attributes.Append(attrib);

                // Append to the parent.
                parent.AppendChild(element);
            }

            return true;
        }

        /// <summary>
        /// Converts an XmlDocument to a string and returns the result.
        /// Returns null on error.
        /// </summary>
        public static string ConvertXMLToString( XmlDocument xmlDoc )
        {
            if (null == xmlDoc)
            {
                return null;
            }

            // Parse the XmlDocuement in a StringWriter
            using (StringWriter stringWriter = new StringWriter())
            {
                // Creates an xml writer from our string writer.
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter))
                {
                    // Write the XmlDocument in the XmlWriter
                    xmlDoc.WriteTo(xmlWriter);
                    xmlWriter.Flush();

                    // The result is read while the writer is still open, so the Flush call above
                    // is what makes sure all content has reached the StringWriter.
                    return stringWriter.GetStringBuilder().ToString();
                }
            }
        }

        /// <summary>
        /// Loads the whole text of a file
        /// </summary>
        /// <param name="filename">filename to read</param>
        /// <returns>the file's text or null</returns>
        public static string LoadStringsFromFile(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return null;
            }

            // File.ReadAllText detects the encoding from a byte order mark and otherwise reads the
            // file as UTF-8.
            return File.ReadAllText(filename);
        }

        /// <summary>
        /// Encrypts an XmlDocument and saves it to a file
        /// </summary>
        /// <param name="xmlDoc">the document to save</param>
        /// <param name="filename">a filename</param>
        /// <returns>true for success, false for fail</returns>
        public static bool SaveToEncryptedFile(XmlDocument xmlDoc, string filename)
        {
            if (null == xmlDoc)
            {
                return false;
            }

            String origMessages = ConvertXMLToString(xmlDoc);

            if (string.IsNullOrEmpty(origMessages))
            {
                return false;
            }

            String keyVal = "KEY_PLACEHOLDER";

            // IMPORTANT: Cipher salt value must be 16 characters
            String cipherSaltVal = "SALT_PLACEHOLDER";

            String encMessages = WAIASXMLHelper.EncryptStrings(origMessages, keyVal, cipherSaltVal);

            // File.CreateText overwrites an existing file.
            using (StreamWriter writer = File.CreateText(filename))
            {
                writer.Write(encMessages);
            }

            return true;
        }

    }

    /// <summary>
    /// Simply stores a list of EventElements, this can also be converted to an array.
    /// </summary>
    public class EventElementCollection : List<EventElement>
    {
        public EventElementCollection()
            : base() 
        {
        }

        public EventElementCollection(IEnumerable<EventElement> prototype)
            : base(prototype) 
        { 
        }
    }
}
