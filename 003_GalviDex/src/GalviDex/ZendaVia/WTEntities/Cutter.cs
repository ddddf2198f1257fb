using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// The cutting data of a cutting part: diameter, teeth, unit, and its depth and width of cut
    /// and feed per tooth (ap, ae, fz), which new cut data start from.
    /// </summary>
    [DBTable("Parts", KeyName = "ID")]
    public abstract class Cutter : WTEntity
    {
        [DBFieldBool]
        public bool NonMetric { get; set; }

        [DBFieldFloat]
        public float DMC { get; set; }

        [DBFieldShort]
        public short Teeth { get; set; }

        [DBFieldFloat]
        public float ap { get; set; }

        [DBFieldFloat]
        public float ae { get; set; }

        [DBFieldFloat]
        public float fz { get; set; }

        protected Cutter() : base() { }

        protected Cutter(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }
    }

    /// <summary>
    /// The cutter of an assembled tool: its first cutting part in Pos order. Nr is the tool's Nr.
    /// </summary>
    public class ToolCutter : Cutter
    {
        public ToolCutter() : base() { }

        public ToolCutter(WTDataProvider wtdp, long toolNr) : base(wtdp, toolNr) { }

        protected override WTDataBoundMetaDescriptor GetDBMetaInstance(WTDataProvider wtdp)
        {
            return new ToolCutterMetaDescriptor(wtdp);
        }

        private class ToolCutterMetaDescriptor : WTDataBoundMetaDescriptor
        {
            public ToolCutterMetaDescriptor(WTDataProvider wtdp) : base(wtdp) { }

            public override string GetSelectQuery()
            {
                return string.Format("SELECT {0} FROM Parts INNER JOIN ToolParts ON Parts.ID = ToolParts.PartID WHERE ((ToolParts.ToolNr=@Nr) AND (Parts.Cutter<>0)) ORDER BY ToolParts.Pos;",
                    GetFieldsAsString("", false, false, f => "Parts." + f));
            }

            protected internal override string[] GetSelectParamNames()
            {
                return new string[] { "Nr" };
            }
        }
    }
}
