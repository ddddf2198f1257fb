/*
 * Holds one row of the CutData table, recomputes dependent values when one field is edited, and
 * loads lists of such rows per tool or per part. CutData stores the fields and lazily loads the
 * Material and MatClass that its numbers point to. When Metric changes, it rescales the stored
 * values. Calc maps an edited field name to the private Calc_ steps, whose order matters because F
 * uses S. CutData10 adds TypeOfCut. The Tool and Part subclasses differ only in which TempSettings
 * slot StoreActiveCutDataNrPT writes, and each list class picks its query by ToolNr or PartId and
 * creates the matching item type.
 */
using System;
using System.Collections.Generic;

using GalviDex.Base;
using System.Reflection;

namespace GalviDex.ZendaVia.WTEntities
{
    // ######## CutData ########

	[DBTable("CutData", KeyName = "Nr")]
    public class CutData : WTEntity
    {
        /// <summary>
        /// A single logger shared by all instances, typed by the declaring class.
        /// </summary>
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// The name under which grid edits of S reach Calc; it matches the SAsSingle property.
        /// </summary>
        public const string S_DataMemberName = "SAsSingle";

        private int _Teeth;
        private Boolean _Metric;
        /// <summary>
        /// A plain public field that is not database-bound and is not read by the fill methods; the
        /// Teeth setter reads it, so it must be set before Teeth for its rule to apply.
        /// </summary>
        public int MaskNr;
        private int? _MaterialNr;
        /// <summary>
        /// Cache for the Material getter, which replaces it when MaterialNr no longer matches its
        /// Nr.
        /// </summary>
        private Material _Material;
        private long _MatClassNr;
        private MatClass _MatClass;
        protected int _CoolentType;
        private CoolentType _CoolentTypeInstance;
        private int? _ToolNr;
        private int? _PartId;

        [DBFieldFloat]
        public float Vc { get; set; }

        [DBFieldFloat]
        public float ap { get; set; }

        [DBFieldFloat]
        public float ae { get; set; }

        [DBFieldFloat]
        public float DM { get; set; }

        [DBFieldFloat]
        public float fz { get; set; }

        /// <summary>
        /// Derived rather than stored: the reciprocal of fz, so fz = 0.25 gives 4; an fz of zero or
        /// below gives 0 instead of dividing.
        /// </summary>
        public float Threads
        {
            get
            {
                if (fz > 0)
                    return 1.0f / fz;
                else
                    return 0;
            }
        }

        [DBFieldFloat(DBFieldName = "[Time]")]
        public float Time { get; set; }

        [DBFieldFloat]
        public float P { get; set; }

        [DBFieldFloat]
        public float F { get; set; }

        [DBFieldFloat]
        public float L { get; set; }

        [DBFieldFloat]
        public float tc { get; set; }

        /// <summary>
        /// The setter clamps the value: anything at or below 0 becomes 1, and when MaskNr is 5, 6
        /// or 7 the stored value is 1 whatever was given, so 4 with MaskNr 6 stores 1.
        /// </summary>
        [DBFieldInt]
        public int Teeth
        {
            get
            { return _Teeth; }
            set
            {
                _Teeth = value;
                if (value <= 0)
                    _Teeth = 1;
                if (MaskNr == 5 | MaskNr == 6 | MaskNr == 7)
                    _Teeth = 1;
            }
        }

        [DBFieldInt]
        public int S { get; set; }

        /// <summary>
        /// Every databound data member needs not only Setter/Getter but also data type bound field name for extractong from WTDataSet. Since CT Grid Control can handle Double values only we create this alias for S. Automatic extractig doesn't work so we need to override DataBound class method FillFromWTDataSet.
        /// </summary>
        public float SAsSingle
        {
            get { return S; }
            // Convert.ToInt32 rounds to the nearest integer and sends halves to the even value, so
            // 2.5 stores 2 and 3.5 stores 4.
            set { S = Convert.ToInt32(value); }
        }

