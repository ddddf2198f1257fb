using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// An entity of a table the application only reads (lookup tables): loading works as for any
    /// entity, writing throws WTOperationDeniedException.
    /// </summary>
    public abstract class WTReadOnlyEntity : WTEntity
    {
        protected WTReadOnlyEntity() : base() { }

        protected WTReadOnlyEntity(WTDataProvider wtdp, long activeNr) : base(wtdp, activeNr) { }

        private WTOperationDeniedException Denied()
        {
            return new WTOperationDeniedException(string.Format("{0} is read only.", GetTableName()), ToString());
        }

        public override long DBInsert(out int affected)
        {
            throw Denied();
        }

        public override int DBUpdate()
        {
            throw Denied();
        }

        public override int DBDelete()
        {
            throw Denied();
        }
    }
}
