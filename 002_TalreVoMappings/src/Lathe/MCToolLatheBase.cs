/*
 * Shared base for lathe tool mappings. Subclasses create the holder and the insert, and this class
 * joins them into one lathe tool, fills feed, speed, coolant, turret, spindle and compensation
 * settings, and adds the tool to the tool system. AddToolAssembly must run before AddCutData and
 * SaveToool, because both use the lathe, holder and insert fields that it sets. Helpers turn part
 * geometry into sizes, such as adjusted X and Z reach or summed length. Other helpers map an
 * insert's corner arc to a shape letter and throw errors that quote the selected mask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cnc.Tool.Interop;
using WTAnalyse;
using WTChecker.Mill;
using TalreVo.Form;
using WTLanriNor;
using WTLanriNorClass;
using WTLanriNorCoreClass;

namespace TalreVo.Mappings.Lathe
{
    public abstract class MCToolLatheBase<THolder, TInsert> : MCToolMappingBase
    {
        public override bool IsMill => false;
        /// <summary>
        /// These fields stay null until AddToolAssembly assigns them.
        /// </summary>
        public TlToolLathe lathe;
        public TlHolderLathe holder;
        public TlInsert insert;

        public Dictionary<string, object> auxDatas = new Dictionary<string, object>();
        /// <summary>
        /// These are ordered value tables. An IndexOf lookup, as in AuxDataMappingFromList, returns
        /// a position, so reordering a table changes the result, and double values must match
        /// exactly.
        /// </summary>
        protected readonly List<int> InsertReliefAngleList = new List<int> { 0, 3, 5, 7, 11, 15, 20, 25, 30 };
        protected readonly List<string> InsertDrillMaterialList = new List<string> { "HSS", "Carbide", "Ti Coated", "Ceramic", "User Def 1", "User Def 2" };
        protected readonly List<string> InsertOtherMaterialList = new List<string> { "Carbide", "Cermet", "Ceramic", "Cubic Boron Nitride", "Diamond", "Unknown" };
        protected readonly List<double> InsertDiameterLengthWidthList_mm = new List<double> { 5, 6, 7, 8, 9, 10, 11, 12, 15, 16, 19, 20, 22, 25, 27, 31, 32, 33 };
        protected readonly List<double> InsertThicknessList_mm = new List<double> { 1.59, 1.98, 2.38, 3.18, 3.97, 4.76, 5.56, 6.35, 7.94, 9.52, 10.00, 12.00 };
        protected readonly List<double> InsertCornerRadiusList_mm = new List<double> { 0, 0.4, 0.8, 1.2, 1.6, 2.4 };
        protected readonly List<double> InsertDiameterLengthWidthList_inch = new List<double> { .15625, .1875, .21875, .25, .3125, .375, .4375, .5, .5625, .625, .6875, .75, .875, 1, 2.75 };
        protected readonly List<double> InsertThicknessList_inch = new List<double> { .03125, .04, .0625, .078, .094, .125, .156, .187, .219, .25, .313, .375, .438, .5 };
        protected readonly List<double> InsertCornerRadiusList_inch = new List<double> { 0, .004, .008, .016, .031, .047, .062, .078, .094, .109, .125 };

        protected override TlObject AddToolAssembly()
        {
            // The 'as' casts give null when a subclass's THolder or TInsert is not a TlHolderLathe
            // or a TlInsert. Both must exist before CreateTlToolLathe, which links them as the
            // main holder and main insert.
            holder = CreateTlHolder() as TlHolderLathe;
            insert = CreateTlInsert() as TlInsert;
            lathe = CreateTlToolLathe();

            SetCommonProperties(holder);
            SetCommonProperties(insert);
            SetCommonProperties(lathe);

            // Name and description here replace the assembly name set in CreateTlToolLathe.
            // AddCutData later overwrites ToolNumber again.
            lathe.ToolNumber = assemblyToolNr;
            lathe.Name = toolName;
            lathe.Description = assemblyName;
            return lathe;
        }

        protected override void SaveToool()
        {
            toolSystem.Add(lathe);
        }

        protected override void AddCutData(string unused)
        {
            // A tool number of 0 is treated as 1, and station and offset reuse the same number.
            // For example, TNumber 0 gives tool, station and offset 1.
            int toolNumber = toolData.TNumber == 0 ? 1 : toolData.TNumber;
            lathe.ToolNumber = toolNumber;
            lathe.ToolStation = toolNumber;
            lathe.ToolOffsetNum = toolNumber;

            // Only the first cut-data entry is read. With no entry, the fast feed falls back to
            // .2, the slow feed to .1 and the spindle speed to 90.
            var cutData = toolData.cutData.FirstOrDefault();
            lathe.FastFeedRateType = TlFeedSpeedUnits.fsInchesPerRevolution;
            lathe.FastFeedRate = cutData != null ? cutData.F : .2;
            lathe.SlowFeedRateType = TlFeedSpeedUnits.fsInchesPerRevolution;
            lathe.SlowFeedRate = cutData != null ? cutData.F : .1;
            lathe.PercentMaterialFeed = 50;
            lathe.SpindleSpeedCSS = false;
            // The cast truncates, so an S of 1200.9 becomes 1200.
            lathe.SpindleSpeed = (int)(cutData != null ? cutData.S : 90);
            lathe.PercentMaterialCSS = 50;

            // Coolant codes are grouped into four status values. A code outside 0 to 9 leaves
            // CoolantStatus as it was, while a missing code gets 8, the same as codes 0 and 1.
            if (toolData.CoolantType != null)
            {
                switch (toolData.CoolantType.Value)
                {
                    case 0:
                    case 1:
                        lathe.CoolantStatus = 8;
                        break;
                    case 3:
                        lathe.CoolantStatus = 32;
                        break;
                    case 2:
                    case 4:
                    case 5:
                        lathe.CoolantStatus = 16;
                        break;
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        lathe.CoolantStatus = 64;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                lathe.CoolantStatus = 8;
            }

            // Only a Z arc influence sum of exactly 180 selects the front turret, and any other
            // sum selects the rear turret. Only an OriginL of true selects the primary spindle.
            lathe.ActiveTurret = toolData.sumarcinflZ == 180 ? TlActiveTurret.atFrontTurret : TlActiveTurret.atRearTurret;
            lathe.IsToolInverted = false;
            lathe.ActiveSpindle = exchangeBundle.MachineInfo.OriginL == true ?
                        TlActiveSpindle.asPrimarySpindle : TlActiveSpindle.asSubSpindle;
            holder.VerticallyMountedTool = true;

            // Sense 1 maps to in-control compensation, and 2 or 3 map to reverse compensation. Any
            // other value throws and stops the mapping.
            switch (toolData.Sense)
            {
                case 1:
                    lathe.CompType = TlCompensationType.ctInControl;
                    break;
                case 2:
                case 3:
                    lathe.CompType = TlCompensationType.ctInReverseControl;
                    break;
                default:
                    throw new Exception("Cutting Direction(toolData.Sense) is not valid");
            }   

            lathe.MfgToolCode = toolData.PartNG.MID;
            if (toolData.ToolList != null)
                lathe.Slot = toolData.ToolList.Pos;
            // The insert material comes from the assembly's Sort. SetToolMaterial writes "HSS" to
            // the same field, so whichever of the two runs later decides the value.
            insert.MaterialName = toolData.Sort;

            // Only boring holders have their type forced to boring bar.
            if (holder is TlHolderLatheBoring)
            {
                (holder as TlHolderLatheBoring).Type = LHolderToolTypes.ltBoringBar;
            }
        }

        protected override void SetToolMaterial()
        {
            insert.MaterialName = "HSS";
        }

        /// <summary>
        /// Marks each item as a non-custom catalog item, with the catalog id, the unit flag and
        /// zero gauge values. IsCustom is set only on TlTool and TlInsert items.
        /// </summary>
        protected virtual void SetCommonProperties(TlAssemblyItem assemblyItem)
        {
            assemblyItem.CatalogID = catalog;
            assemblyItem.GeometryFile = "";
            assemblyItem.IsMetric = isMetric;
            assemblyItem.IsCatalogItem = true;
            assemblyItem.GaugeLength = 0;
            assemblyItem.GaugeDiameter = 0;

            if (assemblyItem is TlTool)
                (assemblyItem as TlTool).IsCustom = false;
            else if (assemblyItem is TlInsert)
                (assemblyItem as TlInsert).IsCustom = false;
        }

        protected virtual TlToolLathe CreateTlToolLathe()
        {
            // Reads the holder and insert fields, so it gives a tool without parts if it is called
            // before they are created.
            var tool = new TlToolLathe() { Name = assemblyName, MainHolder = holder, MainInsert = insert };
            return tool;
        }

        protected abstract THolder CreateTlHolder();
        protected abstract TInsert CreateTlInsert();

        /// <summary>
        /// A part with an arc influence of 90 adds its X value (AdjXVal or XInfluence) instead of
        /// its Z value. In both cases an adjusted value takes priority over the raw influence.
        /// </summary>
        protected virtual double GetAjustZInfluence(Part part)
        {
            if (part.ArcInfluence == 90)
                return part.ToolPart.AdjXVal ?? part.XInfluence;
            else
                return part.ToolPart.AdjZVal ?? part.ZInfluence;
        }

        protected virtual double GetAjustXInfluence(Part part)
        {
            // The fallback is made absolute, so an XInfluence of -12 gives 12, but a set AdjXVal
            // is returned unchanged.
            return part.ToolPart.AdjXVal ?? Math.Abs(part.XInfluence);
        }

        protected virtual double GetAjustDMC(Part part)
        {
            return part.ToolPart.AdjDMVal ?? part.DMC;
        }

        protected virtual double GetWholeInfluence(bool withHolder = false)
        {
            // Sums the Z contributions of the parts and skips adapters unless withHolder is true.
            // For example, parts of 40 and 25 plus an adapter of 30 give 65, or 95 with the holder
            // included.
            double influence = 0;
            foreach (var item in toolData.Parts)
            {
                if (withHolder || !item.ToolPart.Adapter) 
                    influence += GetAjustZInfluence(item);
            }

            return influence;
        }

        protected void ThrowMaskNotMappedException(Part part)
        {
            // Always throws. With no mask selected in the exchange bundle, the message asks the
            // user to choose an outline instead.
            if (exchangeBundle.MasksSub == null)
                throw new Exception("Please select an outline for the namegiving component of this tool assembly");

            // The message quotes the selected mask number and sub-code from the bundle, not the
            // part's own mask numbers.
            var masksSub = exchangeBundle.MasksSub;
            throw new Exception(String.Format("Part({0}) from Tool({1}) has not mapped correctly because its Mask({2}-{3}) is not selected correctly!",
                part.Descript, toolData.Descript, masksSub.MaskNr, masksSub.MasksSubCode));
        }

        protected string ToUseSubMask(Part part)
        {
            if (exchangeBundle.MasksSub == null)
                throw new Exception("Please select an outline for the namegiving component of this tool assembly");

            var masksSub = exchangeBundle.MasksSub;
            // Returns a message prefix that callers join with their own text, as in the holder's
            // main-arc check.
            return String.Format("You are using Mark({0}-{1}), ", masksSub.MaskNr, masksSub.MasksSubCode);
        }

        /// <summary>
        /// Get the index of the value in the list. If the index is -1 and a message is given, throw the exception.
        /// </summary>
        protected int AuxDataMappingFromList<T>(IList<T> list, T value, string exceptionMessage = null)
        {
            // IndexOf uses default equality. Without a message, a miss returns -1 and the caller
            // must handle it.
            int index = list.IndexOf(value);
            if (index == -1 && !string.IsNullOrEmpty(exceptionMessage))
                throw new Exception(exceptionMessage);

            return index;
        }

        /// <summary>
        /// For sub-masks 111 to 113, an 80-degree arc gives shape W instead of C.
        /// </summary>
        private List<int> trigonMasks = new List<int> { 111, 112, 113 };
        protected char GetInsertAnsiShapeCode(Part part)
        {
            // Convert.ToInt16 rounds a fractional arc, so 54.6 becomes 55 and still matches a
            // case. Values outside the Int16 range throw.
            var arc = Convert.ToInt16(part.CArc);

            switch (arc)
            {
                case 0:
                    return 'R';
                case 35:
                    return 'V';
                case 55:
                    // The 55- and 90-degree arcs split on CWidth: a positive width gives K or L,
                    // and any other width gives D or S.
                    return part.CWidth > 0 ? 'K' : 'D';
                case 60:
                    return 'T';
                case 75:
                    return 'E';
                case 80:
                    return trigonMasks.Contains(part.MasksSubNr) ? 'W' : 'C';
                case 82:
                    return 'B';
                case 85:
                    return 'A';
                case 86:
                    return 'M';
                case 90:
                    return part.CWidth > 0 ? 'L' : 'S';
                case 108:
                    return 'P';
                case 120:
                    return 'H';
                case 135:
                    return 'O';
                default:
                    // An arc not listed here stops the mapping, and the message includes the part
                    // id.
                    throw new Exception(String.Format("There is no proper insert which can be mapped to DorriRia from LanriNor (Part.ID: {0}).", part.ID));
            }
        }
    }
}
