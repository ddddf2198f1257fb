/*
 * Maps one row of the NCFolders table to change-notifying properties and tells the
 * RevisionedEntity base where this entity's revisions live: the RCNCFolders field name, the entity
 * name, the revisions table and how to build a revision instance. HasCascaded and
 * GetCascadedCommand look at the folder's NC object files whose type has EnableRCTool set,
 * checking or listing their latest revisions.
 */
using System.Data.Common;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// An NC folder: the NC object files of one job on one NC machine. Its revisions are in
    /// RCNCFolders.
    /// </summary>
    [DBTable("NCFolders", KeyName = "Nr")]
    public class NCFolder : RevisionedEntity
    {
        private string _Name;
        private string _Descript1;
        private int _NCMachineNr;
        private int _No;

        [DBFieldString]
        public string Name
        {
            set
            {
                // Each setter raises OnPropertyChanged only when the value actually differs, so
                // assigning the current value fires no notification.
                if (value != _Name)
                {
                    _Name = value;
                    OnPropertyChanged("Name");
                }
            }

            get { return _Name; }
        }

        [DBFieldString]
        public string Descript1
        {
            set
            {
                if (value != _Descript1)
                {
                    _Descript1 = value;
                    OnPropertyChanged("Descript1");
                }
            }

            get { return _Descript1; }
        }

        [DBFieldInt]
        public int NCMachineNr
        {
            set
            {
                if (value != _NCMachineNr)
                {
                    _NCMachineNr = value;
                    OnPropertyChanged("NCMachineNr");
                }
            }

            get { return _NCMachineNr; }
        }

        /// <summary>
        /// The folder's number on the machine. Bracketed because NO is a reserved word.
        /// </summary>
        [DBFieldInt(DBFieldName = "[No]")]
        public int No
        {
            set
            {
                if (value != _No)
                {
                    _No = value;
                    OnPropertyChanged("No");
                }
            }

            get { return _No; }
        }

        public NCFolder() : base()
        {
        }

        public NCFolder(WTDataProvider wtdp, long activeNr) : base(wtdp, activeNr)
        {
            // Only the data-provider constructor sets EntityName; the parameterless one leaves it
            // as the base sets it.
            EntityName = "NCFolder";
        }

        public override string GetRevisionEntityFieldName()
        {
            return "NCFoldersNr";
        }

        public override string GetRevisionEntityName()
        {
            return "NCFolder";
        }

        public override string GetRevisionEntityDescription()
        {
            // Joined with three spaces; a null Name or Descript1 counts as empty in string
            // concatenation, so the result never throws.
            return Name + "   " + Descript1;
        }

        public override string GetRevisionsTableName()
        {
            // A temporary NCFolderRevision is built only to read its table name.
            return (new NCFolderRevision()).GetTableName();
        }

        public override RevisionBase GetRevisionInstance(WTDataProvider wtdp, int nr)
        {
            return new NCFolderRevision(wtdp, nr);
        }

        /// <summary>
        /// True when a file of this folder whose type is under revision control has no revision
        /// row at all.
        /// </summary>
        public override bool HasCascaded()
        {
            // The LEFT JOIN with "Revision IS NULL" keeps only files that have no row in
            // RCNCObjectsFiles. Files whose type has EnableRCTool 0 are excluded by the inner
            // join's filter. Any remaining row makes the result true.
            using (WTDataSet wtData = WTDP.OpenDataset("SELECT NCObjectsFiles.Nr FROM (NCObjectsFiles INNER JOIN NCObjectTypes ON NCObjectsFiles.NCObjectTypeNr = NCObjectTypes.Nr) LEFT JOIN RCNCObjectsFiles ON NCObjectsFiles.Nr = RCNCObjectsFiles.NCObjectsFilesNr WHERE NCObjectsFiles.NCFolderNr=@NCFolderNr AND NCObjectTypes.EnableRCTool<>0 AND RCNCObjectsFiles.Revision IS NULL;",
                new string[] { "NCFolderNr" }, new object[] { NrAsInt }))
                return !wtData.IsEmpty();
        }

        /// <summary>
        /// Lists each revision controlled file of the folder with its latest revision; files
        /// without revisions come with empty ID, Revision and State.
        /// </summary>
        public override DbCommand GetCascadedCommand()
        {
            // MaxRev gives each file's highest Revision. The second LEFT JOIN fetches the row of
            // that revision for its ID and ChangeToState. For example, a file with revisions 1 and
            // 3 yields one row with Revision 3 and that row's state. Rows are ordered by file Nr.
            return WTDP.GetCommand("SELECT RCNCObjectsFiles.ID, NCObjectsFiles.Nr, NCObjectsFiles.FileName, MaxRev.MaxRevision AS Revision, RCNCObjectsFiles.ChangeToState AS State FROM ((NCObjectsFiles INNER JOIN NCObjectTypes ON NCObjectsFiles.NCObjectTypeNr = NCObjectTypes.Nr) LEFT JOIN (SELECT NCObjectsFilesNr, Max(Revision) AS MaxRevision FROM RCNCObjectsFiles GROUP BY NCObjectsFilesNr) AS MaxRev ON NCObjectsFiles.Nr = MaxRev.NCObjectsFilesNr) LEFT JOIN RCNCObjectsFiles ON (RCNCObjectsFiles.NCObjectsFilesNr = MaxRev.NCObjectsFilesNr AND RCNCObjectsFiles.Revision = MaxRev.MaxRevision) WHERE NCObjectsFiles.NCFolderNr=@NCFolderNr AND NCObjectTypes.EnableRCTool<>0 ORDER BY NCObjectsFiles.Nr;",
                new string[] { "NCFolderNr" }, new object[] { NrAsInt });
        }
    }
}
