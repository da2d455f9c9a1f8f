/*
 * Pairs a component name with its list of configuration items so both travel together through WCF
 * serialization.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace RenmeVex
{
    [KnownType(typeof(ConfigDataCollection))]
    [DataContract]
    public class ComponentConfig
    {
        [DataMember]
        public String ComponentName { get; set; }

        [DataMember]
        public ConfigDataCollection CurrentConfig { get; set; }
    }
}
