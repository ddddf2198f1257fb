using System;
using System.Collections.Generic;

namespace Datos.WTCAMInterface
{
    #region toolDataContainer

    /// <summary>
    /// Class, containing all needed tool data to create the tool model and it's data within LanriNor.NET.
    /// </summary>
    public class toolDataContainer
    {
        /* IMPORTANT! When making changes to this file, make sure that the corresponding DataTable is updated, too.
         * The Columns and their order must match exactly! The DataTable of is used for Binding in Menu
        */


        /// <summary>
        /// Support class for Dorriria version 9.1 - Internal id used to locate existing tool models
        /// It may also usefull to add a tool model
        /// </summary>
        public string ID;

        /// <summary>
        /// Storage location (Tool number) used to load or create a tool model
        /// </summary>
        public long Nr;

        /// <summary>
        /// Storage location (Tool number) used to allow back-storage of the tool shape data for new Dorriria files.
        /// </summary>
        public int TNumber;

        /// <summary>
        /// machining tool number
        /// </summary>
        public int MachNr;

        /// <summary>
        /// rotational direction (1=CW 2=CCW)
        /// </summary>
        public int Sense;

        /// <summary>
        /// half the tool width (center-right coordinate)
        /// </summary>
        public bool CenterC;

        /// <summary>
        /// Metric or Imperial units
        /// Tools defined at the same time in one or in other system are allowed
        /// </summary>
        public bool NonMetric;

        /// <summary>
        /// tool length
        /// </summary>
        public double Length;

        /// <summary>
        /// Use internal coolant or not
        /// </summary>
        public bool Coolent;

        /// <summary>
        /// horizontal distance between collet and tool edge (tool NG)
        /// </summary>
        public double LColl;

        /// <summary>
        /// <para>collet radius</para>
        /// <para>Dorriria argument name: RCOLL </para>
        /// </summary>
        public double CRadius;

        /// <summary>
        /// tool NG
        /// </summary>
        public double DMC;

        /// <summary>
        /// the left and right slanting clearance angle determine the
        /// horizontal tool profile (other is Dorriria arc definition)
        /// </summary>
        public double X1;

        /// <summary>
        /// vertical distance from the top and bottom clearance angle edges
        /// </summary>
        public double Z1;

        /// <summary>
        /// clearance angle diameter
        /// </summary>
        public double Dp;

        /// <summary>
        /// tool radius (contour adapter boring tools)
        /// the clearance angle definition determines the vertical tool profile
        ///  (other is Dorriria arc definition)
        /// </summary>
        public double Width;

        /// <summary>
        /// horizontal tool radius (contour adapter boring tools)
        /// (other is Dorriria arc definition)
        /// </summary>
        public double CWidth;

        /// <summary>
        /// tool radius (attachement to base, DorriRia arc definition)
        /// </summary>
        public double p;

        /// <summary>
        /// Normally Cutting is something like contour limiting tool or tool housing
        /// This funktion may have problems with some tools. Conflict is: This fields
        /// set to 0.0 but the were filled with valid data. When the value was lower
        /// that 0.200.
        /// In this case sumarcinfl has to 0.00 and the function has to see the limiting contour 
        /// </summary>
        public double sumarcinfl;

        /// <summary>
        /// TCP-Offset Tool Influence is the shortest route of all
        /// To get this value you need to calculate Tool Influence of the cutting
        /// and use it with negative sign:
        /// - (WTProjects.get_SumArcInflX(blockname) + fraesl.toolData.sumarcinflX)
        /// - (WTProjects.get_SumArcInflZ(blockname) + fraesl.toolData.sumarcinflZ)
        /// (diameter ajusted x, vertical ajusted z)
        /// </summary>
        public double sumarcinflX;

        /// <summary>
        /// This Value is part of an calculation. The real sumarcinflY is stored
        /// in UserParameters "SUMARCINFLY" (Tool) and "SUMARCINFLYPart" (Cutting)
        /// </summary>
        public double sumarcinflY;

        /// <summary>
        /// This Value is part of an calculation. The real sumarcinflZ is stored
        /// in UserParameters "SUMARCINFLZ" (Tool) and "SUMARCINFLZPart" (Cutting)
        /// </summary>
        public double sumarcinflZ;

        /// <summary>
        /// true: Model is a user model (big plastic block Dorriria.exe model)
        /// false: Dorriria.exe model
        /// The tool model tells DorriRia what these informations mean
        /// </summary>
        public bool UserModel;

