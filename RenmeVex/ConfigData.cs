/*
 * Describes one configuration item for WCF: its id, label and value, with type, description,
 * default, bounds, allowed options and visibility kept alongside.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace RenmeVex
{
    [DataContract]
    public class ConfigData
    {

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public String Label { get; set; }

        [DataMember]
        public String Value { get; set; }

        [DataMember]
        public String ValueType { get; set; }

        [DataMember]
        public String Description { get; set; }

        [DataMember]
        public String DefaultValue { get; set; }

        /// <summary>
        /// Bounds are stored as text, like Value, and nothing here checks Value against them.
        /// </summary>
        [DataMember]
        public String Minimum { get; set; }

        [DataMember]
        public String Maximum { get; set; }

        /// <summary>
        /// Stays null unless set, since no constructor creates the list.
        /// </summary>
        [DataMember]
        public List<String> ValueOptions { get; set; }

        [DataMember]
        public bool Visible { get; set; }
    }
}
