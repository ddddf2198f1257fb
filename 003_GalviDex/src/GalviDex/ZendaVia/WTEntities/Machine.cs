using System.Data;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// A machine (type) of the Machines table, to which tools and tool lists are assigned.
    /// </summary>
    [DBTable("Machines", KeyName = "Nr")]
    public class Machine : MachineBase
    {
        /// <summary>
        /// Whether the tool data of the machine come with a machine relation (the exporter reads it).
        /// </summary>
        [DBFieldBool]
        public bool TRelation { get; set; }

        public Machine() : base() { }

        public Machine(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }

        public override void FillDataFromWTDataSet(DataRow dr)
        {
            base.FillDataFromWTDataSet(dr);
            TRelation = WTDataProvider.GetFieldValueAsBool(dr, "TRelation");
        }
    }
}
