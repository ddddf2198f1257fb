/*
 * Entity list of NCMachine records with no behaviour of its own.
 */
using System.Collections.Generic;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    public class NCMachinesAll : EntitiesList<NCMachine>
    {
        public NCMachinesAll(WTDataProvider wtdp) : base(wtdp) { }


    } // NCMachine List
}
