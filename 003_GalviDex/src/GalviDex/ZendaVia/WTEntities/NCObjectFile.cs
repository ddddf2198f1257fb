/*
 * Keeps a revisioned NC file record of NCObjectsFiles in step with the matching file on disk. The
 * related folder, object type and tool list rows are fetched on demand and cached in private
 * fields; the object type supplies the default extension, whether revision control applies and the
 * internal server type. File names follow a "base-NNN.ext" pattern: ParseFileName, FileNameBase
 * and GetRevisionFromFileName take a name apart, GetRevisionedFileName builds one, and CopyFile,
 * MakeFileRevisioned and MakeFileUnrevisioned copy or move the disk file, raise Revision, rename
 * FileName and log each step in FileOperationsTrace. Disk paths are the machine path for the
 * folder's machine and object type, then RelDir, then the file name.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;

using GalviDex.Base;
#endregion

namespace GalviDex.ZendaVia.WTEntities {
    /// <summary>
    /// Represents an instance of the entity NCObjectFile
    /// </summary>
    [DBTable("NCObjectsFiles", KeyName = "Nr")]
    public class NCObjectFile : RevisionedEntity {
        #region TaringFields
        /// <summary>
        /// Set only by the constructor that takes a provider; with the parameterless constructor it
        /// stays null until assigned, and the file operations below write to it.
        /// </summary>
        public ITraceble FileOperationsTrace;
        #endregion

        #region Static Instance
        static Logger log = LogManager.GetLogger(
             System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Fields
        private int _NCFolderNr;
        private NCFolder _ncFolder ;
        private int _NCObjectTypeNr ;
        private NCObjectTypeBase _ncObjectType ;
        private string _FileName ;
        private string _RelDir ;
        private int? _ToolListNr;
        private ToolListBase _toolList;
        private string _Comment ;
        private DateTime? _DateInserted ;
        private string _UserIDInserted ;
        private DateTime? _DateModified ;
        private string _UserIDModified ;
        private DateTime? _DateUsed ;
        private string _UserIDUsed ;
        private int _Revision ;
        #endregion
        #region Properties
        /// <summary>
        /// </summary>
        [DBFieldInt]
        public int NCFolderNr {
            get { return _NCFolderNr; }
            set {
                _NCFolderNr = value;
                OnPropertyChanged("NCFolderNr");
            }
        }// end of _NCFolderNr

        /// <summary>
        /// Resolved through GetForeignRelation from NCFolderNr, with _ncFolder as its cache slot.
        /// </summary>
        public NCFolder ncFolder
        {
            get { return GetForeignRelation<NCFolder>(WTDP, NCFolderNr, ref _ncFolder); }
        } // end of ncFolder

        /// <summary>
        /// Gives an empty string instead of null when there is no folder, for display use.
        /// </summary>
        public string NCFolderDescript { 
            get {
                if (ncFolder != null) return ncFolder.Descript1;
                return "";
            } 
        } // end of NCFolderDescript

        /// <summary>
        /// </summary>
        [DBFieldInt]
        public int NCObjectTypeNr {
            get { return _NCObjectTypeNr; }
            set {
                _NCObjectTypeNr = value;
                OnPropertyChanged("NCObjectTypeNr");
            }
        }// end of _NCObjectTypeNr

        /// <summary>
        /// The setter replaces only the cached instance; NCObjectTypeNr is not changed by it.
        /// </summary>
        public NCObjectTypeBase ncObjectType {
            get { return GetForeignRelation<NCObjectTypeBase>(WTDP, NCObjectTypeNr, ref _ncObjectType); }
            set { _ncObjectType = value; }
        } // end of ncObjectType

        public string NCObjectTypeCaption { 
            get {
                if (ncObjectType != null) return ncObjectType.Caption;
                return "";
            } 
        } // end of NCObjectTypeCaption

        /// <summary>
        /// </summary>
        [DBFieldString]
        public string FileName {
            get { return _FileName; }
            set {
                _FileName = value;
                OnPropertyChanged("FileName");
            }
        }// end of _FileName

        /// <summary>
        /// When the object type defines an extension that the name does not end with, the whole
        /// name is kept as the left part and that extension becomes the right part. With DefFileExt
        /// "nc": "PART-002.nc" gives "PART-002" and ".nc", "PART" gives "PART" and ".nc", and
        /// "PART.txt" gives "PART.txt" and ".nc". With no default extension the name is split
        /// normally.
        /// </summary>
        public void ParseFileName(out string FileNameWOExtension, out string Extension) {
            if (String.IsNullOrEmpty(FileName)) { FileNameWOExtension = ""; Extension = ""; return; }
            Extension = Path.GetExtension(FileName);
            // The default extension is compared both with and without its leading dot, so "nc" and
            // ".nc" in the object type both match ".nc".
            if (DefFileExt.Length > 0 &&
                !DefFileExt.Equals(Extension.TrimStart(new char[] { '.' }), StringComparison.OrdinalIgnoreCase) &&
                !DefFileExt.Equals(Extension, StringComparison.OrdinalIgnoreCase)) {
                    Extension = DefFileExt.StartsWith(".") ? DefFileExt : "." + DefFileExt;
                    FileNameWOExtension = FileName;
                    return;
            }
            FileNameWOExtension = Path.GetFileNameWithoutExtension(FileName);
        } // end of ParseFileName

        /// <summary>
        /// Joins the two parts of ParseFileName, so the default extension is always present: "PART"
        /// becomes "PART.nc".
        /// </summary>
        public string FullFileName { get{
            string left, right;
            ParseFileName(out left, out right);
            return left + right;
        }} // end of FullFileName

        /// <summary>
        /// Uses the name's own extension, or "." plus the default extension when the name has none.
        /// </summary>
        private string NCFileExtension(string _NCFileName) {
            string tmp = Path.GetExtension(_NCFileName);
            if (tmp == "" & DefFileExt != "") tmp = "." + DefFileExt;
            return tmp;
        } // end of NCFileExtension

        /// <summary>
        /// Drops the four-character "-NNN" suffix when GetRevisionFromFileName accepts it, so
        /// "PART-002.nc" gives "PART.nc"; when that call throws FormatException, the full name is
        /// returned unchanged.
        /// </summary>
        public string FileNameBase {
            get {
                string left, right;
                ParseFileName(out left, out right);
                try {
                    GetRevisionFromFileName();
                    return left.Substring(0,left.Length - 4) + right;
                }
                catch (FormatException) {
                    return left + right;
                }
            }
        } // end of FileNameBase

        /// <summary>
        /// Requires a '-' four characters from the end of the part without extension and three
        /// digits after it: "PART-002" gives 2. Anything else throws FormatException, which
        /// FileNameBase relies on to detect an unrevisioned name.
        /// </summary>
        public int GetRevisionFromFileName() {
            string left, right;
            ParseFileName(out left, out right);
            if (left.Length >= 4 && left[left.Length -4] == '-') {
                return int.Parse(left.Substring(left.Length -3 , 3));
            }
            throw new FormatException();
        } // end of GetRevisionFromFileName

        /// <summary>
        /// Rebuilds the name from the unrevisioned base, so any old suffix is replaced: with
        /// FileName "PART-002.nc", revision 3 gives "PART-003.nc".
        /// </summary>
        public string GetRevisionedFileName(int revision) {
            string tmpFileName = FileNameBase;
            return String.Format(
                  "{0}-{1:000}{2}",
                Path.GetFileNameWithoutExtension(tmpFileName),
                revision,
                this.NCFileExtension(tmpFileName));
        } // end of GetRevisionedFileName

        /// <summary>
        /// True only when FileNameBase stripped a revision suffix, that is when the two names
        /// differ.
        /// </summary>
        public bool IsFileRevisioned { get { return this.FullFileName != FileNameBase; } } // eof IsFileRevisioned property


        /// <summary>
        /// Empty when there is no object type or it has no extension, which turns off the extension
        /// handling in ParseFileName.
        /// </summary>
        private string DefFileExt {
            get { return ncObjectType != null ? ncObjectType.FileExtension ?? "" : "";  }
        } // end of DefFileExt

        /// <summary>
        /// </summary>
        [DBFieldString]
        public string RelDir {
            get { return _RelDir; }
            set {
                _RelDir = value;
                OnPropertyChanged("RelDir");
            }
        }// end of _RelDir

        /// <summary>
        /// </summary>
        [DBFieldNullableLong(DefaultValue = null)]
        public int? ToolListNr {
            get { return _ToolListNr; }
            set {
                _ToolListNr = value;
                OnPropertyChanged("ToolListNr");
            }
        }// end of _ToolListNr

        /// <summary>
        /// ToolListNr is nullable, so a file without a tool list passes null to GetForeignRelation.
        /// </summary>
        public ToolListBase toolList { get {
            return WTEntity.GetForeignRelation<ToolListBase>(WTDP, ToolListNr, ref _toolList);
        }} // end of toolList

        /// <summary>
        /// Falls back to UNDEFINED when there is no object type, so IsWZL is then false.
        /// </summary>
        public INTERNAL_SERVER_TYPE InternalServerType { 
            get {
                if (ncObjectType != null) return ncObjectType.InternalServerType;
                return INTERNAL_SERVER_TYPE.UNDEFINED; 
            } 
        } // end of InternalServerType

        public bool IsWZL { get { return InternalServerType == INTERNAL_SERVER_TYPE.WZL; } } // end of IsWZL

        /// <summary>
        /// Empty for a null or empty RelDir, otherwise RelDir with exactly one trailing separator
        /// added if missing ("sub" becomes "sub\" on Windows), so it can be put directly in front
        /// of a file name.
        /// </summary>
        public string RelDirSlashed { get {
            return (RelDir ?? "").Length == 0 ? "" :
                RelDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? RelDir :
                RelDir + Path.DirectorySeparatorChar;
        }} // end of RelDirSlashed 

        
        /// <summary>
        /// </summary>
        [DBFieldString]
        public string Comment {
            get { return _Comment; }
            set {
                _Comment = value;
                OnPropertyChanged("Comment");
            }
        }// end of _Comment

        /// <summary>
        /// </summary>
        [DBFieldDateTime(DefaultValue = null)]
        public DateTime? DateInserted {
            get { return _DateInserted; }
            set {
                _DateInserted = value;
                OnPropertyChanged("DateInserted");
            }
        }// end of _DateInserted

        /// <summary>
        /// </summary>
        [DBFieldString]
        public string UserIDInserted {
            get { return _UserIDInserted; }
            set {
                _UserIDInserted = value;
                OnPropertyChanged("UserIDInserted");
            }
        }// end of _UserIDInserted

        /// <summary>
        /// </summary>
        [DBFieldDateTime(DefaultValue = null)]
        public DateTime? DateModified {
            get { return _DateModified; }
            set {
                _DateModified = value;
                OnPropertyChanged("DateModified");
            }
        }// end of _DateModified

        /// <summary>
        /// </summary>
        [DBFieldString]
        public string UserIDModified {
            get { return _UserIDModified; }
            set {
                _UserIDModified = value;
                OnPropertyChanged("UserIDModified");
            }
        }// end of _UserIDModified

        /// <summary>
        /// </summary>
        [DBFieldDateTime(DefaultValue = null)]
        public DateTime? DateUsed {
            get { return _DateUsed; }
            set {
                _DateUsed = value;
                OnPropertyChanged("DateUsed");
            }
        }// end of _DateUsed

        /// <summary>
        /// </summary>
        [DBFieldString]
        public string UserIDUsed {
            get { return _UserIDUsed; }
            set {
                _UserIDUsed = value;
                OnPropertyChanged("UserIDUsed");
            }
        }// end of _UserIDUsed

        /// <summary>
        /// </summary>
        [DBFieldInt(DefaultValue = 1)]
        public int Revision {
            get { return _Revision; }
            set {
                _Revision = value;
                OnPropertyChanged("Revision");
            }
        }// end of _Revision

        string _DefaultFileDir;

        /// <summary>
        /// Looked up only while the cached value is empty and a provider is set; GetDefaultFileDir
        /// never returns an empty string, so after the first lookup the value is fixed for this
        /// instance even if the folder or object type changes.
        /// </summary>
        public string DefaultFileDir { get
        {
            if ((_DefaultFileDir == null || _DefaultFileDir == "")) {
                if (WTDP != null) _DefaultFileDir = GetDefaultFileDir();
            }
            return _DefaultFileDir ?? "";
        }} // end of DefaultFileDir

        /// <summary>
        /// Plain concatenation, e.g. "C:\NC\" + "sub\" + "PART-003.nc"; both leading parts already
        /// end with a separator or are empty.
        /// </summary>
        public string GetFilePath(string fileName) { return DefaultFileDir + RelDirSlashed + fileName; } // end of GetFilePath


        public string FullFilePath { get { return GetFilePath(FullFileName); } } // end of FullFilePath

        private string GetDefaultFileDir() {
            // Needs a folder, because the machine number comes from it. A missing machine path or
            // an empty FilePath gives just the separator; otherwise FilePath is returned with a
            // trailing separator.
            NCMachinePath nCMachinePath = NCMachinePath.GetMachinePathByMachineAndObjectType(WTDP, ncFolder.NCMachineNr, NCObjectTypeNr);
            return nCMachinePath == null || string.IsNullOrEmpty(nCMachinePath.FilePath) ? "" + Path.DirectorySeparatorChar : 
                nCMachinePath.FilePath + (nCMachinePath.FilePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? "" : "" + Path.DirectorySeparatorChar);
        } // end of GetDefaultFileDir

        // Revision Tool Properties
        //-------------------------

        // OT_RevisionPossible
        public bool OTRevisioned {
            // Reads EnableRCTool from the object type, so it needs an object type to be set.
            get { return ncObjectType.EnableRCTool; }
        } // end of OTRevisioned

        public string Status { get {
            // Shows the first letter of the last revision state's name in upper case, or an empty
            // string when the object type does not use revision control.
            return !OTRevisioned ? "" : GetRevisionStateName(GetLastRevisionState()).Substring(0, 1).ToUpper();
        }}

        public string Version { get {
            // A Revision of 0 or below is shown as 1, and it is padded to three digits: 12 gives
            // "012".
            return !OTRevisioned ? "" :
                (Revision > 0 ? Revision : 1).ToString("000");
        }} // end of Version

        // Conventional File Properties
        //----------------------------

        public string DisplayName {
            // For WZL files the name shown is the tool list's Ident, so these need a tool list;
            // other files show FileName.
            get { return IsWZL ? toolList.Ident : FileName; }
        } // end of DisplayName

        public DateTime RealFileDate {
            // A missing file gives DateTime.MinValue, so CheckFileChanged then never sees it as
            // newer.
            get { return !File.Exists(FullFilePath) ? DateTime.MinValue : File.GetLastWriteTime(FullFilePath); }
        } // end of RealFileDate

        public bool IsWritable(bool UserHasWriteVerb, bool ProLicense) {
            // With revision control on, both this record and its folder must be in the Edit state;
            // in every case the user needs the write right and a pro licence. A user with the
            // right but no pro licence gets false.
            return (ncObjectType.EnableRCTool ? RCState == RevisionStates.Edit && ncFolder.RCState == RevisionStates.Edit : true) &&
                    (UserHasWriteVerb ? ProLicense : false);
        } // end of IsWritable
        #endregion

        #region Constructors

        public NCObjectFile() : base() { }

        /// <summary>
        /// Only this constructor sets the entity name and creates the trace used by the file
        /// operations.
        /// </summary>
        public NCObjectFile(WTDataProvider wtdp, long activeNr)
            : base(wtdp, activeNr) {
            EntityName = "NCObjectFile";
            FileOperationsTrace = new OperationTrace();
        }

        #endregion
        
        #region Abstract Implementation
        /// <summary>
        /// These overrides tell RevisionedEntity how revision rows link to this entity: the
        /// foreign-key field, the entity name, a description taken from the folder name, the
        /// revision table and how to build one revision.
        /// </summary>
        public override string GetRevisionEntityFieldName() {
            return "NCObjectsFilesNr";
        }

        public override string GetRevisionEntityName() {
            return "NCObjectFile";
        }

        public override string GetRevisionEntityDescription() {
            return ncFolder != null ? ncFolder.Name : "";
        }

        public override string GetRevisionsTableName() {
            return new NCObjectFileRevision().GetTableName();
        }

        public override RevisionBase GetRevisionInstance(WTDataProvider wtdp, int nr) {
            return new NCObjectFileRevision(wtdp, nr);
        }
        #endregion

        /// <summary>
        /// No cascaded command exists for this entity, so GetCascadedCommand throws if it is ever
        /// called.
        /// </summary>
        public override bool HasCascaded() { return false; }

        public override System.Data.Common.DbCommand GetCascadedCommand() {
            throw new WTEntityException("Error! NCObjectFile: the method must not be ever called!");
        }

        /// <summary>
        /// Copies the current file, or the given source, to a new revision in the same directory
        /// and points FileName at the copy. The source path is taken before Revision changes, so it
        /// names the old file. For WZL records only Revision is raised and no file is touched. A
        /// missing source throws before anything changes. The record is not saved here.
        /// </summary>
        public void CopyFile(string CopyFromFile = null) {
            string fromFilePath = string.IsNullOrEmpty(CopyFromFile) ? GetFilePath(FullFileName) : CopyFromFile;
            log.Debug(String.Format("Copying the file {0}", fromFilePath));
         
            if (IsWZL) { Revision++; return; }

            if (!File.Exists(fromFilePath)) throw new FileNotFoundException("File not found", fromFilePath);
         
            // A source argument that is not null, even an empty string, lets the current revision
            // number be reused if its file does not exist; copying the own file always moves on by
            // at least one.
            UpdateRevisionNumber(null != CopyFromFile);
         
            // UpdateRevisionNumber has skipped every revision whose file exists, so the target is
            // free when computed. Example: FileName "PART-002.nc", Revision 2, and PART-003.nc on
            // disk give Revision 4 and a copy to PART-004.nc.
            string toFilePath = GetFilePath(GetRevisionedFileName(Revision));
            log.Debug("Performing file copy operation from {0} to {1}", fromFilePath, toFilePath);
         
            File.Copy(fromFilePath, toFilePath);
            FileOperationsTrace.Add("File '{0}' copied to '{1}'", fromFilePath, toFilePath);
         
            FileName = GetRevisionedFileName(Revision);
            FileOperationsTrace.Add("NCObjectFile: Filename changed to '{0}'", FileName);
            log.Debug("FileName updated, now is {0}", FileName);
        } // end of CopyFile

        /// <summary>
        /// Revision 0 is raised to 1 first. With tryWithCurrentRevisionToo the search starts at the
        /// current revision; without it, it starts one higher. Either way it then moves up while
        /// the file for that revision exists: with Revision 1 and only PART-001.nc on disk, both
        /// modes end at 2, while with no files the modes end at 1 and 2.
        /// </summary>
        private void UpdateRevisionNumber(bool tryWithCurrentRevisionToo)
        {
            int tmpOldRevision = Revision;
            if (Revision == 0) Revision++;
            if (tryWithCurrentRevisionToo) while (File.Exists(GetFilePath(GetRevisionedFileName(Revision)))) Revision ++;
            else { Revision ++; while (File.Exists(GetFilePath(GetRevisionedFileName(Revision)))) Revision++; }

            FileOperationsTrace.Add("NCObjectFile: Revision changed from {0} to {1}", tmpOldRevision, Revision);
            log.Debug(String.Format("Revision raised from {0} to {1}", tmpOldRevision, Revision));
        }

        /// <summary>
        /// Only acts on an unrevisioned name. It takes the first free revision starting at the
        /// current one, renames FileName first, so FullFileName then gives the target while
        /// FileNameBase still gives the old name, moves the disk file when one exists and the
        /// record is not WZL, and always saves the record.
        /// </summary>
        public void MakeFileRevisioned() {
            log.Debug("Requesting MakeFileRevisioned operation...");
            if (!IsFileRevisioned) {
                UpdateRevisionNumber(true);
                FileName = GetRevisionedFileName(Revision);

                string unRevFileName = GetFilePath(FileNameBase);
                if (!IsWZL && File.Exists(unRevFileName)) {
                    string revFileName = GetFilePath(FullFileName);
                    log.Debug(String.Format("Performing file move operation from {0} to {1}", unRevFileName, revFileName));
                    File.Move(unRevFileName, revFileName);
                    FileOperationsTrace.Add("File '{0}' moved to '{1}'", unRevFileName, revFileName);
                }
                else { log.Debug(String.Format("   ...skipped as WZL={0} and {1} file {2}", IsWZL, unRevFileName, File.Exists(unRevFileName) ? "exists" : "doesn't exist")); }
                DBUpdate();
            } else { log.Debug("   ...skipped as already revisioned"); }
        } // end of MakeFileRevisioned


        /// <summary>
        /// Refuses with WTOperationDeniedException when a non-WZL unrevisioned file already exists,
        /// so it is never overwritten. Otherwise it moves the revisioned file back if present,
        /// strips the suffix from FileName and saves; Revision itself keeps its value.
        /// </summary>
        public void MakeFileUnrevisioned() {
            log.Debug("Requesting MakeFileUnrevisioned operation");
            if (IsFileRevisioned) {
                string unRevFileName = GetFilePath(FileNameBase);
                if (!IsWZL && File.Exists(unRevFileName)) {
                    log.Debug(String.Format("   ...skipped as WZL={0} and {1} file {2}", IsWZL, unRevFileName, File.Exists(unRevFileName) ? "exists" : "doesn't exist"));
                    throw new WTOperationDeniedException(string.Format("The target file {0} already exists", GetFilePath(FileNameBase)), FileNameBase);
                }

                string revFileName = GetFilePath(FullFileName);
                if (!IsWZL && File.Exists(revFileName)) {
                    log.Debug(String.Format("Performing file move operation from {0} to {1}", revFileName, unRevFileName));
                    File.Move(revFileName, unRevFileName);
                    FileOperationsTrace.Add("File '{0}' moved to '{1}'", revFileName, unRevFileName);
                }
                else { log.Debug(String.Format("   ...skipped as WZL={0} and {1} file {2}", IsWZL, revFileName, File.Exists(revFileName) ? "exists" : "doesn't exist")); }

                FileName = FileNameBase;
                FileOperationsTrace.Add("NCObjectFile: Filename changed to '{0}'", FileName);
                DBUpdate();
            } else { log.Debug("   ...skipped as already unrevisioned"); }
        } // end of MakeFileUnrevisioned

        /// <summary>
        /// True makes the file Normal, false ReadOnly; any failure is logged and not passed on.
        /// </summary>
        public void ChModFile(bool rw) {
            string fileName = GetFilePath(FullFileName);
            try {
                File.SetAttributes(fileName, rw ? FileAttributes.Normal : FileAttributes.ReadOnly); FileOperationsTrace.Add("File {0}: file mode changed from Normal to ReadOnly", fileName);
            }
            catch {
                log.Error("File {0}: attributes could not be changed", fileName);
            }
        } // end of ChModFile

        public override long DBInsert(out int affected) {
            return base.DBInsert(out affected);
        }

        /// <summary>
        /// Marks the given user and the current time as both creator and last modifier before
        /// inserting the record through DBInsert.
        /// </summary>
        public void SwitchToNewEntity(string wtUser) {
            int affected = 0;
            log.Debug("Inserting/switching to a new record...");
            UserIDInserted = UserIDModified = wtUser;
            DateInserted = DateModified = DateTime.Now;
            this.DBInsert(out affected);
            log.Debug(string.Format("Succesfully inserted {0} record(s)", affected));
        } // end of SwitchToNewEntity


        /// <summary>
        /// Returns No unless the disk file is newer than BufferFileDate. When it is newer, an empty
        /// message gives Yes without asking; otherwise the user is asked, with "&lt;1&gt;" in the
        /// message replaced by the full file path.
        /// </summary>
        public DialogResult CheckFileChanged(string Message, DateTime BufferFileDate) {
            return (RealFileDate > BufferFileDate ? 
                    string.IsNullOrEmpty(Message) ? DialogResult.Yes : 
                        WTForms.ShowYesNoMessageBox(Message.Replace("<1>", FullFilePath), null) : 
                    DialogResult.No);
        }


        /// <summary>
        /// Uses the file's last write time, or the current time if it does not exist, as the
        /// modified date for every record whose full path matches withFileName, and saves each
        /// record.
        /// </summary>
        public static void SetAllModified(WTDataProvider wtdp, string withFileName, string byUser) {
            string withFileShortName = Path.GetFileName(withFileName);
            DateTime timeStamp = DateTime.Now;
            if (File.Exists(withFileName)) timeStamp = File.GetLastWriteTime(withFileName);

            NCOFMultiUse files = new NCOFMultiUse(wtdp, withFileName);
            files.Load();
            foreach (NCObjectFile f in files) {
                f.DateModified = timeStamp;
                f.UserIDModified = byUser;
                f.DBUpdate();
            }
        } // end of SetAllModified

        /// <summary>
        /// Sets the filename based on common filenaming features
        /// </summary>
        public void SetFileNameDefault()
        {
            // Needs both an object type and a folder. For IdentIndex, names "<folder name>_a" to
            // "_z" are tried in order and the first whose file does not exist is kept; when all 26
            // exist, FileName ends as "_z". Unknown types clear the name.
            switch (ncObjectType.FileNameType) {
                case (FILENAME_TYPE.NCFName):
                    FileName = ncFolder.Name;
                    break;
                case (FILENAME_TYPE.Autonum):
                    FileName = ncFolder.Nr.ToString();
                    break;
                case (FILENAME_TYPE.NPMachine):
                    FileName = ncFolder.No.ToString();
                    break;
                case (FILENAME_TYPE.IdentIndex):
                    var ident = ncFolder.Name + "_";
                    for (char i = 'a'; i <= 'z'; i++)  { FileName = ident + i; if (!File.Exists(FullFilePath)) break; }
                    break;
                default:
                    FileName = "";
                    break;
            }
        } // end of SetFileNameDefault

    }

    /// <summary>
    /// Collects the messages of file operations, each formatted with String.Format when added.
    /// </summary>
    public class OperationTrace: System.Collections.Generic.List<string>, ITraceble {
        private char separator = '\n'; // used for the Text return member

        public void Init() {
            this.Clear();
        }

        public void Add(string trace, params object[] args) {
            base.Add(String.Format(trace, args));
        }

        /// <summary>
        /// Every entry is followed by a newline, the last one too; an empty trace gives an empty
        /// string.
        /// </summary>
        public string Text {
            get {
                string s = "";
                foreach (string t in this) s += t + separator;
                return s;
            }
        }
    }
}
