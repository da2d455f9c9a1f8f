/*
 * A plain list of view entries that navigators search linearly.
 */
using System.Collections.Generic;

namespace EvviRa
{
    public class ANViewEntryCollection : List<ANViewEntry>
    {
        public ANViewEntryCollection() : base()
        {
        }
    }
}
