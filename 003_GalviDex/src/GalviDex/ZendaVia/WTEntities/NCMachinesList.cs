/*
 * Data-bound list of NC machines whose default order is by Name.
 */
using System;
using System.Collections.Generic;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    public class NCMachinesList : WTDataBoundList<NCMachine>
    {
        public NCMachinesList(WTDataProvider wtdp) : base(wtdp) { }

        public override void DefaultSort()
        {
            SortByName();
        }
        /// <summary>
        /// Null names compare as empty strings, so unnamed machines come first; string CompareTo
        /// uses the current culture.
        /// </summary>
        public void SortByName()
        {
            Sort(delegate(NCMachine e1, NCMachine e2)
            {
                return (e1.Name ?? "").CompareTo(e2.Name ?? "");
            });
        }
    } // NCMachine List
}
