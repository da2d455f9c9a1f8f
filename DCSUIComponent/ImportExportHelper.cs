/*
 * Shared conversion and file helpers for the layout XML format. The Format functions turn values
 * into attribute text, and the Convert functions parse that text back, reporting failure through a
 * ref err flag instead of exceptions. CreateItem picks the item class from an element name. The
 * Import and Export functions wrap DCSUILayout.ImportXML and ExportXML for whole strings and
 * files, reporting problems through errdesc or a false result.
 */
using System;
using System.IO;
using System.Xml;

namespace DCSUIComponent
{
    public class ImportExportHelper
    {
        /// <summary>
        /// Stores the DateTime as its 64-bit ToBinary value in invariant digits, which keeps the
        /// Kind along with the ticks. DateTime.FromBinary in ConverToDateTime rebuilds it.
        /// </summary>
        public static string FormatDateTime(DateTime value)
        {
            return value.ToBinary().ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// N format is 32 hex digits without hyphens, one of the forms Guid.TryParse accepts.
        /// </summary>
        public static string FormatGuid(Guid value)
        {
            return value.ToString("N");
        }

        public static string FormatBoolean(bool value)
        {
            if (value == true) { return "True"; }
            return "False";
        }

        public static string FormatInt(int value)
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Any text but true gives false, including an empty string. Letter case and surrounding
        /// spaces are ignored, and err is always cleared.
        /// </summary>
        public static bool ConvertToBool(string value, ref bool err)
        {
            err = false;
            if (value.Trim().ToLower() == "true") { return true; }
            return false;
        }

        public static Guid ConvertToGuid(string value, ref bool err)
        {
            Guid result = Guid.Empty;
            err = false;
            if (!Guid.TryParse(value, out result))
            {
                err = true;
                return Guid.Empty;
            }
            return result;
        }

        /// <summary>
        /// Text that is not a whole number, or that falls outside the int range such as 3000000000,
        /// yields 0 with err set.
        /// </summary>
        public static int ConvertToInt(string value, ref bool err)
        {
            int result = 0;
            err = false;
            if (!int.TryParse(value, out result))
            {
                err = true;
                return 0;
            }
            return result;
        }

        /// <summary>
        /// Parses the ToBinary integer written by FormatDateTime and rebuilds the DateTime with
        /// FromBinary.
        /// </summary>
        public static DateTime ConverToDateTime(string value, ref bool err)
        {
            long result = 0;
            err = false;
            if (!long.TryParse(value, out result))
            {
                err = false;
                return new DateTime(2000, 1, 1);
            }
            return DateTime.FromBinary(result);
        }

        /// <summary>
        /// The value of the named attribute, or null when the node does not carry it.
        /// </summary>
        public static string GetAttribute(XmlNode node, string name)
        {
            // The attribute collection indexer returns null for a missing name, and a node with no
            // attribute collection is treated the same way.
            XmlAttribute attr = (node.Attributes == null) ? null : node.Attributes[name];
            return (attr == null) ? null : attr.Value;
        }

        /// <summary>
        /// Creates the attribute in doc, sets its value and appends it to node. node.Attributes
        /// must not be null, which holds for elements.
        /// </summary>
        public static void AppendAttribute(XmlDocument doc, XmlNode node, string name, string value)
        {
            XmlAttribute attr = doc.CreateAttribute(name);
            attr.Value = value;
            node.Attributes.Append(attr);
        }

        /// <summary>
        /// An absent attribute gives def; one that is not a whole number sets errdesc.
        /// </summary>
        public static int ReadIntAttribute(XmlNode node, string name, int def, ref string errdesc)
        {
            bool err = false;
            string value = GetAttribute(node, name);
            if (value == null) { return def; }
            // A present but malformed value returns 0, not def, and writes errdesc. For example,
            // "12a" gives 0 with errdesc set, while an absent or valid attribute leaves errdesc as
            // it was.
            int result = ConvertToInt(value, ref err);
            if (err == true) { errdesc = "Bad / invalid value for " + name + " : " + node.Name; }
            return result;
        }

        /// <summary>
        /// An absent attribute gives def. Any present value goes through ConvertToBool, so text
        /// other than true gives false.
        /// </summary>
        public static bool ReadBoolAttribute(XmlNode node, string name, bool def)
        {
            bool err = false;
            string value = GetAttribute(node, name);
            return (value == null) ? def : ConvertToBool(value, ref err);
        }

        /// <summary>
        /// Dispatches on the element name ItemLed, ItemTextBox or ItemCheckBox and lets the new
        /// item read its own XML. It returns null with errdesc set when the node is null, the name
        /// is unknown or the item's import fails.
        /// </summary>
        public static DCSUIItem CreateItem(XmlNode node, ref string errdesc)
        {
            DCSUIItemCheckbox check_item = null;
            DCSUIItemLed led_item = null;
            DCSUIItemTextBox textbox_item = null;

            errdesc = "";

            if (node == null) { errdesc = "(CreateItem) Null node refereence"; return null; }

            // create LED item
            if (node.Name == "ItemLed")
            {
                led_item = new DCSUIItemLed();

                if (led_item.ImportXML(node, ref errdesc) == false) { return null; }

                return led_item;
            }
            // create TextBox item
            if (node.Name == "ItemTextBox")
            {
                textbox_item = new DCSUIItemTextBox();

                if (textbox_item.ImportXML(node, ref errdesc) == false) { return null; }

                return textbox_item;
            }

            // create CheckBox item
            if (node.Name == "ItemCheckBox")
            {
                check_item = new DCSUIItemCheckbox();
                if (check_item.ImportXML(node, ref errdesc) == false) { return null; }

                return check_item;
            }


            errdesc = "(CreateItem) Bad / invalid DCSUIItem node name : " + node.Name;
            return null;
        }


        /// <summary>
        /// Rejects a null or blank name, reads the whole file as text and hands it to
        /// ImportXmlFromString. The reader is closed on both the failure path and the success path.
        /// </summary>
        public static DCSUILayout ImportXmlFromFile(string filename, ref string errdesc)
        {
            string file_xml = "";
            StreamReader reader = null;

            errdesc = "";
            if (filename == null) { errdesc = "Unable to parse XML : invalid file specification"; return null; }
            if (filename.Trim() == "") { errdesc = "Unable to parse XML : invalid file specification"; return null; }

            // A missing or unreadable file fails in the StreamReader constructor and returns an error
            // like a failed read.
            try
            {
                reader = new StreamReader(filename);
                file_xml = reader.ReadToEnd();
            }
            catch
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                errdesc = "Unable to parse XML : unable to0 load file";
                return null;
            }

            reader.Close();
            reader.Dispose();

            return ImportXmlFromString(file_xml, ref errdesc);
        }


