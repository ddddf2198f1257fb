/*
 * Maps rows of the PartPics table to picture entities and turns their stored binary drawings into
 * DXF files that are opened with an external launcher. PartPicBase carries the two names and loads
 * them from a query that joins Owner. PartPic adds a file name, a date, four binary blobs and two
 * sets of reference and size floats. Two geometry adapters read and write those floats directly on
 * the parent PartPic, so a change made through either adapter lands in the entity fields.
 * ExportDXF picks the blob, view type and geometry from the DXFViewConfig value, and OpenDXF
 * reuses an existing export file or creates one before launching it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GalviDex.Base;
using GalviDex.ZendaVia;
using System.IO;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// Exposes the first coordinate set of a PartPic as metafile geometry without copying it. The
    /// horizontal origin and the width come from the Z fields, and the vertical origin and the
    /// height come from the X fields, so OriginX reads Ref1Z and Height reads Size1X.
    /// </summary>
    public class PartPicMetafileGeometry : IMetafileGeometry
    {
        /// <summary>
        /// Every getter and setter goes straight to this instance, so it must be non-null before
        /// any property is used; the constructor stores it without a check.
        /// </summary>
        protected PartPic ParentPartPic;
        public PartPicMetafileGeometry(PartPic parentPartPic)
        {
            ParentPartPic = parentPartPic;
        }

        public virtual float OriginX
        {
            get { return ParentPartPic.Ref1Z; }
            set { ParentPartPic.Ref1Z = value; }
        }
        public virtual float OriginY
        {
            get { return ParentPartPic.Ref1X; }
            set { ParentPartPic.Ref1X = value; }
        }
        public virtual float Width
        {
            get { return ParentPartPic.Size1Z; }
            set { ParentPartPic.Size1Z = value; }
        }
        public virtual float Height
        {
            get { return ParentPartPic.Size1X; }
            set { ParentPartPic.Size1X = value; }
        }
    }

    /// <summary>
    /// Uses the same mapping as the base adapter, but over the second set of fields (Ref2Z, Ref2X,
    /// Size2Z, Size2X). ExportDXF picks it only for the PicDraft2 view.
    /// </summary>
    public class PartPicMetafileGeometry2 : PartPicMetafileGeometry
    {
        public PartPicMetafileGeometry2(PartPic parentPartPic)
            : base(parentPartPic)
        {
        }

        public override float OriginX
        {
            get { return ParentPartPic.Ref2Z; }
            set { ParentPartPic.Ref2Z = value; }
        }
        public override float OriginY
        {
            get { return ParentPartPic.Ref2X; }
            set { ParentPartPic.Ref2X = value; }
        }
        public override float Width
        {
            get { return ParentPartPic.Size2Z; }
            set { ParentPartPic.Size2Z = value; }
        }
        public override float Height
        {
            get { return ParentPartPic.Size2X; }
            set { ParentPartPic.Size2X = value; }
        }

    }

    /// <summary>
    /// Lightweight picture record that holds only the names returned by the listing query. PartPic
    /// extends it with geometry and blobs against the same table.
    /// </summary>
    [DBTable("PartPics", KeyName = "ID")]
    public class PartPicBase : FKOwner
    {
        string _Name1;
        [DBFieldString(Copyable = false)]
        public string Name1
        {
            get { return _Name1; }
            set
            {
                // Raises the change notification only when the value differs, so assigning the
                // same name again stays silent.
                if (value != _Name1) { _Name1 = value; OnPropertyChanged("Name1"); }
            }
        }
        /// <summary>
        /// The inherited Name is an alias of Name1, so setting either one raises the Name1
        /// notification.
        /// </summary>
        public override string Name { get => Name1;
            set => Name1 = value;
        }

        string _Name2;
        [DBFieldString]
        public string Name2
        {
            get { return _Name2; }
            set
            {
                if (value != _Name2) { _Name2 = value; OnPropertyChanged("Name2"); }
            }
        }


        public PartPicBase() : base() { InitializeInstance(); }
        public PartPicBase(WTDataProvider wtdp) : base(wtdp) { InitializeInstance(); }
        public PartPicBase(WTDataProvider wtdp, int id) : base(wtdp, id) { InitializeInstance(); }

        /// <summary>
        /// Starts both names as empty strings rather than null, because ConflictsByNames binds them
        /// as parameters and ToString prints them.
        /// </summary>
        void InitializeInstance()
        {
            Name1 = "";
            Name2 = "";
        }

        /// <summary>
        /// Runs the base fill first, then reads the two name columns from the same row.
        /// </summary>
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            base.FillDataFromWTDataSet(dr);
            Name1 = WTDataProvider.GetFieldValueAsString(dr, "Name1");
            Name2 = WTDataProvider.GetFieldValueAsString(dr, "Name2");
        }

        public override string ToString()
        {
            return String.Format("{0}, Name1='{1}', Name2='{2}', OName='{3}'", base.ToString(), this.Name1, this.Name2, this.OName);
        }

        /// <summary>
        /// Joins Owner so that each row also carries the owner number and OName, and sorts by Name1
        /// then Name2. AllPartPics.GetQuery returns the same text.
        /// </summary>
        public override string GetSelectAllQuery()
        {
            return "SELECT PartPics.ID, PartPics.Name1, PartPics.Name2, PartPics.Nr As Nr, Owner.Nr AS OwnerNr, Owner.OName AS OName" +
                " FROM Owner INNER JOIN PartPics ON Owner.Nr = PartPics.OwnerNr ORDER BY Name1, Name2;";
        }

        /// <summary>
        /// Controllo se ci sono cataloghi con la stessa combinazione di nomi. E' una query.
        /// </summary>
        public bool ConflictsByNames()
        {
            // Looks for any other row, meaning one whose key differs from this ID, that has the
            // same Name1 and Name2 pair; TOP 1 stops at the first hit. Example: record 7 named A/B
            // conflicts with record 9 named A/B, but not with itself.
            string qry = String.Format("SELECT TOP 1 {0} FROM {1} WHERE (NOT {0} = {2}) AND Name1=@Name1 AND Name2=@Name2;", KeyName, TableName, ID);
            // The names are passed as parameters with sizes 30 and 15, while the key column, the
            // table name and the ID are formatted into the query text.
            using (WTDataSet ds = this.WTDP.OpenDataset(qry, new QueryParametersDefinition[] {
                new QueryParametersDefinition("@Name1", System.Data.DbType.String, 30, Name1),
                new QueryParametersDefinition("@Name2", System.Data.DbType.String, 15, Name2)
                }))
            {
                // Any returned row means a conflict; an empty result means the name pair is free.
                return ds.IsEmpty() == false;
            }
        }

    } //class PartPicBase

    /// <summary>
    /// Full picture entity: the base names plus a file name, a modification date, four binary blobs
    /// and the two coordinate sets that the geometry adapters expose.
    /// </summary>
    [DBTable("PartPics", KeyName = "ID")]
    public class PartPic : PartPicBase, IUpdatableFromCat, IHasBLOBMember
    {
        static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        string _DXFFullFileName;
        [DBFieldString(Copyable = false)]
        public string DXFFullFileName
        {
            get { return _DXFFullFileName; }
            set
            {
                if (value != _DXFFullFileName) { _DXFFullFileName = value; OnPropertyChanged("DXFFullFileName"); }
            }
        }

        protected override int NewNameLangId
        {
            get { return 10000; }
        }

        DateTime _MDate;
        [DBFieldDateTime(DefaultValue = null)]
        public DateTime MDate
        {
            get { return _MDate; }
            set
            {
                if (value != _MDate) { _MDate = value; OnPropertyChanged("MDate"); }
            }
        }

        /// <summary>
        /// The four blobs raise no change notification. ExportDXF reads PicDraft1, PicDraft2 or
        /// PartShape depending on the view, while PicDetail is only loaded and replaced here.
        /// </summary>
        [DBFieldBLOB]
        public byte[] PicDetail { get; set; }
        [DBFieldBLOB]
        public byte[] PicDraft1 { get; set; }
        [DBFieldBLOB]
        public byte[] PicDraft2 { get; set; }
        [DBFieldBLOB]
        public byte[] PartShape { get; set; }

        /// <summary>
        /// Every coordinate below follows the same pattern: a public float that notifies on change,
        /// backed by a private auto-property. The Ref1/Size1 set feeds MetafileGeometry1 and the
        /// Ref2/Size2 set feeds MetafileGeometry2.
        /// </summary>
        [DBFieldFloat]
        public float Ref1X { get { return _Ref1X; } set { if (value != _Ref1X) { _Ref1X = value; OnPropertyChanged("Ref1X"); } } }
        float _Ref1X { get; set; }
        [DBFieldFloat]
        public float Ref1Z { get { return _Ref1Z; } set { if (value != _Ref1Z) { _Ref1Z = value; OnPropertyChanged("Ref1Z"); } } }
        float _Ref1Z { get; set; }
        [DBFieldFloat]
        public float Size1X { get { return _Size1X; } set { if (value != _Size1X) { _Size1X = value; OnPropertyChanged("Size1X"); } } }
        float _Size1X { get; set; }
        [DBFieldFloat]
        public float Size1Z { get { return _Size1Z; } set { if (value != _Size1Z) { _Size1Z = value; OnPropertyChanged("Size1Z"); } } }
        float _Size1Z { get; set; }
        [DBFieldFloat]
        public float Ref2X { get { return _Ref2X; } set { if (value != _Ref2X) { _Ref2X = value; OnPropertyChanged("Ref2X"); } } }
        float _Ref2X { get; set; }
        [DBFieldFloat]
        public float Ref2Z { get { return _Ref2Z; } set { if (value != _Ref2Z) { _Ref2Z = value; OnPropertyChanged("Ref2Z"); } } }
        float _Ref2Z { get; set; }
        [DBFieldFloat]
        public float Size2X { get { return _Size2X; } set { if (value != _Size2X) { _Size2X = value; OnPropertyChanged("Size2X"); } } }
        float _Size2X { get; set; }
        [DBFieldFloat]
        public float Size2Z { get { return _Size2Z; } set { if (value != _Size2Z) { _Size2Z = value; OnPropertyChanged("Size2Z"); } } }
        float _Size2Z { get; set; }          

        /// <summary>
        /// RefLength1 and RefLength2 are loaded and replaced together with the other floats, but
        /// neither geometry adapter exposes them.
        /// </summary>
        [DBFieldFloat]
        public float RefLength1 { get { return _RefLength1; } set { if (value != _RefLength1) { _RefLength1 = value; OnPropertyChanged("RefLength1"); } } }
        float _RefLength1 { get; set; }
        [DBFieldFloat]
        public float RefLength2 { get { return _RefLength2; } set { if (value != _RefLength2) { _RefLength2 = value; OnPropertyChanged("RefLength2"); } } }
        float _RefLength2 { get; set; } 

        /// <summary>
        /// Created on first read and then cached. The setter can replace it, and assigning null
        /// makes the next read build a fresh adapter over this entity.
        /// </summary>
        private PartPicMetafileGeometry _MetafileGeometry1;
        public PartPicMetafileGeometry MetafileGeometry1
        {
            get
            {
                if (_MetafileGeometry1 == null)
                {
                    _MetafileGeometry1 = new PartPicMetafileGeometry(this);
                }
                return _MetafileGeometry1;
            }
            set
            {
                _MetafileGeometry1 = value;
            }
        }
        private PartPicMetafileGeometry2 _MetafileGeometry2;
        public PartPicMetafileGeometry2 MetafileGeometry2
        {
            get
            {
                if (_MetafileGeometry2 == null)
                {
                    _MetafileGeometry2 = new PartPicMetafileGeometry2(this);
                }
                return _MetafileGeometry2;
            }
            set
            {
                _MetafileGeometry2 = value;
            }
        }
        public PartPic(WTDataProvider wtdp)
            : base(wtdp)
        {
        }
        public PartPic(WTDataProvider wtdp, int id)
            : base(wtdp, id)
        {
        }

        public override string ToString()
        {
            return string.Format("{0}, MDate={1}'", base.ToString(), this.MDate);
        }

        /// <summary>
        /// Chooses the export path. The PartShape view always goes to the export folder as Name1
        /// plus "-Shape.dxf". Other views use DXFFullFileName when it is not empty, otherwise Name1
        /// plus ".dxf" in the export folder. Example: Name1 "P12" with an empty file name gives
        /// Export/P12.dxf.
        /// </summary>
        public string GetDXFExportDefaultFilename(DXFViewConfig dvc)
        {
            if (DXFViewConfig.PartShape == dvc)
                return Path.Combine(WTDataPaths.Export, Name1) + "-Shape.dxf";

            if (DXFFullFileName != "")
                return DXFFullFileName;
            else
                return Path.Combine(WTDataPaths.Export, Name1) + ".dxf";
        }
        /// <summary>
        /// Besides the new keys set by the base, stamps the modification date with the current
        /// local time.
        /// </summary>
        public override void SetNewKeys(short? masterOwnerNr)
        {
            base.SetNewKeys(masterOwnerNr);
            MDate = DateTime.Now;
        }

        /// <summary>
        /// Converts PartPic blob data into DXF file.
        /// Blob data are in WTComp.dml format, that must be converted into DXF for Dorriria.
        /// </summary>
        /// <param name="dxfFile"></param>
        public void ExportDXF(string dxfFile, DXFViewConfig dvc)
        {
            // Uses WTComp.xml from the global configuration directory as the converter
            // configuration.
            ExportDXF(dxfFile, Path.Combine(WTIO.GlobalConfigDirectory, "WTComp.xml"), dvc);
        }
        /// <summary>
        /// Converts PartPic blob data into DXF file.
        /// Blob data are in WTComp.dml format, that must be converted into DXF for Dorriria.
        /// The DXF conversion uses the metafile geometry information, which must be provided as parameter.
        /// </summary>
        /// <param name="dxfFile">File name for Dorriria DXF</param>
        /// <param name="wtCompXMLCfgLocation">File location for WTComp XML</param>
        public void ExportDXF(string dxfFile, string wtCompXMLCfgLocation, DXFViewConfig dvc)
        {
            // The defaults match the PicDraft1 view: the DXF1 view type and the PicDraft1 blob.
            // The switch overrides them only for PartShape and PicDraft2.
            WTCompViewType wtCompViewType = WTCompViewType.DXF1;
            byte[] picData = PicDraft1;
            // Only PicDraft2 uses the second coordinate set; PartShape and every other view keep
            // the first.
            IMetafileGeometry metafileGeometry = DXFViewConfig.PicDraft2 == dvc ? (IMetafileGeometry)MetafileGeometry2 : (IMetafileGeometry)MetafileGeometry1;
            switch (dvc)
            {
                case DXFViewConfig.PartShape:
                    wtCompViewType = WTCompViewType.PartShape;
                    picData = PartShape;
                    break;
                case DXFViewConfig.PicDraft2:
                    wtCompViewType = WTCompViewType.DXF2;
                    picData = PicDraft2;
                    break;
            }
            
            // The target folder must already exist. The method does not create it, and it throws
            // DirectoryNotFoundException before any conversion starts.
            if (Directory.Exists(Path.GetDirectoryName(dxfFile)) == false)
                throw new DirectoryNotFoundException(string.Format("ExportDXF: Directory is not found for {0}", dxfFile));

            // The converter is configured for the view and geometry, given the blob bytes, and
            // then writes the file, in that order. Any exception from these steps is wrapped in a
            // WTEntityException that names the target file and keeps the original exception as the
            // inner one.
            try
            {
                WTComp wtComp = new WTComp();
                wtComp.set_config_by_view(wtCompViewType, metafileGeometry);
                wtComp.set_bin_data(picData);
                wtComp.write_dxf(dxfFile, wtCompXMLCfgLocation, metafileGeometry);
            }
            catch (Exception ex)
            {
                throw new WTEntityException(string.Format("An error has happened while exporting WTComp object PicDraft1 to DXF file {0}", dxfFile), ex);
            }
        }

        public void OpenDXF(DXFViewConfig dvc)
        {
            // Starts from the stored or default file name for this view.
            string strDXFFileName = GetDXFExportDefaultFilename(dvc);
            // If defined DXFFilename not existing, then search by default filename in export directory.
            if (strDXFFileName == "" || File.Exists(strDXFFileName) == false)
            {
                // Falls back to the same file name inside the export folder. If that file is
                // missing too, the DXF is exported there from the blob, so an existing export is
                // reused rather than regenerated. Example: a stored path ending in x.dxf that no
                // longer exists becomes Export/x.dxf.
                strDXFFileName = Path.Combine(WTDataPaths.Export, Path.GetFileName(strDXFFileName));
                if (File.Exists(strDXFFileName) == false)
                {
                    // Create DXF from Bindata then
                    try { ExportDXF(strDXFFileName, dvc); }
                    catch (Exception ex) { throw ex; }
                }
            }
            // Opens whichever file was found or created.
            GenericAppLauncher dxfAppLauncher = new GenericAppLauncher(strDXFFileName);
            dxfAppLauncher.LaunchApp();
        }

        /// <summary>
        /// Reads from the first row of the dataset's default table, so that table must hold at
        /// least one row.
        /// </summary>
        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            FillDataFromWTDataSet(wtds.GetDefaultTable().Rows[0]);
        }

        /// <summary>
        /// Runs the base fill first for the names and inherited fields, then reads the file name,
        /// the date, the blobs and the floats.
        /// </summary>
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            base.FillDataFromWTDataSet(dr);
            DXFFullFileName = WTDataProvider.GetFieldValueAsString(dr, "DXFFullFileName");
            MDate = WTDataProvider.GetFieldValueAsDateTime(dr, "MDate");
            PicDetail = WTDataProvider.GetFieldValueAsByteArray(dr, "PicDetail");
            PicDraft1 = WTDataProvider.GetFieldValueAsByteArray(dr, "PicDraft1");
            PicDraft2 = WTDataProvider.GetFieldValueAsByteArray(dr, "PicDraft2");
            PartShape = WTDataProvider.GetFieldValueAsByteArray(dr, "PartShape");
            // Each float is rounded to five decimal places before conversion to single precision,
            // so a stored 12.3456789 loads as 12.34568.
            Ref1X = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Ref1X"), 5));
            Ref1Z = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Ref1Z"), 5));
            RefLength1 = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "RefLength1"), 5));
            RefLength2 = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "RefLength2"), 5));
            Size1X = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Size1X"), 5));
            Size1Z = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Size1Z"), 5));
            Ref2X = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Ref2X"), 5));
            Ref2Z = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Ref2Z"), 5));
            Size2X = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Size2X"), 5));
            Size2Z = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Size2Z"), 5));
            // OName is taken from the owner object, not from the row.
            OName = owner.OName;     // OName inside Part is updated from the Owner table.
        }


        /// <summary>
        /// Builds a new PartPic for the given provider and key and does not reuse this instance's
        /// data.
        /// </summary>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            // The new instance uses the given data provider.
            return new PartPic(wtdp, keyvalue);
        }

        /// <summary>
        /// Loads a catalog row through the same path as a database row, including the base fields
        /// and the owner name.
        /// </summary>
        public void FillDataFromCatalog(DataRow dr)
        {
            this.FillDataFromWTDataSet(dr);
        }

        /// <summary>
        /// Unlike FillDataFromCatalog, skips the base fill and the owner name, and overwrites only
        /// the names, file name, date, blobs and floats. It uses the same five-decimal rounding.
        /// </summary>
        public void ReplaceDataFromCatalog(DataRow dr)
        {
            Name1 = WTDataProvider.GetFieldValueAsString(dr, "Name1");
            Name2 = WTDataProvider.GetFieldValueAsString(dr, "Name2");
            DXFFullFileName = WTDataProvider.GetFieldValueAsString(dr, "DXFFullFileName");
            MDate = WTDataProvider.GetFieldValueAsDateTime(dr, "MDate");
            PicDetail = WTDataProvider.GetFieldValueAsByteArray(dr, "PicDetail");
            PicDraft1 = WTDataProvider.GetFieldValueAsByteArray(dr, "PicDraft1");
            PicDraft2 = WTDataProvider.GetFieldValueAsByteArray(dr, "PicDraft2");
            PartShape = WTDataProvider.GetFieldValueAsByteArray(dr, "PartShape");
            Ref1X = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Ref1X"), 5));
            Ref1Z = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Ref1Z"), 5));
            RefLength1 = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "RefLength1"), 5));
            RefLength2 = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "RefLength2"), 5));
            Size1X = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Size1X"), 5));
            Size1Z = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Size1Z"), 5));
            Ref2X = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Ref2X"), 5));
            Ref2Z = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Ref2Z"), 5));
            Size2X = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Size2X"), 5));
            Size2Z = Convert.ToSingle(Math.Round(WTDataProvider.GetFieldValueAsFloat(dr, "Size2Z"), 5));
        }

        /// <summary>
        /// Imposta la data di aggiornamento per ogni Disegno del Catalogo 
        /// </summary>
        /// <param name="ownerNr">Nr del Catalogo</param>
        public static int UpdateMDateForOwnerPartPics(DateTime? mDate, int ownerNr)
        {
            // Sets the same date on every PartPic of one owner and returns the number of affected
            // rows.
            string qry = "UPDATE PartPics SET MDate=@MDate WHERE OwnerNr=@OwnerNr;";

            // The command is built by the provider obtained from WTDataBound, but it is executed
            // on the default instance.
            WTDataProvider wtdp = WTDataProvider.GetDefaultInstance();
            WTDataProvider dbp = WTDataBound.GetWTDataProvider();
            return wtdp.ExecuteNonQuery(dbp.GetCommand(qry, new string[] { "@MDate", "@OwnerNr" }, new object[] { mDate, ownerNr }));
        }

        /// <summary>
        /// Chiama la funzione della classe base e notifica il suo aggiornamento.
        /// </summary>
        /// <returns></returns>
        public override int DBUpdate()
        {
            // Notifies the change observer only when the base update reports at least one affected
            // row.
            int rv = base.DBUpdate();
            if (rv > 0)
            {
                WTEntityChangeObserver.GetInstance().NotifyPartPicChanged(this, this.Nr);
            }
            return rv;
        }
        public bool HasUserShape()
        {
            // Asks the database, not the in-memory blob, for this ID with a null PartShape. No
            // matching row makes the method return true, which happens when the stored PartShape
            // is set or when no row has this ID.
            string sql = $"SELECT ID FROM PartPics WHERE ID = {ID} AND PartShape IS NULL";
            using (WTDataSet wtds = WTDP.OpenDataset(sql))
                return WTDataProvider.GetTable(wtds).Rows.Count == 0;
        }

        /// <summary>
        /// Gets a list of part IDs which are using a specific PartPic ID.
        /// </summary>
        /// <param name="partPicId">The PartPic ID which is to be checked for.</param>
        /// <returns></returns>
        public static IEnumerable<int> UsedInParts(int? partPicId)
        {
            // A null ID returns an empty list without running a query.
            if (!partPicId.HasValue)
                return new List<int>();
            
            // The placeholder is passed to OpenDataTable together with the ID.
            string sqlcommand = "SELECT ID FROM Parts WHERE PartPicID={0}";

            WTDataProvider wtdp = WTDataProvider.GetDefaultInstance();
            var parts = wtdp.OpenDataTable(sqlcommand, partPicId).AsEnumerable();
            // The projection is evaluated lazily over the loaded rows, and each row's ID is read
            // as an int.
            return parts.Select<DataRow, int>(dr => dr.Field<int>("ID"));
        }
    } //class PartPic

    /// <summary>
    /// Lists all pictures as PartPicBase items, using the same joined query as
    /// PartPicBase.GetSelectAllQuery.
    /// </summary>
    public class AllPartPics : WTDataBoundList<PartPicBase>
    {
        public AllPartPics(WTDataProvider wtdp)
            : base(wtdp)
        {
        }


        protected override string GetQuery()
        {
            return "SELECT PartPics.ID, PartPics.Name1, PartPics.Name2, PartPics.Nr As Nr, Owner.Nr AS OwnerNr, Owner.OName AS OName" +
                " FROM Owner INNER JOIN PartPics ON Owner.Nr = PartPics.OwnerNr ORDER BY Name1, Name2;";
        }

        /// <summary>
        /// Return PartPic matching the ID.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PartPicBase GetItemByID(int id)
        {
            // Linear scan that returns the first item with a matching ID, or null when none
            // matches.
            foreach (var item in this)
            {
                if (item.ID == id)
                    return item;
            }
            return null;
        }

    } // AllPartPics
}