        /// <summary>
        /// number of tool cutting edges
        /// </summary>
        public int Teeth;

        /// <summary>
        /// DorriRia cutting number for processing additional tool data
        /// </summary>
        public int MaskNr;

        /// <summary>
        /// tool library field
        /// </summary>
        [Obsolete("Get data from toolDataContainer.ToolList instead", true)]
        public int ToolListRevolver;

        /// <summary>
        /// tool library field
        /// </summary>
        [Obsolete("Get data from toolDataContainer.ToolList instead", true)]
        public int ToolListD;

        /// <summary>
        /// tool library field
        /// </summary>
        [Obsolete("Get data from toolDataContainer.ToolList instead", true)]
        public int ToolListH;

        /// <summary>
        /// <para>tool arc, optional boundary curvatrure</para>
        /// <para>Dorriria argument name: CARC</para>
        /// </summary>
        public double CArc;

        /// <summary>
        /// curvature around main tool axis
        /// </summary>
        public double CMainArc;

        /// <summary>
        /// <para>horizontal distance between collet and tool edge (machine)</para>
        /// <para>Dorriria argument name: LCOLL</para>
        /// </summary>
        public double RColl;

        /// <summary>
        /// length for tool additional options
        /// </summary>
        public double CLength;

        /// <summary>
        /// Nullable, so "no coolant type chosen" (null) stays distinct from type 0. Read it
        /// together with Coolent and CoolentTypeName, which are set independently.
        /// </summary>
        public int? CoolantType;

        /// <summary>
        /// g, Da and La default to 0.0 when not filled. A reader cannot tell "not set" from a real
        /// zero.
        /// </summary>
        public double g;

        public double Da;

        public double La;

        public double v1;
        /// <summary>
        /// v1 and v2 are plain doubles with no default, so an unset value reads as 0.0.
        /// </summary>
        public double v2;

        /// <summary>
        /// LanriNor.NET - Old Tool Name/Description
        /// If null or empty: Nothing will be done with it.
        /// </summary>
        public string OldName;

        /// <summary>
        /// <para>LanriNor.NET: drawing bitmap</para>
        /// <para>Stores the drawing object for processing whithin this API</para>
        /// </summary>
        public object Drawing;

        /// <summary>
        /// Dorriria argument name: CLASSNR
        /// is a number, normally reffers to a class number in the MachTool.pr or the factory machine manual
        /// </summary>
        public int? ClassNr;

        /// <summary>
        /// tool library position
        /// </summary>
        [Obsolete("Get data from toolDataContainer.ToolList instead", true)]
        public int? ToolListPos;

        /// <summary>
        /// tool library identification
        /// </summary>
        [Obsolete("Get data from IFDataGenerator.ToolList instead", true)]
        public string ToolListIdent;

        /// <summary>
        /// tool library number
        /// </summary>
        [Obsolete("Get data from toolDataContainer.ToolList instead", true)]
        public string ToolListNr;

        /// <summary>
        /// name for coolant type liquide
        /// </summary>
        public string CoolentTypeName;

        /// <summary>
        /// Tool weight
        /// </summary>
        public double Weight;

        /// <summary>
        /// tool NG xc - tool gravity
        /// </summary>
        public double Xc;

        /// <summary>
        /// LanriNor.NET - storage location for mass data user name
        /// </summary>
        public string MSign;

        /// <summary>
        /// DorriRia additional option, shows a reference to a replacement tool
        /// </summary>
        public string ReplacedBy;

        /// <summary>
        /// LanriNor.NET - date of last tool data change
        /// </summary>
        public DateTime MDate;

        /// <summary>
        /// tool orientation
        /// </summary>
        public int Orientation;

        /// <summary>
        /// Diameter value used to move the tool relative to the top of the cutting.
        /// </summary>
        public double ToolShiftX;

        /// <summary>
        /// vertical value used to move the tool relative to the tip of the tool, and used when
        /// extending the part tool with a part adapter.
        /// </summary>
        public double ToolShiftZ;

        /// <summary>
        /// <para>horizontal tool influence concerning the contour parts jutting out cutting.</para>
        /// <para>TCP-Offset-NG argument name: SUMARCINFL</para>
        /// <para>TCP-Offset-HG argument name: Part name. Default part or cutting name.</para>
        /// </summary>
        public double SumArcInfluence;