        /// <summary>
        /// The setter does nothing when the value is unchanged. Otherwise it stores the flag and
        /// then rescales the current ap, ae, DM, F, fz, Vc and L through CalcInchMetricValues, so
        /// any assignment that flips the flag changes those values.
        /// </summary>
        [DBFieldBool]
        public Boolean Metric
        {
            get
            {
                return _Metric;
            }
            set
            {
                if (_Metric != value)
                {
                    log.Debug("Changing Metric value and recalculating all CutData accordingly");
                    _Metric = value;
                    CalcInchMetricValues();
                }
            }
        }

        /// <summary>
        /// Reads and writes the same flag as Metric, so setting Inch runs the same rescaling.
        /// </summary>
        public Boolean Inch
        {
            get
            {
                return Metric;
            }
            set
            {
                Metric = value;
            }
        }

        [DBFieldString]
        public string Rem { get; set; }

        #region DMC
        /// <summary>
        /// Dimension class (HM500, HM713 ...)
        /// </summary>
        public string DMC
        {
            // Returns "" when there is no MatClass; reading this property may load MatClass
            // through the data provider.
            get
            {
                if (MatClass != null)
                    return MatClass.DMC;
                else
                    return "";
            }
            // Writes through to the MatClass instance only; when there is none, the value is
            // dropped.
            set
            {
                if (MatClass != null)
                    MatClass.DMC = value;
            }
        }
        #endregion

        #region MatNorm1

        /// <summary>
        /// Takes the member name from the user setting MaterialField1 and falls back to "StNr" when
        /// that setting is null or empty.
        /// </summary>
        public string GetMatNorm1Name()
        {
            if (string.IsNullOrEmpty(AppUserSettings.GetInstance().MaterialField1))
                return "StNr";
            else
                return AppUserSettings.GetInstance().MaterialField1;
        }

        public string MatNorm1
        {
            // Looks up the member named by GetMatNorm1Name on Material by name and returns its
            // text form, or "" when there is no Material.
            get
            {
                if (Material != null)
                    return Material.GetFieldOrPropertyValueByName(GetMatNorm1Name()).ToString();
                else
                    return "";
            }
            set
            {
                if (Material != null)
                    Material.SetFieldOrPropertyValueByName(GetMatNorm1Name(), value);
            }
        }
        #endregion

        #region StNr

        public string StNr
        {
            get
            {
                if (Material != null)
                    return Material.StNr;
                else
                    return "";
            }
            set
            {
                if (Material != null)
                    Material.StNr = value;
            }
        }
        #endregion


        [DBFieldInt(DefaultValue = null)]
        public int? MaterialNr
        {
            get
            {
                return _MaterialNr;
            }
            set
            {
                _MaterialNr = value;
            }
        }
        /// <summary>
        /// A read-only lazy loader. It returns null when MaterialNr has no value. When no instance
        /// is cached or the cached Nr differs, it builds and fills a new Material; for example,
        /// changing MaterialNr from 3 to 5 makes the next read load material 5. Otherwise it
        /// returns the cached instance.
        /// </summary>
        public Material Material
        {
            get
            {
                if (!MaterialNr.HasValue)
                {
                    _Material = null;
                }
                else if (_Material == null || MaterialNr != _Material.Nr)
                {
                    _Material = new Material(this.WTDP, Convert.ToInt64(MaterialNr));
                    _Material.FillData(false);
                }
                return _Material;
            }
        }


        [DBFieldLong]
        public long MatClassNr
        {
            get { return _MatClassNr; }
            set { _MatClassNr = value; }
        }


        /// <summary>
        /// Follows the same lazy pattern as Material, with a MatClassNr of 0 meaning no class.
        /// </summary>
        public MatClass MatClass
        {
            get
            {
                if (MatClassNr == 0)
                {
                    _MatClass = null;
                }
                else if (_MatClass == null || MatClassNr != _MatClass.Nr)
                {
                    _MatClass = new MatClass(this.WTDP, MatClassNr);
                    _MatClass.FillData(false);
                }
                return _MatClass;
            }
        }

        /// <summary>
        /// MatClass takes priority over Material, and "" is returned when neither exists; the
        /// setter discards any value assigned.
        /// </summary>
        public string MatDescription
        {
            get
            {
                if (MatClass != null)
                    return MatClass.Description;
                else if (Material != null)
                    return Material.Description;
                else
                    return "";
            }
            set { }
        }

