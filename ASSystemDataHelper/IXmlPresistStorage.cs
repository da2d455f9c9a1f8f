/*
 * Contract for reading an object from an XmlNode and writing it back.
 */
using System.Xml;

namespace ASSystemDataHelper
{
    public interface IXmlPresistStorage
    {
        bool ImportXML(XmlNode node, ref string errdesc);

        XmlNode ExportXML(XmlDocument doc);
    }
}