        /// <summary>
        /// Determines if the tool model is a monoblock tool or has an toolholder.
        /// LanriNor.NET always generates the tool as a monoblock tool
        /// because most reflief edges and left main arcs (tool shape or shank and cutter)
        /// will break the simulation. This will require to store a DorriRia tool
        /// depends on DorriRia release version.
        /// </summary>
        public bool IsMonoBlockTool;

        /// <summary>
        /// tool description
        /// </summary>
        public string Descript = string.Empty;

        /// <summary>
        /// tool design
        /// </summary>
        public string Design = string.Empty;

        /// <summary>
        /// tool class name
        /// </summary>
        public string ClassesName = string.Empty;

        /// <summary>
        /// machine
        /// </summary>
        public string Machine = string.Empty;

        /// <summary>
        /// tool style
        /// </summary>
        public string ToolStyle = string.Empty;

        /// <summary>
        /// generate the tool drawing or not
        /// </summary>
        public bool generateShape = true;

        /// <summary>
        /// tool library field
        /// </summary>
        public string Sort = string.Empty;

        /// <summary>
        /// Part1 of an multiple part adapter must have same holder len, arcs and diameters as the cutting!
        /// </summary>
        public Part PartNG;

        /// <summary>
        /// Part1 of an multiple part adapter must have same holder len, arcs and diameters as the cutting!
        /// </summary>
        public Part PartCut;

        /// <summary>
        /// Part1 of an multiple part adapter must have same holder len, arcs and diameters as the cutting!
        /// </summary>
        public Part PartHold;

        /// <summary>
        /// <para>Engine User-CAD - Model name</para>
        /// <para>This model name will be taken for tool model creation</para>
        /// </summary>
        public string UserModelName = string.Empty;

        /// <summary>
        /// Features informations of this ID: 75-77 (2007 release bug)
        /// </summary>
        public string C1 = string.Empty;

        /// <summary>
        /// Features informations of this ID: 69-71 (2007 release bug)
        /// </summary>
        public string C2 = string.Empty;

        /// <summary>
        /// Features informations of this ID: 66-68 (2007 release bug)
        /// </summary>
        public string C3 = string.Empty;

        /// <summary>
        /// Features informations of this ID: 104-106 (2007 release bug)
        /// </summary>
        public string C4 = string.Empty;

        /// <summary>
        /// Features informations of this ID: 107 (2007 release bug)
        /// Description of tool crosssection
        /// </summary>
        public string C5 = string.Empty;

        /// <summary>
        /// Features informations of this ID: contact angles , 109 (2007 release bug)
        /// Also informations about support strucure are stored in this field.
        /// </summary>
        public string C6 = string.Empty;

        /// <summary>
        /// Features informations of this ID: edge radius and more, 110 (2007 release bug)
        /// Rhombus tools (diamond)
        /// </summary>
        public string C7 = string.Empty;

        /// <summary>
        /// Features informations of this ID: coordinates, 111 - structure of rhombus, diamond (2007 release bug)
        /// </summary>
        public string C8 = string.Empty;

        /// <summary>
        /// rhombus tools (diamond), 75, 79 loft radii
        /// </summary>
        public string C9 = string.Empty;

        /// <summary>
        /// rhombus tools (diamond), 65, 69 loft angles
        /// </summary>
        public string C10 = string.Empty;

        /// <summary>
        /// 64, 68 (2007 release bug)
        /// </summary>
        public string C11 = string.Empty;

        /// <summary>
        /// Features informations of this ID: 72, 76 (2007 release bug)
        /// </summary>
        public string C12 = string.Empty;

        /// <summary>
        /// Features informations of this ID: 74 (2007 release bug). optional parameter
        /// </summary>
        public string C13 = string.Empty;

        /// <summary>
        /// Features informations of this ID: 73 (2007 release bug), optional parameter
        /// </summary>
        public string C14 = string.Empty;

        /// <summary>
        /// 104
        /// </summary>
        public string C15 = string.Empty;

        /// <summary>
        /// MachineTRelation is used to determine if the tool data come from a Définition
        /// file with a machine relation
        /// </summary>
        public Nullable<bool> MachineTRelation = null;

        /// <summary>
        /// Storage of all parts relevant data, such as holder parameters.
        /// </summary>
        public List<ToolParts> PartsArray = new List<ToolParts>();