        /// <summary>
        /// Uses the same precedence as MatDescription, and its setter also discards values.
        /// </summary>
        public string MatQuality
        {
            get
            {
                if (MatClass != null)
                    return MatClass.Quality;
                else if (Material != null)
                    return Material.Quality;
                else
                    return "";
            }
            set { }
        }

        /// <summary>
        /// CoolentType for this CutData
        /// </summary>
        [DBFieldInt]
        public int CoolentType
        {
            get { return _CoolentType; }
            // Unlike Material, the instance is loaded eagerly at set time: 0 clears it, and any
            // other value builds and fills a CoolentType only when none is cached or its Nr
            // differs.
            set
            {
                _CoolentType = value;
                if (_CoolentType == 0)
                {
                    _CoolentTypeInstance = null;
                }
                else if (_CoolentTypeInstance == null || _CoolentType != _CoolentTypeInstance.Nr)
                {
                    _CoolentTypeInstance = new CoolentType(this.WTDP, _CoolentType);
                    _CoolentTypeInstance.FillData(false);
                }
            }
        }
        protected CoolentType CoolentTypeInstance
        {
            get { return _CoolentTypeInstance; }
        }

        /// <summary>
        /// CoolentType name as String for this CuttData. Read-only access.
        /// </summary>
        public string CoolentTypeName
        {
            get
            {
                // Shows "-" when no CoolentType instance is held, which includes every time the
                // number is 0.
                if (CoolentTypeInstance == null)
                    return "-";
                else
                    return CoolentTypeInstance.CoolentName;
            }
        }



        [DBFieldInt(DefaultValue = null)]
        public int? ToolNr
        {
            get
            {
                return _ToolNr;
            }
            // A value of 0 is stored as null, so a reader that yields 0 for this column leaves
            // ToolNr null.
            set
            {
                if (value == 0)
                {
                    _ToolNr = null;
                }
                else
                {
                    _ToolNr = value;
                }
            }
        }

        [DBFieldInt(DefaultValue = null)]
        public int? PartId
        {
            get
            {
                return _PartId;
            }
            // Applies the same 0-to-null rule as ToolNr.
            set
            {
                if (value == 0)
                {
                    _PartId = null;
                }
                else
                {
                    _PartId = value;
                }
            }
        }


        #region Constructors
        public CutData()
            : base()
        { }

        public CutData(WTDataProvider wtdp)
            : base(wtdp)
        { }
        public CutData(WTDataProvider wtdp, long nr)
            : base(wtdp, nr)
        { }
        #endregion

        public override string ToString()
        {
            var sDesc = string.Format("{0} instance: Nr={1}, Rem={2}, Teeth={3}, Metric={4}"
                    + ", MaterialNr={5}, MatClassNr={6}, ToolNr={7}, PartID={8}"
                    + ", CoolentTypeName='{9}'"
                    , this.GetType().Name, Nr, Rem, Teeth, Metric, MaterialNr, MatClassNr, ToolNr, PartId, CoolentTypeName);
            return sDesc;
        }



        /// <summary>
        /// Metric is set first so that the rescaling its setter may trigger acts on the previous
        /// values, which the following lines overwrite; the loaded values are therefore never
        /// converted. Teeth's clamp uses whatever MaskNr holds at this point.
        /// </summary>
        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            Metric = wtds.GetFieldValueAsBool("Metric");

            Vc = wtds.GetFieldValueAsFloat("Vc");
            ap = wtds.GetFieldValueAsFloat("ap");
            ae = wtds.GetFieldValueAsFloat("ae");
            Teeth = wtds.GetFieldValueAsInt("Teeth");
            DM = wtds.GetFieldValueAsFloat("DM");
            fz = wtds.GetFieldValueAsFloat("fz");
            Time = wtds.GetFieldValueAsFloat("Time");
            P = wtds.GetFieldValueAsFloat("P");
            S = wtds.GetFieldValueAsInt("S");
            F = wtds.GetFieldValueAsFloat("F");
            L = wtds.GetFieldValueAsFloat("L");
            tc = wtds.GetFieldValueAsFloat("tc");
            Rem = wtds.GetFieldValueAsString("Rem");

