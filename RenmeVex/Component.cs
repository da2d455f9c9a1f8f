/*
 * Data contract for one component, serialized by WCF with its Id, Name, Description and Alive flag
 * as data members.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace RenmeVex
{
    [DataContract]
    public class Component
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool Alive { get; set; }
    }
}
