namespace DCSUIComponent
{
    // Interface to perform read write to XML file data
    public interface IXmlPresistStorage
    {
        // node : input / output, any identifier node reference
        // errdesc : input / output, description when error returned
        bool ImportXML(System.Xml.XmlNode node, ref string errdesc);

        // doc : input / output, document to save input export data
        System.Xml.XmlNode ExportXML(System.Xml.XmlDocument doc);
    }
}