            // MaterialNr is read through GetFieldValueAsNullableInt on row 0 of the default table,
            // rather than through the WTDataSet helpers, so this line needs that table to have at
            // least one row.
            MaterialNr = WTDataProvider.GetFieldValueAsNullableInt(wtds.GetDefaultTable().Rows[0], "MaterialNr");
            MatClassNr = wtds.GetFieldValueAsLong("MatClassNr");
            PartId = (wtds.GetFieldValueAsInt("PartId"));
            ToolNr = (wtds.GetFieldValueAsInt("ToolNr"));
            CoolentType = wtds.GetFieldValueAsInt("CoolentType");
        }





        /// <summary>
        /// The row-based counterpart, which also reads Nr; it follows the same field order and the
        /// same Metric-first rule as the WTDataSet overload.
        /// </summary>
        public override void FillDataFromWTDataSet(System.Data.DataRow dr)
        {
            Metric = WTDataProvider.GetFieldValueAsBool(dr, "Metric");
            Nr = WTDataProvider.GetFieldValueAsLong(dr, "Nr");

            Vc = WTDataProvider.GetFieldValueAsFloat(dr, "Vc");
            ap = WTDataProvider.GetFieldValueAsFloat(dr, "ap");
            ae = WTDataProvider.GetFieldValueAsFloat(dr, "ae");
            Teeth = WTDataProvider.GetFieldValueAsInt(dr, "Teeth");
            DM = WTDataProvider.GetFieldValueAsFloat(dr, "DM");
            fz = WTDataProvider.GetFieldValueAsFloat(dr, "fz");
            Time = WTDataProvider.GetFieldValueAsFloat(dr, "Time");
            P = WTDataProvider.GetFieldValueAsFloat(dr, "P");
            S = WTDataProvider.GetFieldValueAsInt(dr, "S");
            F = WTDataProvider.GetFieldValueAsFloat(dr, "F");
            L = WTDataProvider.GetFieldValueAsFloat(dr, "L");
            tc = WTDataProvider.GetFieldValueAsFloat(dr, "tc");
            Rem = WTDataProvider.GetFieldValueAsString(dr, "Rem");

            MaterialNr = WTDataProvider.GetFieldValueAsNullableInt(dr, "MaterialNr");
            MatClassNr = WTDataProvider.GetFieldValueAsLong(dr, "MatClassNr");
            PartId = (WTDataProvider.GetFieldValueAsInt(dr, "PartId"));
            ToolNr = (WTDataProvider.GetFieldValueAsInt(dr, "ToolNr"));
            CoolentType = WTDataProvider.GetFieldValueAsInt(dr, "CoolentType");
        }








        #region ============ C a l c ============

