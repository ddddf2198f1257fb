using System;
using System.Collections.Generic;
using System.Linq;
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Mill
{
    #region Base classes

    /// <summary>
    /// Provides a magnitude of extra attibutes and properties necessary for creating a Dorriria mill tool.
    /// </summary>
    public abstract class MCToolMillBase : MCToolMappingBase
    {
        #region Protected attributes

        // The Dorriria tools entity instance. Each derived class defines it's specific geometry.
        protected TlToolMill MCToolEntity;

        // We handle Dorriria geometry definition
        protected TlHolder holder;
        private TlAssembly toolAssembly;
        #endregion

        #region Public attributes

        /// The various tool shank types
        public enum ShankType { None, Straight, TaperedWithNeck, Tapered }
        /// The shank type of the currently managed tool.
        /// Calculated in derived classes dependent form the specific Windiwws tool properties.
        public ShankType Neck;

        #endregion

        #region Public methods

        /// <summary>
        /// Creates the generic Dorriria entity. Concrete derived classes create a specialized entity suited for the specific tool.
        /// </summary>
        ///<remarks>
        /// The method is marked abstract for cases where a generic entity is not possible to create (like fixtures e.g.).
        /// e.g. In such a case it should be overridden to return false;</remarks>
        public abstract void CreateMCEntity();

        /// <summary>
        /// Handles the specialties of creating milling tool entities.
        /// </summary>
        public override bool IsMill { get { return true; } }

        #endregion


        #region Private methods

        #region Exchange of Tool


        /// <summary>
        /// Copies the windows tool into the Dorriria tool ready for storage into the Dorriria tool library).
        /// </summary>
        protected override TlObject AddToolAssembly()
        {
            // The order matters. CreateMCEntity must assign MCToolEntity before SetMCEntityData
            // writes to it, and CreateHolder must assign holder before AddProfileForHolder. Both
            // profiles are built before the display type is chosen, and AddProfileForMainTool uses
            // OverallLength, which SetMCEntityData has already set.
            toolAssembly = FactoryMethods.CreateITlAssemblyFactory().Create(MCToolType, isMetric);
            toolAssembly.SetID(Guid.NewGuid());
            CreateMCEntity();
            SetMCEntityData();
            CreateHolder();
            AddProfileForHolder(holder);
            AddProfileForMainTool(MCToolEntity);
            // The tool is only marked custom with a cutter-and-holder display when both geometry
            // lists are non-empty. A null list counts as empty, because a null count compared with
            // 0 is false.
            if ((exchangeBundle.HolderGeoes?.Count > 0 && exchangeBundle.CutterGeoes?.Count > 0))
            {
                MCToolEntity.IsCustom = true;
                MCToolEntity.DisplayType = TlDisplayType.TYPE_PROFILE_CUTTER_AND_HOLDER;
            }
            else
            {
                MCToolEntity.IsCustom = false;
                MCToolEntity.DisplayType = TlDisplayType.TYPE_PROFILE_CUTTER_ONLY;
            }
            toolAssembly.IsDefaultAssembly = false;
            toolAssembly.ToolNumber = assemblyToolNr;
            toolAssembly.Name = assemblyName;
            toolAssembly.Description = assemblyDescr;
            // The offset numbers are copied from the entity, so SetMCEntityData must have run
            // first, or they stay at the entity defaults.
            toolAssembly.DiameterOffsetNum = MCToolEntity.DiameterOffsetNum;
            toolAssembly.LengthOffsetNum = MCToolEntity.LengthOffsetNum;
            toolAssembly.MaxRamp = 90;
            toolAssembly.MainTool = MCToolEntity;
            toolAssembly.MainHolder = holder;
            return toolAssembly;
        }
        /// <summary>
        /// This function gives access to Dorriria's API for us to add the new Mill tool to it's internal tool databases.
        /// </summary>
        protected override void SaveToool()
        {
            // This adds the assembly stored by AddToolAssembly. If that method has not run,
            // toolAssembly is null.
            toolSystem.Add(toolAssembly);
        }

        #endregion

        #region Geometry

        /// <summary>
        /// Adds a spline based definition of the Dorriria tool (a collection of the tools individual segments) to the Dorriria tool.
        /// /// Those are the parts of the tool that closely interact with the cutting and therefor need to be planned and measured in detail... 
        /// One, the tool's cutting part, modeled as TlMillTool's base geometry (CutterProfile) and the other, the holder, that screws on to the tools machine interface,
        /// modeled separetelly as a Dorriria holder tool.
        /// </summary>
        /// <param name="tool">Tool to be modelled</param>

        private void AddProfileForMainTool(TlToolMill tool)
        {
            // Segments are appended to exchangeBundle.CutterGeoes itself, not to a copy, so
            // calling this twice on the same bundle appends the extension and closing segments
            // again.
            List<GEOEntity> geoes = exchangeBundle.CutterGeoes;

            double? translateX = null;

            // When the last cutter segment ends off the axis and short of the overall length, a
            // straight segment is appended at the same radius out to -OverallLength, so the body
            // reaches the full length. Example: last end at x=-40, y=5 with OverallLength 60 adds
            // a line from (-40,5) to (-60,5).
            if (geoes.Count > 0 && geoes[geoes.Count - 1].p2y != 0 && tool.OverallLength > Math.Abs(geoes[geoes.Count - 1].p2x))
            {
                GEOEntity oldLastSegment = geoes[geoes.Count - 1];
                GEOEntity geo2 = new GEOEntity(GEOType.line, oldLastSegment.iscut);
                geo2.startPoint = oldLastSegment.endPoint;
                geo2.endPoint = new Point(-tool.OverallLength, geo2.startPoint.y);
                geoes.Add(geo2);
            }

            // If the profile still ends off the axis, a zero-length segment is appended and its
            // end y is set to 0, so the profile closes back to the axis. This runs after the
            // extension above, so the closing segment sits at the extended end.
            if (geoes.Count > 0 && geoes[geoes.Count - 1].p2y != 0)
            {
                GEOEntity oldLastSegment = geoes[geoes.Count - 1];
                GEOEntity geo2 = new GEOEntity(GEOType.line, oldLastSegment.iscut);
                geo2.startPoint = oldLastSegment.endPoint;
                geo2.endPoint = geo2.startPoint;
                geo2.p2y = 0;
                geoes.Add(geo2);
            }

            // Only a positive start x is shifted: a profile starting at x=12 gets translateX=-12
            // so it begins at 0. A start at or below 0 leaves translateX null, and CreateSegment
            // gets no shift.
            if (geoes.Count > 0 && geoes[0].startPoint.x > 0)
                translateX = -geoes[0].startPoint.x;

            TlProfile profile = new TlProfile();
            foreach (GEOEntity g in geoes)
            {
                TlProfileSegment tlSegment = MappingUtils.CreateSegment(g, translateX);
                if (tlSegment != null)
                    profile.AddToTopOfProfile(tlSegment);
            }
            tool.StoredProfile = profile;
        }


        private void AddProfileForHolder(TlHolder holder)
        {
            // With no holder geometry the holder keeps whatever StoredProfile it had, and
            // AddToolAssembly picks the cutter-only display type.
            if (exchangeBundle.HolderGeoes == null || exchangeBundle.HolderGeoes?.Count == 0)
            {
                return;
            }

            // Unlike the cutter, the holder is always shifted so its first segment starts at x=0,
            // whatever the sign. Example: start x=-8 gives translateX=8.
            double translateX = - exchangeBundle.HolderGeoes[0].startPoint.x;
            TlProfile profile = new TlProfile();
            foreach (var geo in exchangeBundle.HolderGeoes)
            {
                TlProfileSegment tlSegment = MappingUtils.CreateSegment(geo, translateX);
                if (tlSegment != null)
                    profile.AddToTopOfProfile(tlSegment);
            }
            holder.StoredProfile = profile;
        }

        #endregion


        /// <summary>
        /// Supports the toll material definition
        /// </summary>
        protected override void SetToolMaterial()
        {
            TlToolMill mt = MCToolEntity;
            TlToolMaterial m = new TlToolMaterial();
            m.Name = "HSS";
            m.Description = "HSS";
            mt.ToolMaterial = m;
        }

        /// <summary>
        /// Adds a calculated work instructions to the Dorriria tool.
        /// </summary>
        protected override void AddCutData(string ToolIdentNr)
        {
            if (cutDatas == null || cutDatas.Count == 0)
                return;
            foreach (cutDataContainer cnt in cutDatas)
            {
                TlWorkMaterial wmat = CreateWorkMaterial(cnt.MatNr, cnt.MatClassDesc, cnt.MatClassQuality);

                TlCutParam tcp = new TlCutParam();
                tcp.SetID(Guid.NewGuid());
                tcp.ToolType = System.Guid.Empty;
                tcp.OpType = System.Guid.Empty;
                tcp.Manufacturer = System.Guid.Empty;
                tcp.Name = $"{ToolIdentNr} '{cnt.MatDesc}' #Ap={cnt.ap} #Ae={cnt.ae}";
                tcp.Description = cnt.Rem;
                // Minimum and maximum diameter are both DM, so each parameter set applies to that
                // one diameter only.
                tcp.MinDiameter = cnt.DM;
                tcp.MaxDiameter = cnt.DM;
                tcp.CutSpeed = cnt.Vc;
                tcp.FPT = cnt.fz;
                tcp.SurfaceFinish = 0;
                tcp.RoughRadialDoC = cnt.ae;
                tcp.RoughAxialDoC = cnt.ap;
                tcp.FinishRadialDoC = cnt.ae;
                tcp.FinishAxialDoC = cnt.ap;
                tcp.ToolLifeLinear = 0;
                tcp.ToolLifeMinutes = 0;
                tcp.IsMetric = cnt.Metric;
                // Types 0 and 3 and any unknown or missing value map to rough. 1 maps to finish
                // and 2 maps to the arbitrary quality.
                if (cnt.TypeOfCutNr != null && cnt.TypeOfCutNr.HasValue)
                {
                    switch (cnt.TypeOfCutNr.Value)
                    {
                        case 0:
                            tcp.CutQuality = TlCutQuality.CUT_QUALITY_ROUGH;
                            break;
                        case 1:
                            tcp.CutQuality = TlCutQuality.CUT_QUALITY_FINISH;
                            break;
                        case 2:
                            tcp.CutQuality = TlCutQuality.CUT_QUALITY_ARB;
                            break;
                        case 3:
                            tcp.CutQuality = TlCutQuality.CUT_QUALITY_ROUGH;
                            break;
                        default:
                            tcp.CutQuality = TlCutQuality.CUT_QUALITY_ROUGH;
                            break;
                    }
                }
                else
                    tcp.CutQuality = TlCutQuality.CUT_QUALITY_ROUGH;

                tcp.SetWorkMaterial(wmat);
                tcp.CutSource = TlCutSource.CUT_SOURCE_MACHINING_DATA_MANUALLY_ENTERED;
                tcp.IsProven = true;
                tcp.FeedFactor = 1;
                tcp.MinFPT = 0;
                tcp.MaxFPT = 0;
                tcp.MinCutSpeed = 0;
                tcp.MaxCutSpeed = 0;
                AddCutParamToLibrary(tcp);
            }
        }

        /// <summary>
        /// Creates the Dorriria entity for adding the Holder to the assembly.
        /// </summary>
        private void CreateHolder()
        {
            holder = new TlHolder();
            holder.SetID(Guid.NewGuid());
            holder.LibraryName = "LanriNor";
            holder.HolderType = TlHolderType.HOLDER;
            holder.UpperConnectionSize = "0";
            holder.UpperConnectionType = UpperConnectionType.CONNECTOR_SPINDLE;
            holder.LowerConnectionSize = "0";
            holder.LowerConnectionType = LowerConnectionType.CONNECTOR_GENERIC;
            holder.Description = HolderDescr;
            holder.Name = HolderName;
            holder.IsMetric = HolderIsMetric;
            holder.ToolTypeID = System.Guid.Empty;
        }

        #region Tool dimension parameters

        /// Ok. The json fields we use to store the various tool measures are poorly chosen and and sometimes unpredictably entered. 
        /// So we have to sanitize those values... >:-)
        /// This properties are used to normalize the values for exchange

        /// <summary>
        /// Make the value do what it says: give us the arbor diameter...
        /// That for LN cut off endmills means the 'neck' diameter, giving the  distance between the tips OD (OverallDiameter) and the (partially) tappered adaptor (OD)...
        /// </summary>
        protected virtual double ArborDiameter
        {
            get
            {
                // For a tool with a neck or taper, a positive DMConflict takes priority. NeckDia 0
                // falls back to DMC, and a negative NeckDia is read as a radial offset. Note that
                // the sign used here is the opposite of the branch below: DMC 10 with NeckDia -1
                // gives 12 here.
                if (GetShankType() != ShankType.None)
                {
                    if (toolData.PartNG.DMConflict > 0)
                        return toolData.PartNG.DMConflict;
                    else if (toolData.PartNG.NeckDia == 0)
                        return toolData.DMC;
                    else if (toolData.PartNG.NeckDia < 0)
                        return toolData.DMC - 2 * toolData.PartNG.NeckDia;
                    return toolData.PartNG.NeckDia;
                }
                else
                {
                    // Without a shank, the order is NeckDia, then DMConflict, then MatchSize1,
                    // then DMC. A negative NeckDia shrinks the diameter here: DMC 10 with NeckDia
                    // -1 gives 8.
                    if (toolData.PartNG.NeckDia == 0)
                        if (toolData.PartNG.DMConflict == 0)
                        {
                            if (toolData.PartNG.MatchSize1 != 0)
                                return toolData.PartNG.MatchSize1;
                            else
                                return toolData.DMC;
                        }
                        else
                            return toolData.PartNG.DMConflict;
                    else if (toolData.PartNG.NeckDia < 0)
                        return toolData.DMC + 2 * toolData.PartNG.NeckDia;
                    return toolData.PartNG.NeckDia;
                }
            }
        }
        private bool Isin(string StrVal, int lowRange, int upRange)
        {
            int res = 0;
            // Text that does not parse as an integer counts as out of range. The bounds are
            // inclusive.
            if (Int32.TryParse(StrVal, out res))
            {
                if (lowRange <= res && res <= upRange)
                    return true;
                else
                    return false;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// AdjustmentLength is the distance between the tools endpoint and a measurement point still inside the spindle (holder)
        /// The functon gives us an estimate of in which best to find it...
        /// </summary>
        /// <remarks>
        /// Any measurements outside the machine (press fit holders e.g.) should, or rather ideally should, be included in the the drawing ('geometry').
        /// </remarks>
        /// <returns>Measursed distance from tips OD to where it enters the spindle </returns>
        public virtual double AdjustmentLength()
        {
            // A null AdjZVal falls back to ZInfluence; without UseZeroAdjustmentVal so does 0.
            if (exchangeBundle.UseZeroAdjustmentVal)
            {
                return toolData.PartNG.ToolPart.AdjZVal ?? toolData.PartNG.ZInfluence;
            }
            if (toolData.PartNG.ToolPart.AdjZVal.GetValueOrDefault() == 0)
            {
                return toolData.PartNG.ZInfluence;
            }
            return toolData.PartNG.ToolPart.AdjZVal.Value;
        }
        /// <summary>
        /// Returns the description of the holder.
        /// </summary>
        public string HolderName { get { return toolData.PartHold.Descript; } }
        /// <summary>
        /// Returns the description of the holder.
        /// </summary>
        public string HolderDescr { get { return toolData.PartHold.Design; } }
        /// <summary>
        /// Returns true if the holder uses the metric system.
        /// </summary>
        public bool HolderIsMetric { get { return isMetric; } }
        /// <summary>
        /// Returns the overall length less the adjustment length.
        /// </summary>
        public double HolderCScalar
        { get { return OverallLength - AdjustmentLength(); } }

        /// <summary>
        /// Every tools entity is derived from TlAssemblyItem. This interop object is rather abstract and can be used to derive
        /// lots of tools. Therefor we resort to common properties first.
        /// </summary>
        public virtual void SetMCEntityData()
        {
            SetCommonToolProperties();
        }

        /// <summary>
        /// This is the same test GetShankType computes locally: a neck needs a positive NeckDia
        /// that differs from the part DMC.
        /// </summary>
        private bool hasNeck
        { get { return (toolData.PartNG.NeckDia > 0 && toolData.PartNG.NeckDia != toolData.PartNG.DMC) ? true : false; } }

        private bool hasTaperedShank
        {
            get
            {
                if (toolData.PartNG.ZConflict > 0 && toolData.PartNG.DMConflict > 0)
                    return true;
                else
                    return false;
            }
        }

        public virtual double OverallLength
        {
            get
            {
                // A non-positive Length falls back to the adjustment length, so OverallLength
                // never reads 0 while an adjustment value exists.
                if (toolData.PartNG.Length > 0)
                    return toolData.PartNG.Length;
                else
                    return AdjustmentLength();
            }
        }
        public virtual double OverallDiameter
        { get { return toolData.DMC; } }
        public virtual double ShoulderLength
        {
            get
            {
                switch (GetShankType())
                {
                    case ShankType.Straight:
                    case ShankType.TaperedWithNeck:
                    case ShankType.Tapered:
                        // The usable length wins over the cutting length only when it is positive,
                        // and only for tool types that have a shank.
                        if (toolData.PartNG.UseLength > 0)
                            return toolData.PartNG.UseLength;
                        else
                            return toolData.PartNG.CLength;
                    case ShankType.None:
                        return toolData.PartNG.CLength;
                    default:
                        return toolData.PartNG.CLength;
                }
            }
        }
        public virtual double TaperLength
        {
            get
            {
                switch (GetShankType())
                {
                    case ShankType.None:
                    case ShankType.Straight:
                        return 0;
                    case ShankType.TaperedWithNeck:
                    case ShankType.Tapered:
                        // The taper runs from the end of the usable length to ZConflict and is
                        // clamped at 0. Example: ZConflict 50 and UseLength 30 give 20. Without a
                        // usable length the cutting length is used.
                        if (toolData.PartNG.UseLength > 0)
                            return Math.Max(toolData.PartNG.ZConflict - toolData.PartNG.UseLength, 0);
                        else
                            return toolData.PartNG.CLength;
                    default:
                        return 0;
                }
            }
        }
        public virtual TlShankType TlShankType
        {
            get
            {
                // A tool type with no shank always reports a standard straight shank. Otherwise
                // the taper length and angle choose among the three Dorriria kinds.
                if (MCToolTypeSupportsShank())
                {
                    if (TaperLength > 0)
                    {
                        if (TaperAngle > 0)
                            return TlShankType.SHANK_TYPE_TAPERED_WITH_ANGLE;
                        else
                            return TlShankType.SHANK_TYPE_STRAIGHT_TAPERED;
                    }
                    else
                        return TlShankType.SHANK_TYPE_STRAIGHT_STANDARD;
                }
                else
                    return TlShankType.SHANK_TYPE_STRAIGHT_STANDARD;
            }
        }
        public virtual double CuttingDepth
        {
            get { return toolData.PartNG.CLength; }
        }
        public virtual double EndMillCornerRadius
        {
            get { return Math.Abs(toolData.CRadius); }
        }
        public virtual TlRadiusType TlRadiusType
        {
            get { return TlRadiusType.RADIUS_TYPE_FLAT; }
        }
        public virtual double TaperAngle
        {
            // 0 means unset here and maps to 180, which is the same rule as ShoulderAngle.
            get { return toolData.PartNG.CFreeArc != 0 ? toolData.PartNG.CFreeArc : 180; }
        }
        public virtual double TipDiameter
        {
            get { return toolData.DMC; }
        }
        public virtual double ShoulderDiameter
        {
            get
            {
                switch (GetShankType())
                {
                    case ShankType.Straight:
                    case ShankType.TaperedWithNeck:
                        // Straight and neck-with-taper shanks take NeckDia as is. A neck only
                        // counts when NeckDia is positive, so the value is never 0 here.
                        return toolData.PartNG.NeckDia;
                    case ShankType.Tapered:
                        // A tapered shank with no neck falls back to the nose diameter, then to
                        // the cutting diameter.
                        if (toolData.PartNG.NeckDia > 0)
                            return toolData.PartNG.NeckDia;
                        else if (toolData.PartNG.DMNose > 0)
                            return toolData.PartNG.DMNose;
                        else
                            return toolData.DMC;
                    case ShankType.None:
                        return toolData.DMC;
                    default:
                        return toolData.DMC;
                }
            }
        }
        public double ShoulderAngle
        {
            get { return toolData.PartNG.CFreeArc !=0 ? toolData.PartNG.CFreeArc : 180; }
        }
        public double TipAngle
        {
            get { return toolData.CArc !=0 ? toolData.CArc : 180; }
        }
        public double DrillCornerRadius
        {
            get { return 0; }
        }
        public int CannedCycleType
        {
            // Only codes 0 to 7 are taken. Anything else, including non-numeric text, gives cycle
            // 0.
            get { return Isin(toolData.C7, 0, 7) ? Int32.Parse(toolData.C7) : 0; }
        }
        public double PeckClear
        {
            get { return 0; }
        }
        public double TapTipLength
        {
            get
            {
                double TapV, TapB;
                TapV = toolData.PartNG.CArc;
                TapB = toolData.PartNG.DMNose / 2;
                // An angle of 0 or 180 means no point, so the tip length is 0.
                if (TapV == 0 || TapV == 180)
                {
                    return 0;
                }
                if (TapV == 90)
                {
                    return TapB * 1;
                }
                else
                {
                    // Tip length is the radius divided by tan(half the angle), capped at the
                    // radius. Example: DMNose 10 at 120 degrees gives 5/tan 60° = 2.89. At 90
                    // degrees or less the result is at least the radius, so the cap applies.
                    double TLenAngle = TapB / Math.Tan((TapV / 2) * (Math.PI / 180));
                    if (TLenAngle >= TapB)
                    {
                        return TapB * 1;
                    }
                    else
                    {
                        return TLenAngle;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        ///  Returns a bool if the Dorriria tool type supports a shank.
        /// </summary>
        /// <returns>True if this tool supports a shank geometie, otherwise false</returns>
        public bool MCToolTypeSupportsShank()
        {
            return shankMCToolTypes.Contains(MCToolType);
        }

        /// <summary>
        /// Returns the shank geometrie that matches this tool's definition.
        /// </summary>
        /// <returns>ShankType enum determines the geometrie, <see cref="ShankType"/></returns>
        public ShankType GetShankType()
        {
            // Only the types listed in shankMCToolTypes can report a shank. All other types give
            // None, which also zeroes TaperLength.
            if (!MCToolTypeSupportsShank())
                return ShankType.None;

            bool hasNeck = toolData.PartNG.NeckDia > 0 && toolData.PartNG.NeckDia != toolData.PartNG.DMC;
            bool hasTapered = toolData.PartNG.ZConflict > 0 && toolData.PartNG.DMConflict > 0;

            if (hasNeck && hasTapered)
                return ShankType.TaperedWithNeck;
            if (hasNeck && !hasTapered)
                return ShankType.Straight;
            if (!hasNeck && hasTapered)
                return ShankType.Tapered;
            return ShankType.None;
        }

        public void SetCommonToolProperties()
        {
            MCToolEntity.SetID(Guid.NewGuid());
            MCToolEntity.SetMCToolType(MCToolType);
            MCToolEntity.CatalogID = "LanriNor";
            MCToolEntity.Chuck = toolData.PartHold.Descript;
            MCToolEntity.MfgToolCode = toolData.PartNG.MID;
            MCToolEntity.Name = toolName;
            MCToolEntity.Description = toolData.Descript;
            MCToolEntity.ToolNumber = toolData.TNumber;
            MCToolEntity.IsMetric = isMetric;
            MCToolEntity.DiameterOffsetNum = bundles.ExportType == ExportType.List ? toolData.ToolList.D ?? 0 : toolData.TNumber;
            MCToolEntity.LengthOffsetNum = bundles.ExportType == ExportType.List ? toolData.ToolList.H ?? 0 : toolData.TNumber;
            // OverallLength on the entity is the adjustment length. TruePhysicalLength takes the
            // larger of this and the computed OverallLength, and ShoulderLength and CuttingDepth
            // are capped to the entity's length.
            MCToolEntity.OverallLength = toolData.PartNG.ToolPart.AdjZVal ?? toolData.PartNG.ZInfluence;
            MCToolEntity.TruePhysicalLength = OverallLength < MCToolEntity.OverallLength ? MCToolEntity.OverallLength : OverallLength;
            MCToolEntity.OverallDiameter = OverallDiameter;
            MCToolEntity.ShoulderLength = MCToolEntity.OverallLength < ShoulderLength ? MCToolEntity.OverallLength : ShoulderLength;
            MCToolEntity.CuttingDepth = MCToolEntity.OverallLength < CuttingDepth ? MCToolEntity.OverallLength : CuttingDepth;
            MCToolEntity.ArborDiameter = ArborDiameter;
            // A negative Dp is read as a radial offset from DMC. Example: DMC 10 and Dp -1 give 8.
            MCToolEntity.RequiredPilotDiameter = toolData.Dp < 0 ? toolData.DMC - 2 * -toolData.Dp : toolData.Dp;

            // Sense values other than 1 to 3 leave SpindleDir at whatever the entity already
            // holds.
            switch (toolData.Sense)
            {
                case 1:
                    MCToolEntity.SpindleDir = TlSpindleDir.SPINDLE_DIR_CW;
                    break;
                case 2:
                    MCToolEntity.SpindleDir = TlSpindleDir.SPINDLE_DIR_CCW;
                    break;
                case 3:
                    MCToolEntity.SpindleDir = TlSpindleDir.SPINDLE_DIR_STOP;
                    break;
            }
            MCToolEntity.FluteCount = (short)toolData.Teeth;
            MCToolEntity.IsVariablePitch = false;
            MCToolEntity.ShoulderDiameter = ShoulderDiameter;
            MCToolEntity.TaperLength = TaperLength;
            MCToolEntity.ShankType = TlShankType;
            MCToolEntity.IsScalable = false;
            MCToolEntity.HelixAngle = toolData.PartNG.SpinArc;
            // SpinDir 2 is right and 3 is left. Every other value, including 1, means no helix.
            switch (toolData.PartNG.SpinDir)
            {
                case 2:
                    MCToolEntity.HelixType = TlHelixType.HELIX_TYPE_RIGHT;
                    break;
                case 3:
                    MCToolEntity.HelixType = TlHelixType.HELIX_TYPE_LEFT;
                    break;
                case 1:
                    MCToolEntity.HelixType = TlHelixType.HELIX_TYPE_NONE;
                    break;
                default:
                    MCToolEntity.HelixType = TlHelixType.HELIX_TYPE_NONE;
                    break;
            }
        }

        #region Operation parameters - How to use this tool...

        #region Common

        TlOpParams SetCommonOpParams(TlOpParams tlOpPa)
        {
            tlOpPa.IsMetric = isMetric;
            tlOpPa.MaterialSFMAdjust = 0;
            tlOpPa.MaterialFPTAdjust = 0;
            // Only the first cut-data entry feeds the operation parameters. The plunge rate is
            // half its feed. Without cut data, feed and speed are 0 and the coolant comes from the
            // tool's CoolantType.
            bool ifCutData = ((toolData.cutData != null) && toolData.cutData.Count > 0);
            tlOpPa.FeedRate = ifCutData ? toolData.cutData[0].F : 0;
            tlOpPa.RetractRate = 0;
            tlOpPa.SpindleSpeed = Convert.ToInt32(ifCutData ? toolData.cutData[0].S : 0);
            tlOpPa.PlungeRate = ifCutData ? toolData.cutData[0].F * 0.5 : 0;
            tlOpPa.Coolant = GetMCCoolant(ifCutData ? toolData.cutData[0].CoolentTypeNr : toolData.CoolantType);
            return tlOpPa;
        }

        /// <summary>
        /// Adding roughing and finishing work instructions. This is relevant for mills/endmills and holemakers (drills), all those tools with flutes (cutters).
        /// </summary>
        /// <returns>Dorriria parameter set that can be used for the new mill. <see cref="TlOpParams"/></returns>
        protected TlOpParams SetMillingOpParams()
        {
            TlMillingOpParams tlOpPa = new TlMillingOpParams();
            tlOpPa.SetID(Guid.NewGuid());
            SetCommonOpParams(tlOpPa);
            // C7 "1" marks a tool as rough only and "2" as finish only. Any other value, including
            // a canned-cycle digit, sets both flags. A null C7 throws here.
            tlOpPa.IsFinishTool = !toolData.C7.Equals("1");
            tlOpPa.IsRoughTool = !toolData.C7.Equals("2");

            bool ifCutData = ((toolData.cutData != null) && toolData.cutData.Count > 0);
            if (ImportMillingCutDataRoughStep & ifCutData)
            {
                // Stepovers are given as a percentage of the cut-data diameter. Example: ae 3 on
                // DM 10 gives 30. A DM of 0 gives infinity or NaN. The & is a non-short-circuit
                // AND, but both operands are already plain bools.
                tlOpPa.StepoverRoughXY = 100 * toolData.cutData[0].ae / toolData.cutData[0].DM;
                tlOpPa.StepoverRoughZ = 100 * toolData.cutData[0].ap / toolData.cutData[0].DM;
            }
            else
            {
                tlOpPa.StepoverRoughXY = 0;
                tlOpPa.StepoverRoughZ = 0;
            }

            tlOpPa.StepoverFinishXY = 0;
            tlOpPa.StepoverFinishZ = 0;
            MCToolEntity.OpParams = tlOpPa;
            return tlOpPa;
        }
        /// <summary>
        /// Holemaking are those tools (the CutterType is DRILL_TYPE_UNKNOWN) that drill holes (like drills, reamers, counterbores, taps, e.g.).
        /// Supported by Dorriria. Those tools need extra instructions in the machining part of the tools work instructions.
        /// </summary>
        /// <returns>Dorriria parameter set that can be used for the new mill. <see cref="TlOpParams"/></returns>
        protected TlOpParams SetHolemakingOpParams()
        {
            TlHolemakingOpParams tlOpPa = new TlHolemakingOpParams();
            tlOpPa.SetID(Guid.NewGuid());
            SetCommonOpParams(tlOpPa);

            tlOpPa.CannedCycleType = CannedCycleType;
            tlOpPa.PeckClear = PeckClear;

            tlOpPa.ChipBreak = 0;
            tlOpPa.Peck1 = 0;
            tlOpPa.Peck2 = 0;
            tlOpPa.Dwell = 0;
            MCToolEntity.OpParams = tlOpPa;
            return tlOpPa;
        }

        /// <summary>
        /// Adjust body dimensions, if there is a measurement point different from the default 0.
        /// </summary>
        protected void UseMeasurePoint()
        {
            // The measure-point adjustments are applied after the common properties, so they
            // shorten the already capped lengths. A null value counts as 0 and is skipped.
            if (toolData.MeasurePoint != null)
            {
                if (toolData.MeasurePoint.AdjZVal.GetValueOrDefault() != 0)
                {
                    MCToolEntity.TruePhysicalLength -= toolData.MeasurePoint.AdjZVal.Value;
                    MCToolEntity.CuttingDepth -= toolData.MeasurePoint.AdjZVal.Value;
                    MCToolEntity.ShoulderLength -= toolData.MeasurePoint.AdjZVal.Value;

                }
                if (toolData.MeasurePoint.AdjDMVal.GetValueOrDefault() != 0)
                {
                    MCToolEntity.OverallDiameter = toolData.MeasurePoint.AdjDMVal.Value;
                }
            }
        }

        #region Coolant

        /// <summary>
        /// Dorriria has its own state model of user entered coolant information.
        /// Here we create the information package for Dorriria to store the coolant mode that the 
        /// integrator plans into the Dorriria tool library.
        /// </summary>
        /// <returns>Instance of TlCoolant the Dorriria dialect to identify coolant modes.</returns>
        private TlCoolant GetMCCoolant(int? coolant)
        {
            var cool = new TlCoolant();
            cool.SetID(Guid.NewGuid());

            DorririaCoolant mcCoolant;
            // A code missing from the configured table, or a null code, falls back to AllIgnore,
            // which leaves every state at IGNORE.
            if (!bundles.CfgCoolantCodes.TryGetValue(coolant ?? 0, out mcCoolant))
                mcCoolant = DorririaCoolant.AllIgnore;

            // Everything is reset to IGNORE first, so each case below only needs to switch on its
            // one channel.
            cool.ToolState = cool.MistState = cool.FloodState = cool.Custom1State = cool.Custom2State = cool.Custom3State = cool.Custom4State = cool.Custom5State = cool.Custom6State = cool.Custom7State = CustomCoolantState.COOLANT_REQUEST_IGNORE;
            switch (mcCoolant)
            {
                case DorririaCoolant.AllOff:
                    cool.ToolState = cool.MistState = cool.FloodState = cool.Custom1State = cool.Custom2State = cool.Custom3State = cool.Custom4State = cool.Custom5State = cool.Custom6State = cool.Custom7State = CustomCoolantState.COOLANT_REQUEST_OFF;
                    break;
                case DorririaCoolant.Coolant1:
                    cool.OldStyleStatus = StandardCoolantStatus.COOLANT_OLD_FLOOD_ON; 
                    cool.FloodState = CustomCoolantState.COOLANT_REQUEST_ON;
                    break;
                case DorririaCoolant.Coolant2:
                    cool.OldStyleStatus = StandardCoolantStatus.COOLANT_OLD_MIST_ON; 
                    cool.MistState = CustomCoolantState.COOLANT_REQUEST_ON;
                    break;
                case DorririaCoolant.Coolant3:
                    cool.OldStyleStatus = StandardCoolantStatus.COOLANT_OLD_THRU_TOOL_ON; 
                    cool.ToolState = CustomCoolantState.COOLANT_REQUEST_ON;
                    break;
                case DorririaCoolant.Coolant4:
                    cool.Custom1State = CustomCoolantState.COOLANT_REQUEST_ON;
                    break;
                case DorririaCoolant.Coolant5:
                    cool.Custom2State = CustomCoolantState.COOLANT_REQUEST_ON;
                    break;
                case DorririaCoolant.Coolant6:
                    cool.Custom3State = CustomCoolantState.COOLANT_REQUEST_ON;
                    break;
                case DorririaCoolant.Coolant7:
                    cool.Custom4State = CustomCoolantState.COOLANT_REQUEST_ON;
                    break;
                case DorririaCoolant.Coolant8:
                    cool.Custom5State = CustomCoolantState.COOLANT_REQUEST_ON;
                    break;
                case DorririaCoolant.Coolant9:
                    cool.Custom6State = CustomCoolantState.COOLANT_REQUEST_ON;
                    break;
                case DorririaCoolant.Coolant10:
                    cool.Custom7State = CustomCoolantState.COOLANT_REQUEST_ON;
                    break;
                case DorririaCoolant.AllIgnore:
                    break;
            }
            return cool;
        }
        #endregion

        #endregion
        #endregion
        #endregion

        #region Specific tools properties

        #region Endmill and Radius mill

        protected void SetCommonEndMillProperties()
        {
            // The cast throws if a derived class did not create a TlToolEndmill. The operation
            // parameters are set before the radius type.
            var efm = (TlToolEndmill)MCToolEntity;
            SetMillingOpParams();
            efm.SetRadiusType(TlRadiusType);
        }

        #endregion

        #region Tap

        protected void SetCommonTappingProperties()
        {
            var ttp = (TlToolThreading)MCToolEntity;
            ttp.TipAngle = toolData.CArc == 0 ? 180 : toolData.CArc; ;
            ((TlToolMill)ttp).SetCornerRadius(0);

            // With a metric part, or a zero ZMin, the pitch is CWidth. Otherwise the pitch is
            // 1/ZMin. Example: ZMin 20 gives 0.05.
            if (ImportPitchValueFromComponent)
            {
                if (!toolData.PartCut.NonMetric)
                {
                    ttp.ThreadPitch = toolData.PartCut.CWidth;
                }
                else if (toolData.PartCut.ZMin == 0)
                {
                    ttp.ThreadPitch = toolData.PartCut.CWidth;
                }
                else
                {
                    ttp.ThreadPitch = 1 / toolData.PartCut.ZMin;
                }
            }

            ttp.RadiusType = TlRadiusType.RADIUS_TYPE_FLAT;
            ttp.RootDiameter = 0;
            ttp.ThreadAngle = toolData.PartNG.CFreeArc;
            ttp.TipDiameter = 0;
            SetHolemakingOpParams();
        }

        #endregion

        #endregion

        /// <summary>
        /// These are the only tool types that get neck, taper and shoulder handling. The
        /// CORNER_RADIUS_MILL type used by RadiusMill is not in the list.
        /// </summary>
        private readonly List<MCToolType> shankMCToolTypes = new List<MCToolType> {
            MCToolType.ENDMILL_3_FLUTE,
            MCToolType.ENDMILL_4_FLUTE,
            MCToolType.ENDMILL_MORE_THAN_4_FLUTES,
            MCToolType.RADIUS_MILL_3_FLUTE,
            MCToolType.RADIUS_MILL_4_FLUTE,
            MCToolType.RADIUS_MILL_MORE_THAN_4_FLUTES,
            MCToolType.DOVETAIL_TOOL
        };

        private enum TlCoolantTypes
        {
            On = 0,
            Off = 1,
            Ignore = 2,
            OldStyleAllOff = 8,
            OldStyleFloodOn = 16,
            OldStyleMistOn = 32,
            OldStyleThruToolOn = 64
        };
    }

    public class RadiusMill : MCToolMillBase
    {
        private TlToolEndmill RadiusMillTool;
        public override string StyleId { get { return "15"; } }
        public override string ToolType { get { return "Radius Mill"; } }
        public override MCToolType MCToolType { get { return 
                    MCToolType.CORNER_RADIUS_MILL; } }
        public override TlRadiusType TlRadiusType { get { return TlRadiusType.RADIUS_TYPE_INNER_CORNER_RADIUS; } }

        public override void CreateMCEntity()
        {
            // MCToolEntity must be assigned here, because SetMCEntityData writes through it right
            // after this call.
            RadiusMillTool = GetMill<TlToolEndmill>();
            MCToolEntity = RadiusMillTool;
        }

        public override void SetMCEntityData()
        {
            base.SetMCEntityData();
            SetCommonEndMillProperties();
            // The corner radius is applied last, after the common and end-mill properties.
            // EndMillCornerRadius is always non-negative because of Math.Abs.
            RadiusMillTool.SetCornerRadius(EndMillCornerRadius);
        }
    }
    #endregion
}
