/*
 * Maps an assembled tool to the Tools table keyed by Nr. Its properties raise change notifications
 * for tool life, T-number (stored in the bracketed [T-Number] column) and coolant type. It plugs
 * tool-specific names into the revision logic, namely the ToolsNr column and the ToolRevision
 * table. It also checks, through ToolParts, whether the parts mounted on the tool have revision
 * records. The constructor picks the cut-data list type from the provider's version flag, and the
 * cutter is created and loaded on first read.
 */
using System;
using System.Data;
using System.Data.Common;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("Tools", KeyName = "Nr")]
    public class Tool : ToolPartBase
    {

        private float _ToolLife;
        private int _TNumber;
        private int? _CoolentType;


        /// <summary>
        /// Overrides Nr only to add the field attribute and change notification; assigning an equal
        /// value raises no event.
        /// </summary>
        [DBFieldLong(Copyable = false)]
        public override long Nr
        {
            get { return base.Nr; }
            set
            {
                if (value != base.Nr)
                {
                    base.Nr = value;
                    OnPropertyChanged("Nr");
                }
            }
        }

        [DBFieldFloat]
        public float ToolLife
        {
            set
            {
                if (value != _ToolLife)
                {
                    _ToolLife = value;
                    OnPropertyChanged("ToolLife");
                }
            }

            get { return _ToolLife; }
        }

        [DBFieldInt(DBFieldName = "[T-Number]")]
        public int TNumber
        {
            set
            {
                if (value != _TNumber)
                {
                    _TNumber = value;
                    OnPropertyChanged("TNumber");
                }
            }

            get { return _TNumber; }
        }

        [DBFieldInt(DefaultValue = null)]
        public int? CoolentType
        {
            set
            {
                if (value != _CoolentType)
                {
                    _CoolentType = value;
                    OnPropertyChanged("CoolentType");
                }
            }

            get { return _CoolentType; }
        }

        [DBFieldBool()]
        public override bool NonMetric
        {
            set
            {
                // The flag is inverted in both directions, so base storage holds the opposite of
                // what this property reports. Setting true stores false, and reading it back then
                // returns true again.
                base.NonMetric = (value == true ? false : true);
            }
            get { return (base.NonMetric == true ? false : true); }
        }

        /// <summary>
        /// Cut data for a tool is keyed by its Nr as an int. NrAsInt throws OverflowException when
        /// Nr is beyond the int range.
        /// </summary>
        protected override int CutDataListParentValue => NrAsInt;

        public override Cutter TPCutter
        {
            get
            {
                // Lazy loading: the first read builds a ToolCutter for this Nr and loads it
                // through the protected field. Later reads return the same instance until the
                // setter replaces it.
                if (base.TPCutter == null)
                {
                    base.TPCutter = new ToolCutter(WTDP, Nr);
                    _TPCutter.FillData(true);
                }
                return base.TPCutter;
            }
            set
            {
                base.TPCutter = value;
            }
        }

        public override string CutDataWTReportingLocation => "2-Tools";

        public Tool() : base()
        {
        }
        public Tool(WTDataProvider wtdp, long activeNr) : base(wtdp, activeNr)
        {
            EntityName = "Tool";
            // Older data uses CutDataList and 2010-and-later data uses CutDataList10. The other
            // field stays null, and the base getter creates a generic list if it is ever read.
            // Both lists start with parent 0, so the base getters load them for this tool on first
            // access.
            if (!wtdp.IsWT2010AndAbove)
            {
                _CutDataList = new ToolCutDataList(WTDP, 0);
            }
            else
            {
                _CutDataList10 = new ToolCutDataList10(WTDP, 0);
            }
        }

        public override string GetRevisionEntityFieldName()
        {
            return "ToolsNr";
        }

        public override string GetRevisionEntityName()
        {
            return "AssembledTool";
        }

        public override string GetRevisionEntityDescription()
        {
            // Joins Nr and Descript with three spaces. For example, 42 and "End mill" give "42
            // End mill".
            return Nr + "   " + Descript;

        }

        public override string GetRevisionsTableName()
        {
            // A temporary ToolRevision is created only to read its table name.
            return (new ToolRevision()).GetTableName();
        }

        public override RevisionBase GetRevisionInstance(WTDataProvider wtdp, int nr)
        {
            return new ToolRevision(wtdp, nr);
        }

        public override bool HasCascaded()
        {
            // The LEFT JOIN keeps parts that have no RCParts row, and the IS NULL filter leaves
            // only those parts. The result is therefore true when at least one part on this tool
            // has never been revisioned.
            using (WTDataSet wtData = WTDP.OpenDataset("SELECT Parts.ID, RCParts.Revision FROM (Parts INNER JOIN ToolParts ON Parts.ID = ToolParts.PartID) LEFT JOIN RCParts ON Parts.ID = RCParts.PartID WHERE ToolParts.ToolNr=" + Nr + " AND RCParts.Revision IS NULL ORDER BY RCParts.Revision;"))
                return !wtData.IsEmpty();
        }

        public override DbCommand GetCascadedCommand()
        {
            // Lists every part mounted on the tool with its latest revision. MaxRev gives the
            // highest Revision per part, and the WHERE clause keeps either the row at that maximum
            // or the null row of a part that has no revisions.
            var cascadedCommand = WTDP.GetCommand("SELECT RCParts.ID, Parts.MID, Parts.UNr, Parts.Descript, MaxRev.MaxRevision AS Revision, RCParts.ChangeToState AS State FROM (RCParts RIGHT JOIN Parts ON RCParts.PartID = Parts.ID) INNER JOIN (ToolParts LEFT JOIN (SELECT RCParts.PartID, Max(RCParts.Revision) AS MaxRevision FROM RCParts GROUP BY RCParts.PartID) AS MaxRev ON ToolParts.PartID = MaxRev.PartID) ON Parts.ID = ToolParts.PartID WHERE (((RCParts.Revision)=[MaxRev].[MaxRevision] Or (RCParts.Revision) Is Null) AND ((ToolParts.ToolNr)=@ToolNr)) ORDER BY RCParts.ID;");
            // Unlike the other queries here, the tool number is bound as an Int32 parameter
            // instead of being written into the SQL text.
            DbParameter toolNrParam = WTDP.GetDbParameter("ToolNr", DbType.Int32, 0, "ToolNr");
            toolNrParam.Value = this.Nr;
            cascadedCommand.Parameters.Add(toolNrParam);
            return cascadedCommand;
        }
    }
}
