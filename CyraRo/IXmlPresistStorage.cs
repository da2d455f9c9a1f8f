using System.Xml;

namespace CyraRo
{
    /// <summary>
    /// Interface for persisting information in an xml-file
    /// </summary>
    public interface IXmlPresistStorage
    {
        /// <summary>
        /// Init the UI-source from the passed xml node.
        /// </summary>
        /// <param name="node">The top node which contains all UI builder data</param>
        /// <param name="errdesc">An empty string will be returned if the initialization was ok, else a errordescription will be returned</param>
        /// <returns>True if init was successfull, else false will be returned</returns>
        bool ImportXML(XmlNode node, ref string errdesc);
       
        /// <summary>
        /// Export the XML-content
        /// </summary>
        /// <param name="doc">The parent document object which generates the xmlNode</param>
        /// <returns>The generated XmlNode</returns>
        XmlNode ExportXML(XmlDocument doc);
       
       
       
    }
}
