/*
 * Carries a component's id as text, its name and an UpdatedOn timestamp as one serializable status
 * record.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace RenmeVex
{
    [DataContract]
    public class ConfigStatus
    {
        [DataMember]
        public String ComponentId { get; set; }

        [DataMember]
        public string ComponentName { get; set; }

        [DataMember]
        public DateTime UpdatedOn { get; set; }
    }
}
