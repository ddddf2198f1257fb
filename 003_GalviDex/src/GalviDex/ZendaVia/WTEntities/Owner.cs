using System;
using GalviDex.Base;
using System.Data;
using System.Data.Common;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// The Winner program saves all OwnerBase data for itself and all custerms in one global db table.
    /// On the one tool cataloge we are specialized to retirve more of this information!
    /// </summary>
    [DBTable("Owner", KeyName = "Nr")]
    public class OwnerBase : WTDataBoundWithNumNoAutoKey
    {
        /// <summary>
        /// Owner number 1 is what IsGalviDex compares against.
        /// </summary>
        public const int GalviDex_OWNERNR = 1;
        
        public WTLanguage wtl;

        [DBFieldInt(Autonumber = true)]
        public int Nr { get; set; }

        [DBFieldString()]
        public string Description { get; set; }

        [DBFieldString()]
        public string OName { get; set; }

        [DBFieldDateTime(DefaultValue=null)]
        public DateTime? ODate { get; set; }

        /// <summary>
        /// Without a language instance (parameterless constructor) the English fallback is used.
        /// </summary>
        private string _ReleaseDescriptionSymbolOnly
        {
            get
            {
                if (wtl != null)
                    return wtl.GetMsgSafe(140, "Symbol Only");
                else
                    return "Symbol Only";
            }
        }

        private string _ReleaseDescriptionRelease
        {
            get
            {
                if (wtl != null)
                    return wtl.GetMsgSafe(141, "Release");
                else
                    return "Release:";
            }
        }

        private string _ReleaseDescription;
        public string ReleaseDescription
        {
            get
            {
                // Computed once and cached; "" is the marker for not yet computed. Filling the row
                // again clears it; other later changes to GroupsCount or ODate do not refresh the
                // text, and if a null is ever cached it is returned as it is.
                if (_ReleaseDescription == "")
                {
                    // Fewer than 3 groups counts as symbol-only. For example, 5 groups with an
                    // ODate gives "Release: " followed by the date in the current culture's
                    // default format.
                    if (GroupsCount < 3)
                        _ReleaseDescription = _ReleaseDescriptionSymbolOnly;
                    else
                        _ReleaseDescription = string.Format("{0} {1}", _ReleaseDescriptionRelease, ODate);
                }
                return _ReleaseDescription;
            }
        }
        

        public int GroupsCount { get; set; }

        /// <summary>
        /// Initializes a new empty instance of the OwnerBase class.
        /// </summary>
        public OwnerBase()
        {
            // Initialise to the empty marker so ReleaseDescription computes the text on first
            // access.
            _ReleaseDescription = "";
            //nothing to do here
        }

        /// <summary>
        /// Initializes a new instance of the OwnerBase class with a given database connection.
        /// </summary>
        public OwnerBase(WTDataProvider _wtdp, int _activeNr)
            : base(_wtdp)
        {
            Nr = _activeNr;
            wtl = WTLanguage.GetInstance("WTT", false);
            _ReleaseDescription = "";
        }

        /// <summary>
        /// In some dataset there are only few columns of data. This function initializes this object with given columns.
        /// </summary>

        public override void FillDataFromWTDataSet(DataRow dr)
        {
            Nr = WTDataProvider.GetFieldValueAsInt(dr, "Nr");
            OName = WTDataProvider.GetFieldValueAsString(dr, "OName");
            Description = WTDataProvider.GetFieldValueAsString(dr, "Description");
            ODate = WTDataProvider.GetFieldValueAsDateTime(dr, "ODate");

            // GroupsCount appears only in some result sets. A missing column raises
            // ArgumentException, and in that case the previous value is kept (0 for a new
            // instance).
            try
            {
                GroupsCount = WTDataProvider.GetFieldValueAsInt(dr, "GroupsCount");
            }
            catch (ArgumentException)
            {
                //nothing to do here
                //this is not an error
            }
            _ReleaseDescription = "";
        }


        /// <summary>
        /// Inserts a new data row into table owner for the current owner object and returns the new autonumer, read back
        /// in the insert's transaction.
        /// </summary>
        /// <returns>The new primary key value of the owner object</returns>
        public override long DBInsert(out int affected)
        {
            int newOwnerNr = 0;

            // The transaction is started and passed to ExecuteNonQuery; reading the new key
            // commits it.
            DbConnection con = WTDP.GetConnection(true, false);
            DbTransaction trans = con.BeginTransaction();

            try
            {
                AssignValuesToInsertParameters();
                affected = WTDP.ExecuteNonQuery(this.InsertCommand, con, trans, false);
                newOwnerNr = GetLastKey(null, true, con, trans, true);
            }
            finally
            {
                // Releasing the connection also rolls back a transaction that was not committed.
                WTDP.ReleaseConnection(con);
            }
            // The count of affected rows comes back through the out parameter.
            return newOwnerNr;
        }

        public override string ToString()
        {
            return string.Format("{0} instance: Nr={1}, OName='{2}', Description='{3}', ODate={4}", GetType().Name, Nr, OName, Description, ODate);
        }

        public static bool IsGalviDex(OwnerBase owner)
        {
            // Throws on a null owner.
            return (owner.Nr == GalviDex_OWNERNR);
        }
    }




    [DBTable("Owner", KeyName = "Nr")]
    public class Owner : OwnerBase, IUpdatableFromCat
    {
        [DBFieldString()]
        public string DName { get; set; }

        [DBFieldString()]
        public string OAddr1 { get; set; }
        
        [DBFieldString()]
        public string OAddr2 { get; set; }

        [DBFieldString()]
        public string OAddr3 { get; set; }

        [DBFieldString()]
        public string OAddr4 { get; set; }

        [DBFieldString()]
        public string OTel { get; set; }

        [DBFieldString()]
        public string OFax { get; set; }

        [DBFieldString()]
        public string DAddr1 { get; set; }

        [DBFieldString()]
        public string DAddr2 { get; set; }

        [DBFieldString()]
        public string DAddr3 { get; set; }

        [DBFieldString()]
        public string DAddr4 { get; set; }

        [DBFieldString()]
        public string DTel { get; set; }

        [DBFieldString()]
        public string DFax { get; set; }

        [DBFieldString()]
        public string DCond { get; set; }

        [DBFieldDateTime()]
        public DateTime PriceDate { get; set; }

        /// <summary>Currency</summary>
        [DBFieldString(DBFieldName="[Currency]")]
        public string Currency { get; set; }

        [DBFieldBool()]
        public bool Expert { get; set; }

        [DBFieldString()]
        public string URL { get; set; }

        /// <summary>
        /// E-Mail of owner
        /// </summary>
        [DBFieldString()]
        public string OEmail  { get; set; }

        /// <summary>
        /// Initializes a new instance of the current owner object for a given database and a given owner number. Owner object implement the databound functionality
        /// </summary>
        public Owner(WTDataProvider _wtdp, int _activeNr)
            : base(_wtdp, _activeNr)
        {
        }

        public override string ToString()
        {
            return string.Format("{0}, DName={1}...", base.ToString(), DName);
        }

        /// <summary>
        /// Assumes the default table has at least one row; an empty result throws.
        /// </summary>
        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            //We now that these values should are complete.
            FillDataFromWTDataSet(wtds.GetDefaultTable().Rows[0]);
        }

        public override void FillDataFromWTDataSet(DataRow dr)
        {
            base.FillDataFromWTDataSet(dr);
            // A missing column aborts the remaining assignments, so the fields after it keep their
            // earlier values.
            try
            {
                DName = WTDataProvider.GetFieldValueAsString(dr,"DName");
                OAddr1 = WTDataProvider.GetFieldValueAsString(dr, "OAddr1");
                OAddr2 = WTDataProvider.GetFieldValueAsString(dr, "OAddr2");
                OAddr3 = WTDataProvider.GetFieldValueAsString(dr, "OAddr3");
                OAddr4 = WTDataProvider.GetFieldValueAsString(dr, "OAddr4");
                OTel = WTDataProvider.GetFieldValueAsString(dr, "OTel");
                OFax = WTDataProvider.GetFieldValueAsString(dr, "OFax");
                DAddr1 = WTDataProvider.GetFieldValueAsString(dr, "DAddr1");
                DAddr2 = WTDataProvider.GetFieldValueAsString(dr, "DAddr2");
                DAddr3 = WTDataProvider.GetFieldValueAsString(dr, "DAddr3");
                DAddr4 = WTDataProvider.GetFieldValueAsString(dr, "DAddr4");
                DTel = WTDataProvider.GetFieldValueAsString(dr, "DTel");
                DFax = WTDataProvider.GetFieldValueAsString(dr, "DFax");
                PriceDate = WTDataProvider.GetFieldValueAsDateTime(dr, "PriceDate");
                Currency = WTDataProvider.GetFieldValueAsString(dr, "Currency");
                Expert = WTDataProvider.GetFieldValueAsBool(dr, "Expert");
                URL = WTDataProvider.GetFieldValueAsString(dr, "URL");
                OEmail = WTDataProvider.GetFieldValueAsString(dr, "OEmail");
                DCond = WTDataProvider.GetFieldValueAsString(dr, "DCond");
            }
            catch (ArgumentException)
            {
                //not an error
            }
        }

        #region IUpdatableFromCat Members

        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            return new Owner(wtdp, keyvalue);
        }

        public void FillDataFromCatalog(DataRow dr)
        {
            FillDataFromWTDataSet(dr);
        }

        /// <summary>
        /// Unlike FillDataFromCatalog, this replacement leaves DName, the D-address, phone and fax
        /// fields, OEmail and DCond unchanged.
        /// </summary>
        public void ReplaceDataFromCatalog(DataRow dr)
        {
            // The base fill already sets OName, Description and ODate; the explicit assignments
            // below set them again from the same row.
            base.FillDataFromWTDataSet(dr);
            try
            {
                OName = WTDataProvider.GetFieldValueAsString(dr, "OName");
                Description = WTDataProvider.GetFieldValueAsString(dr, "Description");
                OAddr1 = WTDataProvider.GetFieldValueAsString(dr, "OAddr1");
                OAddr2 = WTDataProvider.GetFieldValueAsString(dr, "OAddr2");
                OAddr3 = WTDataProvider.GetFieldValueAsString(dr, "OAddr3");
                OAddr4 = WTDataProvider.GetFieldValueAsString(dr, "OAddr4");
                ODate = WTDataProvider.GetFieldValueAsDateTime(dr, "ODate");
                OTel = WTDataProvider.GetFieldValueAsString(dr, "OTel");
                OFax = WTDataProvider.GetFieldValueAsString(dr, "OFax");
                PriceDate = WTDataProvider.GetFieldValueAsDateTime(dr, "PriceDate");
                Currency = WTDataProvider.GetFieldValueAsString(dr, "Currency");
                Expert = WTDataProvider.GetFieldValueAsBool(dr, "Expert");
                URL = WTDataProvider.GetFieldValueAsString(dr, "URL");
            }
            catch (ArgumentException)
            {
                //not an error
            }
        }
        #endregion
    }
}
