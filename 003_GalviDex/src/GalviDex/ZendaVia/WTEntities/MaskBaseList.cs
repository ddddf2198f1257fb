/*
 * Data-bound list of MaskBase records, adding nothing to the generic base list.
 */
using System.Collections.Generic;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    public class MaskBaseList : WTDataBoundList<MaskBase>
    {
        public MaskBaseList(WTDataProvider wtdp) : base(wtdp) { }

    } // MaskBase List
}