        /// <summary>
        /// Runs the recalculation chain for the field just edited; unknown names do nothing. Any
        /// exception is rethrown as a CalculationException that carries the original message and
        /// the inner exception. For example, editing DM with Vc = 100, DM = 10, fz = 0.1, Teeth = 4
        /// and Metric false gives S = 3183 and then F = 1273.2.
        /// </summary>
        public void Calc(string fieldName)
        {
            try
            {
                log.Info($"Changed: {fieldName}");
                switch (fieldName)
                {
                    case "L":
                        Calc_tc();
                        break;
                    case "DM":
                        // S must be computed before F because Calc_F multiplies by the new S.
                        Calc_S();
                        Calc_F();
                        break;
                    case "Teeth":
                        Calc_F();
                        break;
                    case "Vc":
                        Calc_S();
                        Calc_F();
                        break;
                    case "fz":
                        Calc_S();
                        Calc_F();
                        break;
                    // Edits of S arrive under this name; S is now the input, so Vc and fz are
                    // derived back from it.
                    case S_DataMemberName:
                        Calc_Vc();
                        Calc_fz();
                        break;
                    case "F":
                        Calc_fz();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new CalculationException("Calculation failed.\n" + ex.Message, ex);
            }
        }

        private bool AreCalculationsAllowed()
        {
            return true;
        }

        /// <summary>
        /// Value of TC depends on F
        /// </summary>
        private void Calc_tc()
        {
            log.Info("Calculating tc");
            // Computes tc = L * 60 / F, so L = 300 and F = 600 give 30; an F of 0 or below sets tc
            // to 0 instead of dividing.
            if (F > 0)
            { tc = L * 60 / F; }
            else
            {
                tc = 0;
                log.Info("              ...skipped (F == 0)");
            }
        }


        private void Calc_S()
        {
            log.Info("Calculating S");
            if (DM > 0)
            {
                // Computes S = Vc * coefficient / (π * DM), rounded by Convert.ToInt32; Vc = 100,
                // DM = 10 and a coefficient of 1000 give 3183.1, which is stored as 3183. A DM of
                // 0 or below sets S to 0.
                S = Convert.ToInt32(Vc * GetRotationCoeff() / (Math.PI * DM));
            }
            else
            {
                S = 0;
                log.Info("             ...skipped (DM == 0)");
            }
        }

        private void Calc_F()
        {
            log.Info("Calculating F");
            // There is no guard here: an S or fz of 0 makes F 0, and 0.1 × 4 × 3183 gives 1273.2.
            F = fz * Teeth * S;
        }

        private void Calc_Vc()
        {
            log.Info("Calculating Vc");
            // The inverse of Calc_S: DM = 10, S = 3183 and a coefficient of 1000 give Vc ≈ 99.997,
            // because S was rounded to an integer.
            Vc = (float)(Math.PI * DM * S / GetRotationCoeff());
        }

        private void Calc_fz()
        {
            log.Info("Calculating fz");
            // Teeth * S is an int product and the division happens in float, so F = 1273.2, Teeth
            // = 4 and S = 3183 give fz ≈ 0.1.
            if (Teeth > 0 && S > 0)
            {
                fz = F / (Teeth * S);
            }
            else
            {
                fz = 0;
                log.Info("               ...skipped (Teeth or S == 0)");
            }
        }

        /// <summary>
        /// Sets DM and Teeth, with Teeth still clamped by its setter, then reruns S and F directly,
        /// without Calc's logging of the field name and without its CalculationException wrapping.
        /// </summary>
        public void Set_DM_Z(float dmc, int z)
        {
            DM = dmc;
            Teeth = z;
            Calc_S();
            Calc_F();
        }

        #endregion




        #region ============ METRIC/INCH ============



        /// <summary>
        /// Returns the negation of Metric; GetRotationCoeff and CalcInchMetricValues branch on this
        /// result rather than on Metric itself.
        /// </summary>
        public Boolean IsMetric()
        {
            return !Metric;
        }




        /// <summary>
        /// Applies Metric/Inch switch to all doubles so they fit the base "mode".
        /// </summary>
        private void CalcInchMetricValues()
        {
            try
            {
                // Runs after Metric has changed. When Metric is now false, ap, ae, DM, F and fz
                // are multiplied by 25.4, Vc is divided by 3.28084 and L is multiplied by 3.28084;
                // when it is true, the reverse applies, so ap = 10 becomes about 0.3937. S, Teeth,
                // tc, Time and P keep their values.
                if (IsMetric() == true)
                {
                    ap = ap * 25.4f;
                    ae = ae * 25.4f;
                    DM = DM * 25.4f;
                    F = F * 25.4f;
                    fz = fz * 25.4f;
                    Vc = Vc / 3.28084f;
                    L = L * 3.28084f;
                }
                else
                {
                    ap = ap / 25.4f;
                    ae = ae / 25.4f;
                    DM = DM / 25.4f;
                    F = F / 25.4f;
                    fz = fz / 25.4f;
                    Vc = Vc * 3.28084f;
                    L = L / 3.28084f;
                }
            }
            catch (Exception ex)
            {
                log.Error("An error while applying Metric/Inch mode has occured", ex);
                throw new CalculationException("An error while applying Metric/Inch mode has occured", ex);
            }
        }

        private int GetRotationCoeff()
        {
            // The coefficient is 12 when Metric is true and 1000 when it is false, so the same Vc
            // and DM give a different S depending on the flag.
            if (!IsMetric())
            {
                return 12;
            }
            else
            {
                return 1000;
            }
        }
        #endregion

        /// <summary>
        /// The base class always throws here; each subclass overrides this method to write NrAsInt
        /// into either the T or the P slot of TempSettings.
        /// </summary>
        public virtual void StoreActiveCutDataNrPT()
        {
            throw new NotImplementedException("CutData.StoreActiveCutDataNrPT() must not ever be called");
        }

        public void FillFromCutter(Cutter cutter)
        {
            // Metric is copied first so that any rescaling it triggers runs before the cutter's
            // values arrive and leaves them unchanged; S and F are not recomputed here.
            Metric = cutter.NonMetric;
            DM = cutter.DMC;
            Teeth = cutter.Teeth;
            ap = cutter.ap;
            ae = cutter.ae;
            fz = cutter.fz;
        }

    }



