/*
 * A list of ConfigData items serialized by WCF as a collection contract; one constructor starts
 * empty, the other copies a sequence.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;


namespace RenmeVex
{
    [CollectionDataContract]
    [KnownType(typeof(ConfigData))]
    public class ConfigDataCollection : List<ConfigData>
    {
        public ConfigDataCollection()
        {

        }

        public ConfigDataCollection(IEnumerable<ConfigData> prototype) :base(prototype)
        {
            
        }
    }
}
