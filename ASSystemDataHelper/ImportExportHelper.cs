/*
 * Static helpers that format and parse simple values as strings and load or save a whole
 * AsSystemSnapshot as XML text. File import reads the text and passes it to ImportXmlFromString.
 * That method parses it into an XmlDocument with no resolver and hands the root element to
 * AsSystemSnapshot.ImportXML. Export builds a fresh document from AsSystemSnapshot.ExportXML. An
 * import failure gives a null result with a message in errdesc, and a failed file save gives
 * false.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Globalization;

namespace ASSystemDataHelper
{
    public class ImportExportHelper
    {
        public static string FormatDateTime(DateTime value)
        {
            // ToBinary packs the ticks and the DateTimeKind into one long, written with invariant
            // digits; ConverToDateTime reads it back with FromBinary.
            return value.ToBinary().ToString(CultureInfo.InvariantCulture);
        }

        public static string FormatGuid(Guid value)
        {
            // The N format gives 32 hex digits with no hyphens, which ConvertToGuid accepts again
            // through Guid.TryParse.
            return value.ToString("N");
        }

        public static string FormatBoolean(Boolean value)
        {
            if (value == false)
            {
                return "False";
            }
            else
            {
                return "True";
            }
        }

        public static string FormatInt(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }


        public static Boolean ConvertToBool(string value, ref Boolean err)
        {
            // err is always cleared. Any text other than true, ignoring case and surrounding
            // spaces, returns false without flagging an error, so "yes" and "1" both give false.
            err = false;

            if (value.Trim().ToLower() == "true") return true;
            else return false;
        }

        public static Guid ConvertToGuid(string value, ref Boolean err)
        {
            err = false;
            Guid val;
            if (!Guid.TryParse(value, out val))
            {
                err = true;
                return Guid.Empty;
            }
            return val;
        }

        public static int ConvertToInt(string value, ref Boolean err)
        {
            err = false;
            int val;
            // A value outside the int range, such as 3000000000, or any non-numeric text returns 0
            // with err set.
            if (!int.TryParse(value, out val))
            {
                err = true;
                return 0;
            }
            return val;
        }

        public static DateTime ConverToDateTime(string value, ref Boolean err)
        {
            long val = 0;

            err = false;

            // Expects the long written by FormatDateTime; readable date text fails TryParse.
            if (!long.TryParse(value, out val))
            {
                // A value that does not parse falls back to 1 January 2000 and sets err.
                err = true;
                return new DateTime(2000, 1, 1);
            }
            return DateTime.FromBinary(val);
        }

        public static AsSystemSnapshot ImportXmlFromFile(string filename, ref string errdesc)
        {
            string fcontent = "";
            StreamReader sr = null;

            errdesc = "";

            if (filename == null)
            {
                errdesc = "Unable to parse XML : invalid file specification";
                return null;
            }

            if (filename.Trim() == "")
            {
                errdesc = "Unable to parse XML : invalid file specification";
                return null;
            }

            // A missing or locked file fails in the StreamReader constructor and returns an errdesc
            // like a failed read.
            try
            {
                sr = new StreamReader(filename);
                fcontent = sr.ReadToEnd();
            }
            catch
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
                errdesc = "Unable to parse XML : unable to load file";
                return null;
            }

            // Closed here on success, while the catch block closes it on failure, so no path
            // leaves the file open.
            sr.Close();
            sr.Dispose();

            return ImportXmlFromString(fcontent, ref errdesc);
        }

        public static AsSystemSnapshot ImportXmlFromString(string str, ref string errdesc)
        {
            AsSystemSnapshot sm = new AsSystemSnapshot();
            XmlDocument doc = new XmlDocument();
            XmlNode node = null;

            // With no resolver, LoadXml does not fetch external DTDs or entities.
            doc.XmlResolver = null;
            errdesc = "";

            if (str == null)
            {
                errdesc = "Unable to parse XML : noting to parse";
                return null;
            }

            if (str.Trim() == "")
            {
                errdesc = "Unable to parse XML : noting to parse";
                return null;
            }

            try
            {
                // Any parse error, such as text that is not well-formed, becomes errdesc with the
                // parser's message.
                doc.LoadXml(str);
            }
            catch (Exception ex)
            {
                errdesc = "Unable to parse XML : " + ex.Message;
                return null;
            }

            node = doc.DocumentElement;
            if (node == null)
            {
                errdesc = "Unable to parse XML : no information loaded";
                return null;
            }
            // AsSystemSnapshot.ImportXML fills errdesc itself, so a wrong root name or a bad event
            // or PLC item is reported in its own words.
            if (!sm.ImportXML(node, ref errdesc))
            {
                return null;
            }

            return sm;
        }

        public static string ExportXmlAsString(AsSystemSnapshot sm)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = null;
            string str = "";


            node = sm.ExportXML(doc);
            doc.AppendChild(node);
            // OuterXml gives the markup without an XML declaration, since none was added to the
            // document.
            str = doc.OuterXml;

            return str;
        }

        public static bool ExportXmlAsFile(AsSystemSnapshot sm, string filename)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = null;

            node = sm.ExportXML(doc);
            doc.AppendChild(node);

            try
            {
                // Any save error, such as a bad path or denied access, returns false and the
                // reason is dropped.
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