    [DBTable("CutData", KeyName = "Nr")]
    public class CutData10 : CutData
    {
        protected int _TypeOfCut;
        private TypeOfCut _TypeOfCutInstance;

        [DBFieldInt]
        public int TypeOfCut
        {
            get { return _TypeOfCut; }
            // Unlike CoolentType, there is no zero case: any value, including 0, builds and fills
            // a TypeOfCut whenever none is cached or its Nr differs.
            set
            {
                _TypeOfCut = value;
                if (_TypeOfCutInstance == null || _TypeOfCut != _TypeOfCutInstance.Nr)
                {
                    _TypeOfCutInstance = new TypeOfCut(this.WTDP, _TypeOfCut);
                    _TypeOfCutInstance.FillData(false);
                }
            }
        }
        protected TypeOfCut TypeOfCutInstance
        {
            get { return _TypeOfCutInstance; }
        }

        /// <summary>
        /// TypeOfCut name as String for this CuttData. Read-only access.
        /// </summary>
        public string TypeOfCutName
        {
            get
            {
                if (TypeOfCutInstance == null)
                    return "";
                else
                    return TypeOfCutInstance.Name;
            }
        }



        public override void FillDataFromWTDataSet(System.Data.DataRow dr)
        {
            // The base fields load first, and TypeOfCut is read after them.
            base.FillDataFromWTDataSet(dr);
            TypeOfCut = WTDataProvider.GetFieldValueAsInt(dr, "TypeOfCut");
        }

        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            base.FillDataFromWTDataSet(wtds);
            TypeOfCut = wtds.GetFieldValueAsInt("TypeOfCut");
        }

        public override string ToString()
        {
            var sDesc = string.Format("{0} instance: Nr={1}, Rem={2}, Teeth={3}, Metric={4}" +
                ", MaterialNr={5}, MatClassNr={6}, ToolNr={7}, PartID={8}" +
                ", CoolentTypeName='{9}', TypeOfCutName='{10}'"
                    , this.GetType().Name, Nr, Rem, Teeth, Metric, MaterialNr, MatClassNr, ToolNr, PartId, CoolentTypeName, TypeOfCutName);
            return sDesc;
        }

        #region Constructors
        public CutData10()
            : base()
        { }
        public CutData10(WTDataProvider wtdp)
            : base(wtdp)
        { }
        public CutData10(WTDataProvider wtdp, long nr)
            : base(wtdp, nr)
        { }
        #endregion

