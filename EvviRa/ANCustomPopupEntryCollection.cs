/*
 * A plain list of custom popup entries, searched linearly by view-model type.
 */
using System.Collections.Generic;

namespace EvviRa
{
    public class ANCustomPopupEntryCollection : List<ANCustomPopupEntry>
    {
        public ANCustomPopupEntryCollection() : base()
        {
        }
    }
}
