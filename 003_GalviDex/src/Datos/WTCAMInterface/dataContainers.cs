using System.Data;
using GalviDex.Base;

namespace Datos.WTCAMInterface
{
    #region Part

    /// <summary>
    /// One part (Parts row) of an assembled tool, read by IFDataGenerator.GetPart. Database nulls
    /// become 0 or an empty string, as in ToolParts.
    /// </summary>
    public class Part
    {
        /// <summary>Parts.ID; equal IDs mean the same part (monoblock check).</summary>
        public int ID;
        /// <summary>Manufacturer ID.</summary>
        public string MID;
        public string Descript;
        /// <summary>Dorriria tool number (mask) of the part, and its sub number.</summary>
        public int MaskNr;
        public int MasksSubNr;
        /// <summary>Cutting number (UNr); null reads as 0.</summary>
        public int UNr;
        /// <summary>Diameters: NG, nose, conflict, neck, first match size.</summary>
        public double DMC;
        public double DMNose;
        public double DMConflict;
        public double NeckDia;
        public double MatchSize1;
        /// <summary>Lengths and Z values.</summary>
        public double CLength;
        public double UseLength;
        public double CWidth;
        public double ZNose;
        public double ZMin;
        public double ZConflict;
        /// <summary>Arcs (angles).</summary>
        public double CArc;
        public double CFreeArc;
        public double CMainArc;
        /// <summary>Offsets of this part against the part below it in the holder chain.</summary>
        public double XInfluence;
        public double ZInfluence;
        public double ArcInfluence;
        public double ArcInfluenceX;
        public double ArcInfluenceZ;

        public Part(DataRow dr)
        {
            ID = IFDataGenerator.dtSetField_int(dr["Id"]);
            MID = IFDataGenerator.dtSetField_string(dr["MID"]);
            Descript = IFDataGenerator.dtSetField_string(dr["Descript"]);
            MaskNr = IFDataGenerator.dtSetField_int(dr["MaskNr"]);
            MasksSubNr = IFDataGenerator.dtSetField_int(dr["MasksSubNr"]);
            UNr = IFDataGenerator.dtSetField_int(dr["UNr"]);
            DMC = IFDataGenerator.dtSetField_double(dr["DMC"]);
            DMNose = IFDataGenerator.dtSetField_double(dr["DMNose"]);
            DMConflict = IFDataGenerator.dtSetField_double(dr["DMConflict"]);
            NeckDia = IFDataGenerator.dtSetField_double(dr["NeckDia"]);
            MatchSize1 = IFDataGenerator.dtSetField_double(dr["MatchSize1"]);
            CLength = IFDataGenerator.dtSetField_double(dr["CLength"]);
            UseLength = IFDataGenerator.dtSetField_double(dr["UseLength"]);
            CWidth = IFDataGenerator.dtSetField_double(dr["CWidth"]);
            ZNose = IFDataGenerator.dtSetField_double(dr["ZNose"]);
            ZMin = IFDataGenerator.dtSetField_double(dr["ZMin"]);
            ZConflict = IFDataGenerator.dtSetField_double(dr["ZConflict"]);
            CArc = IFDataGenerator.dtSetField_double(dr["CArc"]);
            CFreeArc = IFDataGenerator.dtSetField_double(dr["CFreeArc"]);
            CMainArc = IFDataGenerator.dtSetField_double(dr["CMainArc"]);
            XInfluence = IFDataGenerator.dtSetField_double(dr["XInfluence"]);
            ZInfluence = IFDataGenerator.dtSetField_double(dr["ZInfluence"]);
            ArcInfluence = IFDataGenerator.dtSetField_double(dr["ArcInfluence"]);
            ArcInfluenceX = IFDataGenerator.dtSetField_double(dr["ArcInfluenceX"]);
            ArcInfluenceZ = IFDataGenerator.dtSetField_double(dr["ArcInfluenceZ"]);
        }
    } // END Part class
    #endregion

    #region cutDataContainer

    /// <summary>
    /// One cutting data set (CutData row with its material and material class), read by
    /// IFDataGenerator.generateCutData. Only columns both the 2010 and the older query return are
    /// read, so the TypeOfCut columns may be missing.
    /// </summary>
    public class cutDataContainer
    {
        /// <summary>CutData.Nr</summary>
        public int Nr;
        /// <summary>Material number; a cut data set without a material reads as 0.</summary>
        public int MatNr;
        /// <summary>Material class number.</summary>
        public int MatClass;
        public string MatDesc;
        public string MatQuality;
        /// <summary>Feed, spindle speed, cutting width and depth.</summary>
        public double F;
        public double S;
        public double ae;
        public double ap;

        public cutDataContainer(DataRow dr)
        {
            Nr = IFDataGenerator.dtSetField_int(dr["Nr"]);
            MatNr = IFDataGenerator.dtSetField_int(dr["MaterialNr"]);
            MatClass = IFDataGenerator.dtSetField_int(dr["MatClassNr"]);
            MatDesc = IFDataGenerator.dtSetField_string(dr["Description"]);
            MatQuality = IFDataGenerator.dtSetField_string(dr["Quality"]);
            F = IFDataGenerator.dtSetField_double(dr["F"]);
            S = IFDataGenerator.dtSetField_double(dr["S"]);
            ae = IFDataGenerator.dtSetField_double(dr["ae"]);
            ap = IFDataGenerator.dtSetField_double(dr["ap"]);
        }
    } // END cutDataContainer class
    #endregion

    #region ToolListData

    /// <summary>
    /// The tool list entry (ToolList row) of a tool exported with its list.
    /// </summary>
    public class ToolListData
    {
        /// <summary>Turret; null reads as 0.</summary>
        public int Revolver;
        /// <summary>Diameter and length offset numbers; null when not set.</summary>
        public int? D;
        public int? H;

        public ToolListData(DataRow dr)
        {
            Revolver = IFDataGenerator.dtSetField_int(dr["Revolver"]);
            D = WTDataProvider.GetFieldValueAsNullableInt(dr, "D");
            H = WTDataProvider.GetFieldValueAsNullableInt(dr, "H");
        }
    } // END ToolListData class
    #endregion

    #region toolListDataContainer

    /// <summary>
    /// The tool list header (ToolLists row) of a list export. GSign, which only the 2010 query
    /// returns, is not read.
    /// </summary>
    public class toolListDataContainer
    {
        public int Nr;
        public string Ident;
        /// <summary>Material and material class of the list; null when not set.</summary>
        public int? MaterialNr;
        public int? MatClassNr;

        public toolListDataContainer(DataRow dr)
        {
            Nr = IFDataGenerator.dtSetField_int(dr["Nr"]);
            Ident = IFDataGenerator.dtSetField_string(dr["Ident"]);
            MaterialNr = WTDataProvider.GetFieldValueAsNullableInt(dr, "MaterialNr");
            MatClassNr = WTDataProvider.GetFieldValueAsNullableInt(dr, "MatClassNr");
        }
    } // END toolListDataContainer class
    #endregion
}