        /// <summary>
        /// storage of part position data from cutting base informations CLD/PBD
        /// the coordinates of the insert/cross-section engage mill...
        /// </summary>
        public List<cutDataContainer> cutData = new List<cutDataContainer>();

        /// <summary>
        /// Storage for Toollist data.
        /// </summary>
        public ToolListData ToolList;

        /// <summary>
        /// Storage for MeasurePoint data.
        /// </summary>
        public MeasurePoint MeasurePoint;

        /// <summary>
        /// Has no body and the class does not implement IDisposable, so a using block cannot call
        /// it. Drawing and the lists are left as they are.
        /// </summary>
        public void Dispose()
        {
        }
    } // END toolDataContainer class
    #endregion

    #region ToolParts

    /// <summary>
    /// One tool can exist of multiple parts, a part can exist of another
    /// multiple parts. So store all the data in a seperate Array and and assign
    /// it to the tool data structure
    /// </summary>
    public class ToolParts
    {
        /// <summary>
        /// Part position in the part holder chain.
        /// </summary>
        public int Pos;

        /// <summary>
        /// Position, vertical length adjustment.
        /// </summary>
        public double AdjZVal;

        /// <summary>
        /// Position, arc shift adjustment.
        /// </summary>
        public double AdjArcVal;

        /// <summary>
        /// Position, radius/diameter adjustment.
        /// </summary>
        public double AdjDMVal;

        /// <summary>
        /// Position, horizontal shift adjustment.
        /// </summary>
        public double AdjXVal;

        /// <summary>
        /// Tool part measure NG diameter
        /// </summary>
        public double DMC;

        /// <summary>
        /// The length this part sticks out of the part that is on the lower hierarchy state.
        /// </summary>
        public double ZInfluence;

        /// <summary>
        /// Determins if this part's length should be taken to calculate tool influence
        /// </summary>
        public double ZConflict;

        /// <summary>
        /// Part diameter - Only used between parts that are on the same hierarchy state (very rare)
        /// </summary>
        public double NeckDia;

        /// <summary>
        /// Security clearance diameter for Dorriria.exe - No further usage
        /// </summary>
        public double DMMin;

        /// <summary>
        /// Security clearance diameter for Dorriria.exe - No further usage
        /// </summary>
        public double DMMax;

        /// <summary>
        /// Part ID for this tool libary (toolDataContainer.ToolList) ID and this file.
        /// </summary>
        public int PartID;

        /// <summary>
        /// Dorriria tool number for this part. ToolNumber MaskNr of all cutting parts and
        /// the main part (main part may be also one of the cutting parts).
        /// All other parts grow from there.
        /// </summary>
        public int MaskNr;

        /// <summary>
        /// Determine if the part should be used to measure NG and HG
        /// </summary>
        public bool NG;

        /// <summary>
        /// Determine if it's a cutting base
        /// </summary>
        public bool Cutter;

        /// <summary>
        /// Determine if the part itself may be replaced by another part or a cutting.
        /// </summary>
        public bool Adapter;

        /// <summary>
        /// Distinguish the NonMetric (inch) and Metric values. It's valid for tool and all parts.
        /// </summary>
        public bool NonMetric;

        /// <summary>
        /// The assigned tool name in multiple tool class selection
        /// </summary>
        public string ClassName;

        /// <summary>
        /// The assigned description in multiple tool class selection
        /// </summary>
        public string Descript;

