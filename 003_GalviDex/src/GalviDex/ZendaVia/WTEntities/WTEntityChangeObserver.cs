using System;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// Tells whoever listens that an entity changed in the database. One instance per process.
    /// </summary>
    public class WTEntityChangeObserver
    {
        private WTEntityChangeObserver() { }

        public static WTEntityChangeObserver GetInstance()
        {
            return Singleton<WTEntityChangeObserver>.Instance;
        }

        /// <summary>
        /// A revision record was written; the int is its key.
        /// </summary>
        public event Action<RevisionBase, int> RevisionUpdated;

        public void NotifyRevisionUpdate(RevisionBase revision, int nr)
        {
            if (RevisionUpdated != null)
                RevisionUpdated(revision, nr);
        }

        /// <summary>
        /// An NC machine was written, or deleted (then the machine is null); the int is its Nr.
        /// </summary>
        public event Action<NCMachine, int> NCMachineChanged;

        public void NotifyNCMachineChanged(NCMachine machine, int nr)
        {
            if (NCMachineChanged != null)
                NCMachineChanged(machine, nr);
        }

        /// <summary>
        /// A part's logistics data (stock, orders) were written; the int is its ID.
        /// </summary>
        public event Action<ActionPart, int> PartLogisticsDataChanged;

        public void NotifyPartLogisticsDataChange(ActionPart part, int id)
        {
            if (PartLogisticsDataChanged != null)
                PartLogisticsDataChanged(part, id);
        }

        /// <summary>
        /// A part picture was written; the long is its Nr.
        /// </summary>
        public event Action<PartPic, long> PartPicChanged;

        public void NotifyPartPicChanged(PartPic partPic, long nr)
        {
            if (PartPicChanged != null)
                PartPicChanged(partPic, nr);
        }
    }

    /// <summary>
    /// Revision states as the RCStates table numbers them; a record without revisions is in Edit.
    /// </summary>
    public enum RevisionStates
    {
        Edit = 1,
        Release = 2
    }
}
