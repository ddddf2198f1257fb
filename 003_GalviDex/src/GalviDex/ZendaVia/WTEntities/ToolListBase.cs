using System.Data.Common;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// The header of a tool list; its tools are the ToolList rows with this ToolListNr. Its
    /// revisions are in RCToolLists.
    /// </summary>
    [DBTable("ToolLists", KeyName = "Nr")]
    public class ToolListBase : RevisionedEntity
    {
        private string _Ident;
        private string _Descript;

        [DBFieldString]
        public string Ident
        {
            set
            {
                if (value != _Ident)
                {
                    _Ident = value;
                    OnPropertyChanged("Ident");
                }
            }

            get { return _Ident; }
        }

        [DBFieldString]
        public string Descript
        {
            set
            {
                if (value != _Descript)
                {
                    _Descript = value;
                    OnPropertyChanged("Descript");
                }
            }

            get { return _Descript; }
        }

        public ToolListBase() : base()
        {
        }

        public ToolListBase(WTDataProvider wtdp, long activeNr) : base(wtdp, activeNr)
        {
            EntityName = "ToolList";
        }

        public override string GetRevisionEntityFieldName()
        {
            return "ToolListsNr";
        }

        public override string GetRevisionEntityName()
        {
            return "ToolList";
        }

        public override string GetRevisionEntityDescription()
        {
            return Ident + "   " + Descript;
        }

        public override string GetRevisionsTableName()
        {
            return (new ToolListRevision()).GetTableName();
        }

        public override RevisionBase GetRevisionInstance(WTDataProvider wtdp, int nr)
        {
            return new ToolListRevision(wtdp, nr);
        }

        /// <summary>
        /// True when any tool of this list has no revision row at all.
        /// </summary>
        public override bool HasCascaded()
        {
            using (WTDataSet wtData = WTDP.OpenDataset("SELECT ToolList.ToolNr FROM ToolList LEFT JOIN RCTools ON ToolList.ToolNr = RCTools.ToolsNr WHERE ToolList.ToolListNr=@ToolListNr AND RCTools.Revision IS NULL;",
                new string[] { "ToolListNr" }, new object[] { NrAsInt }))
                return !wtData.IsEmpty();
        }

        /// <summary>
        /// Lists each tool of the list with its latest revision; tools without revisions come
        /// with empty ID, Revision and State.
        /// </summary>
        public override DbCommand GetCascadedCommand()
        {
            return WTDP.GetCommand("SELECT RCTools.ID, Tools.Nr, Tools.Descript, MaxRev.MaxRevision AS Revision, RCTools.ChangeToState AS State FROM ((ToolList INNER JOIN Tools ON ToolList.ToolNr = Tools.Nr) LEFT JOIN (SELECT ToolsNr, Max(Revision) AS MaxRevision FROM RCTools GROUP BY ToolsNr) AS MaxRev ON Tools.Nr = MaxRev.ToolsNr) LEFT JOIN RCTools ON (RCTools.ToolsNr = MaxRev.ToolsNr AND RCTools.Revision = MaxRev.MaxRevision) WHERE ToolList.ToolListNr=@ToolListNr ORDER BY ToolList.ToolNr;",
                new string[] { "ToolListNr" }, new object[] { NrAsInt });
        }
    }
}
