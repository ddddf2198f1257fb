/*
 * Data-bound list of Mask records, adding nothing to the generic base list.
 */
using System.Collections.Generic;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    public class MaskList : WTDataBoundList<Mask>
    {
        public MaskList(WTDataProvider wtdp) : base(wtdp) { }

    } // Mask List
}