        public static DCSUILayout ImportXmlFromString(string str, ref string errdesc)
        {
            DCSUILayout sm = new DCSUILayout();
            XmlDocument doc = new XmlDocument();
            System.Xml.XmlNode node = null;

            // With no resolver, the parser does not fetch external resources, such as a DTD
            // referenced by the text.
            doc.XmlResolver = null;

            errdesc = "";
            if (str == null) { errdesc = "Unable to parse XML : noting to parse"; return null; }
            if (str.Trim() == "") { errdesc = "Unable to parse XML : noting to parse"; return null; }

            // load xml doc
            try
            {
                doc.LoadXml(str);
            }
            catch (System.Exception ex)
            {
                errdesc = "Unable to parse XML : " + ex.Message;
                return null;
            }
            // get root node
            node = doc.DocumentElement;
            if (node == null)
            {
                errdesc = "Unable to parse XML : no information loaded";
                return null;
            }
            // The root element must itself be the Layout element; DCSUILayout.ImportXML rejects
            // any other name and fills errdesc.
            if (sm.ImportXML(node, ref errdesc) == false) { return null; }
            return sm;
        }


        /// <summary>
        /// No XML declaration node is added, so the text starts directly with the Layout element.
        /// </summary>
        public static string ExportXmlAsString(DCSUILayout sm)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = null;
            string xml_str = "";

            node = sm.ExportXML(doc);   // create layout node
            doc.AppendChild(node);      // append to main doc

            xml_str = doc.OuterXml;     // get XML code

            return xml_str;
        }

        /// <summary>
        /// Returns false when doc.Save throws, for example on a bad path or denied access, and
        /// gives no further detail.
        /// </summary>
        public static bool ExportXmlAsFile(DCSUILayout sm, string filename)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = null;

            node = sm.ExportXML(doc);   // create layout node
            doc.AppendChild(node);      // append to main doc

            try
            {
                doc.Save(filename);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
