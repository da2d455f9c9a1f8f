/*
 * A list of Component objects that WCF serializes as a collection contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace RenmeVex
{
    [CollectionDataContract]
    [KnownType(typeof(Component))]
    public class ComponentCollection : List<Component>
    {
        public ComponentCollection()
        {

        }

        /// <summary>
        /// Copies the items of an existing sequence, in order, into the new list.
        /// </summary>
        public ComponentCollection(IEnumerable<Component> prototype)
            :base(prototype)
        {

        }
    }
}
