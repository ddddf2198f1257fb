/*
 * Writes a semicolon-separated exchange file that lists tools for the Dorriria CAM system. Each
 * nested MCTool subclass stands for one tool kind with a style number, and exposes the file's
 * columns as properties computed from the loaded Tools data; overrides change single values per
 * kind. generateExchangeFiles builds the number format, starts shape generation, creates the .csv
 * under OutputPath and writes the header. It then waits on WaitForShape if one is set, and writes
 * one row per tool in WTTools through reflection. swFormat depends on the culture created in
 * generateExchangeFiles, so rows can only be written after that call has begun.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;
using System.Windows;
using System.Reflection;
using System.Windows.Forms;
using Datos.WTCAMInterface;
using TalreVo.Mappings;

namespace Datos.WTDorririaInterface
{
    public class CAMDataGenerator : IFDataGenerator
    {

        /// <summary>
        /// The column properties below only ever read cutData[0], which matches the single cut data
        /// set declared here.
        /// </summary>
        public override int CAMID { get { return 6; } }
        public override string CAMTag { get { return "MC"; } }
        public override int NumOfCutDataInCAMTool { get { return 1; } }
        public override string CAMName { get { return "Dorriria"; } }

        #region protected implementation of CAMTool types

        #region base class for tools providing basic functionality
        /// <summary>
        /// Each public property whose name matches an entry in ExchangeFileColumns fills that
        /// column, found by name through reflection in swOutputToolData, so renaming a property
        /// leaves its cell empty.
        /// </summary>
        protected abstract class MCTool : CAMTool
        {
            public string toolid { get { return Tools.ID; } }
            public string tlno { get { return Tools.TNumber.ToString(); } }
            public string type { get { return Tools.ToolStyle; } }
            public int active_turret
            {
                get
                {
                    // Only list exports report the revolver of the tool list entry; every other
                    // export type writes 0.
                    return (WTCAMInterfaceApp.ExportAs != ExportType.List) ? 0 : Tools.ToolList.Revolver;
                }
            }
            /// <summary>
            /// These values are written unchanged for every tool, whatever its data.
            /// </summary>
            public int station { get { return -1; } }
            public string matl { get { return "1"; } }
            public string comment { get { return Tools.ID + " " + Tools.Descript; } }
            public string mfg { get { return Tools.PartNG.MID; } }
            public string mc
            {
                get
                {
                    // A user model points to UserModelsPath, then a separator, then the tool ID
                    // with ".mcx", e.g. ID T12 gives ...\T12.mcx; tools without a user model leave
                    // the cell empty.
                    return Tools.UserModel ? UserModelsPath + Path.DirectorySeparatorChar + Tools.ID + ".mcx" : "";
                }
            }
            public string chuck { get { return Tools.PartHold.Descript; } }
            virtual public int rad_type
            {
                get
                {
                    // 0 means no corner radius; 2 means the radius is half the diameter within
                    // 0.05 (DMC 10, CRadius 4.98 gives |9.96 - 10| = 0.04, so 2); anything else is
                    // 1. A negative radius is compared with its sign, so CRadius -5 with DMC 10
                    // gives 20 and type 1.
                    if (Tools.CRadius == 0)
                        return 0;
                    return (Tools.DMC > 0 && Math.Abs(2 * Tools.CRadius - Tools.DMC) < 0.05) ? 2 : 1;
                }
            }
            virtual public double dia { get { return Tools.DMC; } }
            /// <summary>
            /// The absolute value makes a negative corner radius export as a positive length.
            /// </summary>
            virtual public double crad { get { return Math.Abs(Tools.CRadius); } }
            /// <summary>
            /// Metric tools take the cutting width, and non-metric tools take the minimum Z of the
            /// cut part.
            /// </summary>
            virtual public double thds { get { return !Tools.NonMetric ? Tools.PartCut.CWidth : Tools.PartCut.ZMin; } }
            virtual public double tip_angle { get { return Tools.PartNG.CArc; } }
            /// <summary>
            /// A free angle of 0 is written as 180.
            /// </summary>
            public double ad_angle { get { return (Tools.PartNG.CFreeArc != 0) ? Tools.PartNG.CFreeArc : 180; } }
            virtual public double flute_length { get { return Tools.PartNG.CLength; } }
            /// <summary>
            /// holder_length below is Tools.Length minus this value, so the two always add up to
            /// the tool length, also when a subclass overrides oa_length.
            /// </summary>
            virtual public double oa_length { get { return Tools.Length - Tools.PartHold.ZInfluence; } }
            /// <summary>
            /// The result is never shorter than oa_length: with oa_length 50, a UseLength of 0 or
            /// 40 gives 50, while 60 gives 60.
            /// </summary>
            virtual public double shldr_length { get { return Math.Max(oa_length, Tools.PartNG.UseLength == 0 ? oa_length : Tools.PartNG.UseLength); } }
            public double arbor_dia
            {
                get
                {
                    // A negative neck value is a radial reduction from the diameter. For example,
                    // DMC 10 with NeckDia -1 gives 8. A neck value of 0 falls back to DMConflict,
                    // then MatchSize1, then DMC.
                    if (Tools.PartNG.NeckDia == 0)
                        return (Tools.PartNG.DMConflict == 0) ? ((Tools.PartNG.MatchSize1 == 0) ? Tools.PartNG.DMC : Tools.PartNG.MatchSize1) : Tools.PartNG.DMConflict;
                    else
                        return (Tools.PartNG.NeckDia < 0) ? Tools.PartNG.DMC - (2 * (-Tools.PartNG.NeckDia)) : Tools.PartNG.NeckDia;
                }
            }
            /// <summary>
            /// Takes the first nonzero of the holder's conflict diameter, the holder diameter and
            /// the cutting part diameter.
            /// </summary>
            public double holder_dia { get { return (Tools.PartHold.DMConflict != 0) ? Tools.PartHold.DMConflict : ((Tools.PartHold.DMC != 0) ? Tools.PartHold.DMC : Tools.PartNG.DMC); } }
            public double holder_length { get { return Tools.Length - oa_length; } }
            /// <summary>
            /// Non-list exports use the tool number for both the D and H offsets; list exports use
            /// the tool list's D and H; a null value becomes 0.
            /// </summary>
            public int doff { get { return ((WTCAMInterfaceApp.ExportAs != ExportType.List) ? Tools.TNumber : Tools.ToolList.D) ?? 0; } }
            public int loff { get { return ((WTCAMInterfaceApp.ExportAs != ExportType.List) ? Tools.TNumber : Tools.ToolList.H) ?? 0; } }
            public double feed { get { return (Tools.cutData == null || Tools.cutData.Count <= 0) ? 0 : Tools.cutData[0].F; } }
            /// <summary>
            /// Plunge is half the feed of the first cut data set, e.g. F 800 gives 400; with no cut
            /// data, feed, plunge and rpm are all 0.
            /// </summary>
            public double plunge { get { return (Tools.cutData == null || Tools.cutData.Count <= 0) ? 0 : Tools.cutData[0].F / 2; } }
            public double retract { get { return 0; } }
            public double rpm { get { return (Tools.cutData == null || Tools.cutData.Count <= 0) ? 0 : Tools.cutData[0].S; } }
            /// <summary>
            /// Coolant on is written as 3, off as 1.
            /// </summary>
            public int coolant { get { return Tools.Coolent ? 3 : 1; } }            
            public int n_flutes { get { return Tools.Teeth; } }
            /// <summary>
            /// C7 is passed through only if it parses as an integer from 0 to 7, so "5" stays "5"
            /// while "9", "x" or "" become "0"; am_cut_able applies the same rule.
            /// </summary>
            public string ad_cycle { get { return Isin(Tools.C7, 0, 7) ? Tools.C7 : "0"; } }
            public string am_cut_able { get { return Isin(Tools.C7, 0, 7) ? Tools.C7 : "0"; } }
            public string ad_peck1 { get { return "0"; } }
            public double am_rgh_x
            {
                get
                {
                    // This is the width of cut (ae) of the first cut data set; am_fin_x reuses it,
                    // and am_fin_z likewise reuses the depth ap.
                    return (Tools.cutData == null || Tools.cutData.Count <= 0) ? 0 : Tools.cutData[0].ae;
                }
            }
            public string ad_peck2 { get { return "0"; } }
            public double am_rgh_z
            {
                get
                {
                    return (Tools.cutData == null || Tools.cutData.Count <= 0) ? 0 : Tools.cutData[0].ap;
                }
            }
            public string ad_peck_clr { get { return "0"; } }
            public double am_fin_x { get { return am_rgh_x; } }
            public string ad_chip_break { get { return "0"; } }
            public double am_fin_z { get { return am_rgh_z; } }
            public string ad_dwell { get { return "0"; } }
            public string ad_root_dia { get { return "0"; } }
            public string am_root_dia { get { return "0"; } }
            public string ad_shift { get { return "0"; } }
            public string am_thd_angle { get { return "0"; } }
            /// <summary>
            /// A negative Dp is a reduction per side, as in arbor_dia: DMC 12 with Dp -2 gives 8.
            /// </summary>
            public double pilot_dia { get { return Tools.Dp < 0 ? Tools.DMC - (2 * (-Tools.Dp)) : Tools.Dp; } }
            /// <summary>
            /// Sense 2 maps to 1; every other value maps to 0.
            /// </summary>
            public int spindle_rot { get { return Tools.Sense == 2 ? 1 : 0; } }
            public string sfm { get { return "0"; } }
            public string fp { get { return "0"; } }
            /// <summary>
            /// Metric tools are written as 1 and non-metric tools as 0.
            /// </summary>
            public int mm { get { return Tools.NonMetric ? 0 : 1; } }
            public int cutting { get { return Tools.PartCut.UNr; } }
            /// <summary>
            /// Without cut data, the material numbers fall back to 0 and the texts to an empty
            /// string.
            /// </summary>
            public int matclass_nr { get { return (Tools.cutData == null || Tools.cutData.Count <= 0) ? 0 : Tools.cutData[0].MatClass; } }
            public int mat_nr { get { return (Tools.cutData == null || Tools.cutData.Count <= 0) ? 0 : Tools.cutData[0].MatNr; } }
            public string mat_desc { get { return (Tools.cutData == null || Tools.cutData.Count <= 0) ? "" : Tools.cutData[0].MatDesc; } }
            public string mat_quality { get { return (Tools.cutData == null || Tools.cutData.Count <= 0) ? "" : Tools.cutData[0].MatQuality; } }

            /// <summary>
            /// Both bounds are inclusive; text that does not parse as an integer returns false.
            /// </summary>
            private bool Isin(string StrVal, int lowRange, int upRange)
            {
                int val = 0;
                return Int32.TryParse(StrVal, out val) ? ((lowRange <= val && val <= upRange) ? true : false) : false;
            }
        }
        #endregion

        #region protected elements of the Tool types
        /// <summary>
        /// A nonzero nose diameter replaces the diameter; the tip angle comes from the tool's own
        /// CArc, and 0 becomes 180.
        /// </summary>
        protected class CenterDrill : MCTool
        {
            public override string StyleId { get { return "1"; } }
            public override string ToolType { get { return "Center Drill"; } }
            public override double dia { get { return (Tools.PartNG.DMNose != 0) ? Tools.PartNG.DMNose : Tools.PartNG.DMC; } }
            public override double tip_angle { get { return (Tools.CArc != 0) ? Tools.CArc : 180; } }
        }

        /// <summary>
        /// The tip angle uses the tool's CArc with 0 turned into 180; Drill follows the same rule.
        /// </summary>
        protected class SpotDrill : MCTool
        {
            public override string StyleId { get { return "2"; } }
            public override string ToolType { get { return "Spot Drill"; } }
            public override double tip_angle { get { return (Tools.CArc != 0) ? Tools.CArc : 180; } }
        }

        protected class Drill : MCTool
        {
            public override string StyleId { get { return "3"; } }
            public override string ToolType { get { return "Drill"; } }
            public override double tip_angle { get { return (Tools.CArc != 0) ? Tools.CArc : 180; } }
        }


        protected class RightHandTap : MCTool
        {
            public override string StyleId { get { return "4"; } }
            public override string ToolType { get { return "Right Hand Tap"; } }
        }


        protected class LeftHandTap : MCTool
        {
            public override string StyleId { get { return "5"; } }
            public override string ToolType { get { return "Left Hand Tap"; } }
            /// <summary>
            /// A cutting part angle of 0 becomes 180 here, whereas RightHandTap keeps the base
            /// angle, 0 included.
            /// </summary>
            public override double tip_angle { get { return Tools.PartNG.CArc.Equals(0) ? 180 : base.tip_angle; } }
        }


        protected class Reamer : MCTool
        {
            public override string StyleId { get { return "6"; } }
            public override string ToolType { get { return "Reamer"; } }
        }


        protected class Bore : MCTool
        {
            public override string StyleId { get { return "7"; } }
            public override string ToolType { get { return "Bore"; } }
            /// <summary>
            /// Bores always export a tip angle of 10.
            /// </summary>
            public override double tip_angle { get { return 10; } }
        }

        protected class CounterBore : MCTool
        {
            public override string StyleId { get { return "8"; } }
            public override string ToolType { get { return "Counter Bore"; } }
            /// <summary>
            /// The nose Z is taken off the flute length, the overall length and UseLength, e.g.
            /// UseLength 70, ZNose 5 and oa_length 55 give max(55, 65) = 65; holder_length grows by
            /// ZNose in turn.
            /// </summary>
            public override double flute_length { get { return base.flute_length - Tools.PartNG.ZNose; } }
            public override double oa_length { get { return base.oa_length - Tools.PartNG.ZNose; } }
            public override double shldr_length { get { return Math.Max(oa_length, Tools.PartNG.UseLength == 0 ? oa_length : Tools.PartNG.UseLength - Tools.PartNG.ZNose); } }
        }

        protected class CounterSink : MCTool
        {
            public override string StyleId { get { return "9"; } }
            public override string ToolType { get { return "Counter Sink"; } }
        }

        protected class EndMill : MCTool
        {
            public override string StyleId { get { return "10"; } }
            public override string ToolType { get { return "End Mill"; } }
        }

        protected class SphereMill : MCTool
        {
            public override string StyleId { get { return "11"; } }
            public override string ToolType { get { return "Sphere Mill"; } }
            /// <summary>
            /// The radius type is always full radius, with the radius half the diameter, e.g. DMC 6
            /// gives crad 3; LollipopMill uses the same rule.
            /// </summary>
            public override int rad_type { get { return 2; } }
            public override double crad { get { return Tools.DMC / 2; } }
        }

        protected class ChamferMill : MCTool
        {
            public override string StyleId { get { return "12"; } }
            public override string ToolType { get { return "Chamfer Mill"; } }
            /// <summary>
            /// Masks 5 and 6 keep the tool diameter and halve the base tip angle (CArc 90 gives
            /// 45). Other masks use the nose diameter and 90 minus the main angle, e.g. 30 gives
            /// 60, with a main angle of 0 giving 0.
            /// </summary>
            public override double dia { get { return (Tools.MaskNr != 5 && Tools.MaskNr != 6) ? Tools.PartNG.DMNose : Tools.DMC; } }
            public override double tip_angle
            {
                get
                {
                    return (Tools.MaskNr != 5 && Tools.MaskNr != 6) ?
                                Tools.PartNG.CMainArc.Equals(0) ?
                                    0 : 90 - Tools.PartNG.CMainArc
                            :
                                base.tip_angle / 2;
                }
            }
        }

        protected class FaceMill : MCTool
        {
            public override string StyleId { get { return "13"; } }
            public override string ToolType { get { return "Face Mill"; } }

            /// <summary>
            /// Mask 1 with sub mask 221 switches every override below to the ring groove rules.
            /// </summary>
            bool IsRingGrooveMill { get { return Tools.PartNG.MaskNr == 1 && Tools.PartNG.MasksSubNr == 221; } }
            /// <summary>
            /// For ring groove mills, the overall length is ZConflict when that is positive,
            /// otherwise UseLength.
            /// </summary>
            public override double oa_length { get { return !IsRingGrooveMill ? base.oa_length : Tools.PartNG.ZConflict <= 0 ? Tools.PartNG.UseLength : Tools.PartNG.ZConflict; } }
            public override double shldr_length { get { return !IsRingGrooveMill ? base.shldr_length : Tools.PartNG.CLength; } }
            public override double tip_angle 
            {
                get 
                { 
                    // Normal face mills use 90 minus the main angle, or 0 when that angle is 0;
                    // ring groove mills use the tool's CArc.
                    return !IsRingGrooveMill ? Tools.PartNG.CMainArc.Equals(0) ? 0 : 90 - Tools.PartNG.CMainArc : Tools.CArc;
                }
            }
            /// <summary>
            /// Normal face mills take the nose diameter and ring groove mills the cutting diameter.
            /// </summary>
            public override double thds { get { return !IsRingGrooveMill ? Tools.PartNG.DMNose : Tools.PartNG.DMC; } }
            /// <summary>
            /// For ring groove mills, a negative CWidth is a reduction per side: DMC 40 with CWidth
            /// -3 gives 34.
            /// </summary>
            public override double dia { get { return !IsRingGrooveMill ? base.dia : Tools.PartNG.CWidth >= 0 ? Tools.PartNG.CWidth : Tools.PartNG.DMC - (2 * (-Tools.PartNG.CWidth)); } }
        }

        protected class SlotMill : MCTool
        {
            public override string StyleId { get { return "14"; } }
            public override string ToolType { get { return "Slot Mill"; } }
        }

        protected class RadiusMill : MCTool
        {
            public override string StyleId { get { return "15"; } }
            public override string ToolType { get { return "Radius Mill"; } }
        }

        protected class DoveMill : MCTool
        {
            public override string StyleId { get { return "16"; } }
            public override string ToolType { get { return "Dove Mill"; } }
            /// <summary>
            /// The result is the main angle minus 90, e.g. 135 gives 45.
            /// </summary>
            public override double tip_angle { get { return Tools.PartNG.CMainArc - 90; } }
        }

        protected class TaperMill : MCTool
        {
            public override string StyleId { get { return "17"; } }
            public override string ToolType { get { return "Taper Mill"; } }
            /// <summary>
            /// The free angle is used when it is nonzero, otherwise the main angle.
            /// </summary>
            public override double tip_angle { get { return (Tools.PartNG.CFreeArc != 0) ? Tools.PartNG.CFreeArc : Tools.PartNG.CMainArc; } }
        }

        protected class LollipopMill : MCTool
        {
            public override string StyleId { get { return "18"; } }
            public override string ToolType { get { return "Lollipop Mill"; } }
            public override int rad_type { get { return 2; } }
            public override double crad { get { return Tools.DMC / 2; } }
        }

        protected class BullMill : MCTool
        {
            public override string StyleId { get { return "19"; } }
            public override string ToolType { get { return "Bull Mill"; } }
        }

        protected class CustomMill : MCTool
        {
            public override string StyleId { get { return "20"; } }
            public override string ToolType { get { return "Custom Mill"; } }
        }

        protected class EngraveTool : MCTool
        {
            public override string StyleId { get { return "21"; } }
            public override string ToolType { get { return "Engrave Tool"; } }
            /// <summary>
            /// With a nose diameter, dia is the full diameter and thds the nose; without one, dia
            /// is a tenth of DMC and thds the full DMC, e.g. DMC 10 gives 1 and 10.
            /// </summary>
            public override double dia { get { return Tools.PartNG.DMNose != 0 ? Tools.DMC : Tools.DMC / 10; } }
            public override double thds { get { return Tools.PartNG.DMNose != 0 ? Tools.PartNG.DMNose : Tools.DMC; } }
        }

        protected class BradptDrill : MCTool
        {
            public override string StyleId { get { return "22"; } }
            public override string ToolType { get { return "Bradpt Drill"; } }

        }
        #endregion
        #endregion

        /// <summary>
        /// This is only set in generateExchangeFiles, so swFormat must not run before that method
        /// has created it.
        /// </summary>
        private System.Globalization.CultureInfo nfi; // format data with en-US in order to get double numbers with decimal point and no group separators

        /// <summary>
        /// generates the Dorriria exchange file. It implements the interface method of the IFDataGenerator
        /// </summary>
        public override void generateExchangeFiles()
        {
            // A new culture is built on each run, before any value is formatted.
            nfi = new CultureInfo("en-US");
            nfi.NumberFormat.NumberGroupSeparator = "";

            // Shape generation starts before the file is opened; rows are held back until
            // WaitForShape, when set, has been signaled.
            this.generateShapes();
            StreamWriter outputfile = null;
            try
            {
                // The file is created before waiting for shapes. A file that can't be opened, as
                // when another program holds it, is reported as open; a missing folder, denied
                // access and any other failure go up with their own cause.
                outputfile = System.IO.File.CreateText(OutputPath + System.IO.Path.DirectorySeparatorChar + WTCAMInterfaceApp.AppBaseName + ".csv");    // create Dorriria exchange file
                // The header joins the names with ";" and has no trailing separator, whereas each
                // data row ends with ";".
                outputfile.WriteLine(string.Join(";", ExchangeFileColumns.ToArray()));                                         // write header
            }
            catch (IOException e) when (!(e is DirectoryNotFoundException))
            {
                throw new WTException("The action can't be completed because the Exchange file is open.\n\nClose the file and try again.");
            }
            // WaitOne blocks this thread until the handle is signaled, so only the header exists
            // in the file while shapes are pending.
            if (WaitForShape != null) WaitForShape.WaitOne();

            MCTool tool = null;
            try
            {
                foreach (toolDataContainer toolData in WTTools)
                {
                    // A null result skips the tool; any type returned must derive from MCTool, or
                    // the cast throws and the finally block closes the file.
                    tool = (MCTool)GetCAMToolType(toolData);
                    if (tool != null)
                    {
                        // The tool data must be loaded before writing, because every column
                        // property reads from it.
                        tool.SetToolData(toolData);
                        swOutputToolData(tool, outputfile);                        // write tool data into the Exchange file                    
                        // This ends the row, since swOutputToolData writes its cells without a
                        // line break.
                        outputfile.WriteLine();
                    }
                }
            }
            finally
            {
                // The writer is closed also when an exception is thrown while writing rows.
                outputfile.Close();
            }
        }

        /// <summary>
        /// asks all tooltypes to declare themself to the interface
        /// </summary>
        protected override void DeclareCAMToolTypes()
        {
            CAMToolTypes.AddRange(new CAMTool[]{new Ignore(),
                                                new CenterDrill(), new SpotDrill(), new Drill(), new RightHandTap(), new LeftHandTap(),
                                                new Reamer(), new Bore(), new CounterBore(), new CounterSink(),
                                                new EndMill(), new SphereMill(), new ChamferMill(), new FaceMill(), new SlotMill(),
                                                new RadiusMill(), new DoveMill(), new TaperMill(), new LollipopMill(), new BullMill(), new CustomMill()});
        }

        /// <summary>
        /// generates from any basic data type a string for the Exchange file
        /// </summary>
        /// <param name="swText">data set</param>
        /// <returns>string</returns>
        string swFormat(object swText)
        {
            if (swText == null) return "";                                                     // if no value, so nothing to do
            // Types are matched by their full name: Int32 values are right-aligned to 6
            // characters, and doubles to 11 with four decimals, e.g. 12.5 becomes "    12.5000";
            // strings and other types use plain ToString, and null gives an empty cell.
            switch (swText.GetType().ToString())
            {
                case "System.Int":      return ((int)swText).ToString(nfi).PadLeft(6);          // but format parameter type specific
                case "System.Int32":    return ((Int32)swText).ToString(nfi).PadLeft(6);
                case "System.Double":   return ((double)swText).ToString("F4", nfi).PadLeft(11);
                default:                return swText.ToString();
            }
        }

        /// <summary>
        /// Outputs the tool data into the exchange file via StreamWriter
        /// </summary>
        /// <param name="tool">current tool</param>
        /// <param name="sw">open StreamWriter to the exchange file</param>
        void swOutputToolData(MCTool tool, StreamWriter sw)
        {
            Dictionary<string, object> o = new Dictionary<string, object>();
            // Every public property, inherited ones included, is read except the three type
            // descriptors, so each getter runs here. An exception in any of them stops the export,
            // even for a property that has no column.
            foreach (PropertyInfo p in tool.GetType().GetProperties())                   // o contains maybe more data as used in ExchangeFileColumns
                if (p.Name != "StyleId" && p.Name != "ToolType" && p.Name != "OldStyleToolType")
                    o.Add(p.Name, p.GetValue(tool, null));                               // all properties names that are used in ExchangeFileColumns are set as keys

            // Cells follow the order of ExchangeFileColumns, and names must match property names
            // exactly, since the dictionary lookup is case-sensitive. A name without a property
            // gives an empty cell; any ";" inside a value becomes "_" so it cannot split the row,
            // and every cell, the last one included, ends with ";".
            foreach (string c in ExchangeFileColumns)                                    // scan all properties in order setup in the Exchange file
            {
                object swText;
                sw.Write(((o.TryGetValue(c, out swText)) ? swFormat(swText) : "").Replace(";", "_") + ";"); // format parameter specific
            }
        }

        /// <summary>
        /// class variable with names that are used in the Excheange file
        /// </summary>
        List<string> ExchangeFileColumns = new List<string>(new string[]{
            "toolid", "tlno", "type", "active_turret", "station", "matl", "comment", "mfg",
            "mc", "chuck", "rad_type", "dia", "crad", "thds", "tip_angle", "ad_angle", 
            "flute_length", "oa_length", "shldr_length", "arbor_dia", "holder_dia", "holder_length",
            "doff", "loff", "feed", "plunge", "retract", "rpm", "coolant", "n_flutes",
            "ad_cycle", "am_cut_able", "ad_peck1", "am_rgh_x", "ad_peck2", "am_rgh_z", "ad_peck_clr", "am_fin_x",
            "ad_chip_break","am_fin_z", "ad_dwell", "ad_root_dia", "am_root_dia", "ad_shift", "am_thd_angle", "pilot_dia",
            "spindle_rot", "sfm", "fp", "mm", "cutting", "matclass_nr", "mat_nr", "mat_desc", "mat_quality"});

    }
}
