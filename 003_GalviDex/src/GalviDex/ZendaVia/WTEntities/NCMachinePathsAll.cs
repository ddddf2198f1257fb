/*
 * Entity list of NCMachinePath records with no behaviour of its own.
 */
using System.Collections.Generic;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    public class NCMachinePathsAll : EntitiesList<NCMachinePath>
    {
        public NCMachinePathsAll(WTDataProvider wtdp) : base(wtdp) { }


    } // NCMachinePath List
}