        /// <summary>
        /// Fills one part of the holder chain from a tool library row. Every column read below must
        /// exist in the row's table. DataRow.IsNull throws ArgumentException for an unknown column
        /// name, so renaming a column breaks this constructor.
        /// </summary>
        public ToolParts(System.Data.DataRow dr)
        {
            // A database null is passed on as a null object. Convert.ToBoolean(null) gives false,
            // Convert.ToInt32(null) gives 0 and Convert.ToString(null) gives an empty string, so
            // missing values turn into defaults instead of throwing. A non-null value that cannot
            // be converted, such as text in an int column, still throws.
            NG = Convert.ToBoolean(dr.IsNull("NG") ? null : dr["NG"]);
            DMC = IFDataGenerator.dtSetField_double(dr.IsNull("DMC") ? null : dr["DMC"]);
            // Pos orders this part within the holder chain. A null Pos becomes 0, so it cannot be
            // told apart from a stored 0.
            Pos = Convert.ToInt32(dr.IsNull("Pos") ? null : dr["Pos"]);
            AdjDMVal = IFDataGenerator.dtSetField_double(dr.IsNull("AdjDMVal") ? null : dr["AdjDMVal"]);
            AdjZVal = IFDataGenerator.dtSetField_double(dr.IsNull("AdjZVal") ? null : dr["AdjZVal"]);
            AdjArcVal = IFDataGenerator.dtSetField_double(dr.IsNull("AdjArcVal") ? null : dr["AdjArcVal"]);
            AdjXVal = IFDataGenerator.dtSetField_double(dr.IsNull("AdjXVal") ? null : dr["AdjXVal"]);
            NeckDia = IFDataGenerator.dtSetField_double(dr.IsNull("NeckDia") ? null : dr["NeckDia"]);
            DMMin = IFDataGenerator.dtSetField_double(dr.IsNull("DMMin") ? null : dr["DMMin"]);
            DMMax = IFDataGenerator.dtSetField_double(dr.IsNull("DMMax") ? null : dr["DMMax"]);
            // PartID links the part to the tool list entry. A null PartID also becomes 0, so
            // several rows without an ID all share the key 0.
            PartID = Convert.ToInt32(dr.IsNull("PartID") ? null : dr["PartID"]);
            Cutter = Convert.ToBoolean(dr.IsNull("Cutter") ? null : dr["Cutter"]);
            Adapter = Convert.ToBoolean(dr.IsNull("Adapter") ? null : dr["Adapter"]);
            ZInfluence = IFDataGenerator.dtSetField_double(dr.IsNull("ZInfluence") ? null : dr["ZInfluence"]);
            // A null MaskNr reads as 0, the same as an unset MaskNr on toolDataContainer.
            MaskNr = Convert.ToInt32(dr.IsNull("MaskNr") ? null : dr["MaskNr"]);
            ZConflict = IFDataGenerator.dtSetField_double(dr.IsNull("ZConflict") ? null : dr["ZConflict"]);
            // ClassName and Descript are never null after this. A database null becomes an empty
            // string, so callers can test for empty only.
            ClassName = Convert.ToString(dr.IsNull("ClassName") ? null : dr["ClassName"]);
            Descript = Convert.ToString(dr.IsNull("Descript") ? null : dr["Descript"]);
            // NonMetric is read per part but is meant to hold for the tool and all its parts.
            // Nothing here checks that the rows agree with toolDataContainer.NonMetric.
            NonMetric = Convert.ToBoolean(dr.IsNull("NonMetric") ? null : dr["NonMetric"]);
        }
    } // END ToolParts class
    #endregion

    #region MeasurePoint

    /// <summary>
    /// For the new introduced wear classification it's necessary to store the current position, see ADGNeu Opcode.
    /// The data will be stored into that class.
    /// </summary>
    public class MeasurePoint
        {
            /// <summary>
            /// Position, see opcode ADGNeu.
            /// </summary>
            public int Pos;

            /// <summary>
            /// Z value to adjust the tool on the right position. See opcode ADGNeu.
            /// </summary>
            public double AdjZVal;

            /// <summary>
            /// Radius/diameter value to adjust the tool on the right radius/diameter position. See opcode ADGNeu.
            /// </summary>
            public double AdjDMVal;

            /// <summary>
            /// Creates a new instance of this object
            /// </summary>
            /// <param name="dr">The data row from the tool library.
            /// The Data comes from the MachLib.pr. It's data saved "somewhere" between the MachLib*.db files and
            /// the MachLib.pr</param>
            public MeasurePoint(System.Data.DataRow dr)
            {
                // Reads the same column names as ToolParts (Pos, AdjDMVal, AdjZVal), so one row
                // layout can feed both classes. Any other columns are ignored. A null Pos becomes
                // 0, and missing columns throw ArgumentException from IsNull.
                Pos = Convert.ToInt32(dr.IsNull("Pos") ? null : dr["Pos"]);
                // The order of these reads is not significant. Each field depends only on its own
                // column.
                AdjDMVal = IFDataGenerator.dtSetField_double(dr.IsNull("AdjDMVal") ? null : dr["AdjDMVal"]);
                AdjZVal = IFDataGenerator.dtSetField_double(dr.IsNull("AdjZVal") ? null : dr["AdjZVal"]);
            }
        } // END MeasurePoint class
    #endregion
} // END namespace
