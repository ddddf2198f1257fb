using System.Data.Common;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// A part (component) of assembled tools, keyed by ID; its revisions are in RCParts.
    /// </summary>
    [DBTable("Parts", KeyName = "ID")]
    public class Part : ToolPartBase
    {
        private string _MID;
        private string _UID;

        /// <summary>
        /// ID is the key Nr as int.
        /// </summary>
        public int ID
        {
            get { return NrAsInt; }
            set { Nr = value; }
        }

        [DBFieldString]
        public string MID
        {
            set
            {
                if (value != _MID)
                {
                    _MID = value;
                    OnPropertyChanged("MID");
                }
            }

            get { return _MID; }
        }

        [DBFieldString]
        public string UID
        {
            set
            {
                if (value != _UID)
                {
                    _UID = value;
                    OnPropertyChanged("UID");
                }
            }

            get { return _UID; }
        }

        protected override int CutDataListParentValue => NrAsInt;

        public Part() : base()
        {
        }

        /// <summary>
        /// Like Tool: the cut data lists follow the database version.
        /// </summary>
        public Part(WTDataProvider wtdp, long id) : base(wtdp, id)
        {
            EntityName = "Part";
            if (!wtdp.IsWT2010AndAbove)
            {
                _CutDataList = new PartCutDataList(WTDP, 0);
            }
            else
            {
                _CutDataList10 = new PartCutDataList10(WTDP, 0);
            }
        }

        public override string GetRevisionEntityFieldName()
        {
            return "PartID";
        }

        public override string GetRevisionEntityName()
        {
            return "Part";
        }

        public override string GetRevisionEntityDescription()
        {
            return MID + "   " + Descript;
        }

        public override string GetRevisionsTableName()
        {
            return (new PartRevision()).GetTableName();
        }

        public override RevisionBase GetRevisionInstance(WTDataProvider wtdp, int nr)
        {
            return new PartRevision(wtdp, nr);
        }

        /// <summary>
        /// A part is not made of parts, so nothing cascades from it.
        /// </summary>
        public override bool HasCascaded()
        {
            return false;
        }

        public override DbCommand GetCascadedCommand()
        {
            return null;
        }
    }
}