        /// <summary>
        /// Writes the T slot; PartCutData10 overrides this method again to write the P slot
        /// instead.
        /// </summary>
        public override void StoreActiveCutDataNrPT()
        {
            var ts = TempSettings.GetInstance();
            ts.ActiveCutDataNrT = NrAsInt;
        }

    }






    /// <summary>
    /// Differs from CutData only in writing the P slot of TempSettings, where the tool variants
    /// write the T slot.
    /// </summary>
    public class PartCutData : CutData
    {
        #region Constructors
        public PartCutData(WTDataProvider wtdp) : base(wtdp)
        {
        }
        public PartCutData(WTDataProvider wtdp, long nr) : base(wtdp, nr)
        {
        }
        #endregion

        public override void StoreActiveCutDataNrPT()
        {
            var ts = TempSettings.GetInstance();
            ts.ActiveCutDataNrP = NrAsInt;
        }
    }



    public class PartCutData10 : CutData10
    {
        #region Constructors
        public PartCutData10(WTDataProvider wtdp) : base(wtdp)
        {
        }
        public PartCutData10(WTDataProvider wtdp, long nr) : base(wtdp, nr)
        {
        }
        #endregion

        public override void StoreActiveCutDataNrPT()
        {
            var ts = TempSettings.GetInstance();
            ts.ActiveCutDataNrP = NrAsInt;
        }
    }



    /// <summary>
    /// Keeps an in-memory list and the table in step. The constructor narrows the parent id with
    /// Convert.ToInt32, which throws OverflowException when the value does not fit in an int.
    /// </summary>
    public class CutDataList : ForeignEntitiesList<CutData>
    {
        public CutDataList(WTDataProvider wtdp, long toolPartId)
            : base(wtdp, Convert.ToInt32(toolPartId))
        {
        }

        #region ForeignEntitiesList<CutData> Members

        /// <summary>
        /// Adds the item to the list before inserting it, so if DBInsert throws, the item stays in
        /// the list.
        /// </summary>
        public override void DBAdd(CutData cutData)
        {
            this.Add(cutData);
            cutData.DBInsert();
        }

        /// <summary>
        /// Deletes the row first and removes the item from the list only after DBDelete returns.
        /// </summary>
        public override void DBRemove(CutData cutData)
        {
            cutData.DBDelete();
            this.Remove(cutData);
        }

        public override void DBRemoveAll()
        {
            // Clears the list before the delete runs, then removes every row whose key column, as
            // named by GetItemKeyName, equals ParentId, which is passed as a parameter.
            this.Clear();

            WTDP.ExecuteNonQuery(
                $"DELETE FROM CutData WHERE {GetItemKeyName()}=@{GetItemKeyName()}",
                new string[] { GetItemKeyName() }, new object[] { ParentId }
            );
        }

        #endregion

    }



    /// <summary>
    /// Works like CutDataList but for CutData10 items, and adds sorting.
    /// </summary>
    public class CutDataList10 : ForeignEntitiesList<CutData10>
    {
        public CutDataList10(WTDataProvider wtdp, long toolPartId)
            : base(wtdp, Convert.ToInt32(toolPartId))
        {
        }

        #region ForeignEntitiesList<CutData10> Members

        public override void DBAdd(CutData10 cutData)
        {
            this.Add(cutData);
            cutData.DBInsert();
        }

        public override void DBRemove(CutData10 cutData)
        {
            cutData.DBDelete();
            this.Remove(cutData);
        }

        public override void DBRemoveAll()
        {
            this.Clear();

            WTDP.ExecuteNonQuery(
                $"DELETE FROM CutData WHERE {GetItemKeyName()}=@{GetItemKeyName()}",
                new string[] { GetItemKeyName() }, new object[] { ParentId }
            );
        }

        public CutDataList10 GetSorted(Comparison<CutData10> comparison = null)
        {
            // When no comparison is given, CompareForSort is used; the list itself is sorted in
            // place and returned, not a copy.
            comparison = comparison ?? new Comparison<CutData10>(CompareForSort);
            this.Sort(comparison);
            return this;
        }

        public static int CompareForSort(CutData10 cd1, CutData10 cd2)
        {
            // Compares by DMC text, then ap, then ae, then Nr, and reading DMC may load each
            // item's MatClass. For example, with equal DMC, an item with ap = 2 sorts before one
            // with ap = 3.
            var r = cd1.DMC.CompareTo(cd2.DMC);
            if (r != 0)
                return r;
            r = cd1.ap.CompareTo(cd2.ap);
            if (r != 0)
                return r;
            r = cd1.ae.CompareTo(cd2.ae);
            if (r != 0)
                return r;
            r = cd1.Nr.CompareTo(cd2.Nr);
            if (r != 0)
                return r;


            return 0;
        }
        #endregion

    }






    public class ToolCutData : CutData
    {
        #region Constructors
        public ToolCutData(WTDataProvider wtdp) : base(wtdp)
        {
        }
        public ToolCutData(WTDataProvider wtdp, long nr) : base(wtdp, nr)
        {
        }
        #endregion

        public override void StoreActiveCutDataNrPT()
        {
            var ts = TempSettings.GetInstance();
            ts.ActiveCutDataNrT = NrAsInt;
        }
    }



    public class ToolCutData10 : CutData10
    {
        #region Constructors
        public ToolCutData10(WTDataProvider wtdp) : base(wtdp)
        {
        }
        public ToolCutData10(WTDataProvider wtdp, long nr) : base(wtdp, nr)
        {
        }
        #endregion

        public override void StoreActiveCutDataNrPT()
        {
            var ts = TempSettings.GetInstance();
            ts.ActiveCutDataNrT = NrAsInt;
        }
    }


    public class ToolCutDataList : CutDataList
    {
        public ToolCutDataList(WTDataProvider wtdp, long toolNr)
            : base(wtdp, toolNr)
        {
        }

        #region DBEntriesList<CutData> Members

        protected override string GetQuery()
        {
            // Selects the rows whose ToolNr equals ParentId; the number is written directly into
            // the SQL text.
            return "SELECT CutData.* FROM CutData WHERE (ToolNr=" + ParentId + ");";
        }

        public override CutData GetItemInstance()
        {
            // New items are ToolCutData with ToolNr preset to the parent, so an item created
            // through this list and then inserted belongs to that tool; a ParentId of 0 becomes
            // null through the ToolNr setter.
            var itemInstance = new ToolCutData(WTDP);
            itemInstance.ToolNr = ParentId;
            return itemInstance;
        }
        #endregion

    }


    public class ToolCutDataList10 : CutDataList10
    {
        public ToolCutDataList10(WTDataProvider wtdp, long toolNr)
            : base(wtdp, toolNr)
        {
        }

        #region DBEntriesList<CutData> Members

        protected override string GetQuery()
        {
            return "SELECT CutData.* FROM CutData WHERE (ToolNr=" + ParentId + ");";
        }

        public override CutData10 GetItemInstance()
        {
            // Does the same as ToolCutDataList but creates ToolCutData10 items.
            var itemInstance = new ToolCutData10(WTDP);
            itemInstance.ToolNr = ParentId;
            return itemInstance;
        }
        #endregion

    }





    public class PartCutDataList : CutDataList
    {
        public PartCutDataList(WTDataProvider wtdp, long partId)
            : base(wtdp, partId)
        {
        }
        #region DBEntriesList<CutData> Members

        protected override string GetQuery()
        {
            // Selects by PartId, with the number written into the SQL text.
            return $"SELECT CutData.* FROM CutData WHERE (PartId={ParentId});";
        }

        public override CutData GetItemInstance()
        {
            // New items are PartCutData with PartId preset to the parent; a ParentId of 0 becomes
            // null through the PartId setter.
            var itemInstance = new PartCutData(WTDP);
            itemInstance.PartId = ParentId;
            return itemInstance;
        }
        #endregion

    }




    public class PartCutDataList10 : CutDataList10
    {
        public PartCutDataList10(WTDataProvider wtdp, long partId)
            : base(wtdp, partId)
        {
        }
        #region DBEntriesList<CutData> Members

        protected override string GetQuery()
        {
            return $"SELECT CutData.* FROM CutData WHERE (PartId={ParentId});";
        }

        public override CutData10 GetItemInstance()
        {
            var itemInstance = new PartCutData10(WTDP);
            itemInstance.PartId = ParentId;
            return itemInstance;
        }
        #endregion

    }

    /// <summary>
    /// Thrown by Calc and by CalcInchMetricValues; the parameterless constructor uses the message
    /// "Calculation failed".
    /// </summary>
    public class CalculationException : Exception
    {
        public CalculationException()
            : base("Calculation failed")
        { }

        public CalculationException(string message)
            : base(message)
        { }

        public CalculationException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }

}
