/*
 * Maps rows of the Groups table to objects. GroupBase carries the Name1, Name2, Rem1 and Rem2 text
 * columns on top of its FKOwner base, and GroupMin carries only an ID and a nullable GroupID for
 * the same table. A GroupBase is filled either from a DataRow, with the base class reading its own
 * columns first, or by copying another Group. It can build a one-line description from its texts
 * and count the parts linked to it.
 */
#region Using directives
using System.Data;

using GalviDex.Base; 
#endregion

namespace GalviDex.ZendaVia.WTEntities {
    /// <summary>
	/// Represents a table mapped entity instance
    /// </summary>
    [DBTable("Groups", KeyName = "ID")]
    public class GroupBase : FKOwner {
        #region Fields
        private string _Name2;
        private string _Rem1;
        private string _Rem2;
        #endregion

        #region Properties
        /// <summary>
        /// </summary>
        [DBFieldString]
        public string Name1 { get; set; }
        /// <summary>
        /// Name has no backing field of its own: it reads and writes Name1, so generic code that
        /// uses Name works on the Name1 column.
        /// </summary>
        public override string Name {
            get { return Name1; }
            set { Name1 = value; }
        }// end of _Name1

        /// <summary>
        /// </summary>
        [DBFieldString]
        public string Name2 {
            get { return _Name2; }
            set {
                _Name2 = value;
            }
        }// end of _Name2

        /// <summary>
        /// </summary>
        [DBFieldString]
        public string Rem1 {
            get { return _Rem1; }
            set {
                _Rem1 = value;
            }
        }// end of _Rem1

        /// <summary>
        /// </summary>
        [DBFieldString]
        public string Rem2 {
            get { return _Rem2; }
            set {
                _Rem2 = value;
            }
        }// end of _Rem2

        // Summarizes the aditional fields Name2, Rem1 and Rem2
        private string Pfx(string s) { return s == null || s == "" ? "" : " - " + s; }
        /// <summary>
        /// Adds each non-empty extra text after " - " and drops null or empty ones, so
        /// Name1="Drill", Name2=null, Rem1="M6", Rem2="" gives "Drill - M6"; a null Name1 adds
        /// nothing, so the result then starts with " - ".
        /// </summary>
        public string Descr { get {
                return Name1 + Pfx(Name2) + Pfx(Rem1) + Pfx(Rem2);
        }} // end of Descr
        #endregion

        #region Constructors

        public GroupBase()
            : base() { }

        public GroupBase(WTDataProvider _wtdp, int id)
            : base(_wtdp, id) { 
        }
        #endregion

        #region Methods

        #region Data Read and Write
        /// <summary>
        /// The base call comes first so inherited columns are set before this class reads its four
        /// text columns by their exact column names.
        /// </summary>
        public override void FillDataFromWTDataSet(DataRow dr) {
            base.FillDataFromWTDataSet(dr);

            Name1 = WTDataProvider.GetFieldValueAsString(dr, "Name1");
            Name2 = WTDataProvider.GetFieldValueAsString(dr, "Name2");
            Rem1 = WTDataProvider.GetFieldValueAsString(dr, "Rem1");
            Rem2 = WTDataProvider.GetFieldValueAsString(dr, "Rem2");
        }

        /// <summary>
        /// Copies the key (ID), OwnerNr and the four texts from another group; Name and Descr
        /// follow because they are derived from Name1.
        /// </summary>
        public virtual void FillDataFromGroup (Group group) {
            this.ID = group.ID;
            this.Name1 = group.Name1;
            this.Name2 = group.Name2;
            this.Rem1 = group.Rem1;
            this.Rem2 = group.Rem2;
            this.OwnerNr = group.OwnerNr;
        } // end of FillDataFromGroup

        public int AttachedPartsQuantity {
            get {
                // Runs a new COUNT query on every read; a group with no parts still yields one row
                // with 0, and the dataset is disposed when the value has been read.
                using (WTDataSet ds = WTDP.OpenDataset(string.Format(
                    "SELECT COUNT(Parts.ID) AS AttachedParts FROM Groups INNER JOIN Parts ON Parts.GroupID=Groups.ID WHERE Groups.ID={0}", ID))) {
                    return ds.GetFieldValueAsInt("AttachedParts");
                }
            }
        } // end of AttachedPartsQuantity
        #endregion

        public override string ToString() {
            return string.Format ("{0}, Name1='{1}', Name2='{2}'", base.ToString(), Name1, Name2);
        }
        #endregion
    }

    /// <summary>
    /// A reduced view of the same Groups table whose base class does not generate keys, so ID must
    /// be set by the caller.
    /// </summary>
    [DBTable("Groups", KeyName = "ID")]
    public class GroupMin : WTDataBoundWithNumNoAutoKey {
        #region Fields
        private int _ID;
        private int? _GroupID;
        #endregion

        #region Properties
        /// <summary>
        /// </summary>
        [DBFieldInt(Selectable = false)]
        public int ID {
            get { return _ID; }
            set {
                _ID = value;
            }
        }// end of _ID

        /// <summary>
        /// </summary>
        [DBFieldNullableLong]
        public int? GroupID {
            get { return _GroupID; }
            set {
                _GroupID = value;
            }
        }// end of _GroupID
        #endregion

        public GroupMin()
            : base() { }

        /// <summary>
        /// The id is stored here directly because this base constructor takes only the provider.
        /// </summary>
        public GroupMin(WTDataProvider _wtdp, int id) : base(_wtdp) { this.ID = id; }

        public override string ToString() {
            return string.Format("{0} instance: ID={1}, GroupID={2}", GetType().Name, ID, GroupID);
        }
    }
}
