/*
 * Supplies the Jet/Access forms of the dialect pieces, using IIF, IsNull and the & operator, which
 * the base class fills into its shared templates. GetInstance hands out this class for
 * WTOleDbDataProvider. It also builds several queries entirely itself, such as the NC file list,
 * the part list of a tool and the duplo update statements.
 */
using System;

namespace Datos.TALLANOR.Util
{
    /// <summary>
    /// Original-MS-Jet, verwendet (noch) IIF(, , )
    /// </summary>
    public class WTOleDbDialectQueryProvider : WTGenericQueryProvider
    {
        public override string S_StockUpdaterTable(int stockAccountNr)
        {
            // Parts without any action on the stock account get a StockDiff of 0.
            return S_StockUpdaterTable_Query("IIF(StockDiff is null, 0,StockDiff)", stockAccountNr);
        }

        public override string S_NCOFMultiUse(string fullFileName)
        {
            // Adds a leading dot to stored extensions that lack one, so 'nc' and '.nc' both
            // compare as '.nc'.
            return S_NCOFMultiUse_Query(fullFileName,
                    "IIF(Left(FileExtension,1) = '.', FileExtension, '.' & FileExtension)"
                );
        }

        public override string S_LocationsTreeView()
        {
            // A location that names itself as parent is reported with -1.
            return S_LocationsTreeView_Query(
                    "IIF(UpLocationId = LocationId, -1, UpLocationId)"
                );
        }

        public override string S_NCGetObjectType()
        {
            // When @FRCStateEdit is true every type passes; otherwise only types with EnableRCTool
            // off are returned.
            return S_NCGetObjectType_Query("IIF(@FRCStateEdit, True, Not NCObjectTypes.EnableRCTool)");
        }

        public override string S_FindJob()
        {
            // Prefixes the letters T and S to the job type and status values.
            return S_FindJob_Query("'T' & JobType AS JobType, 'S' & Status AS Status");
        }

        public override string S_FindJobMaster()
        {
            return S_FindJobMaster_Query("'T' & JobType AS JobType");
        }

        public override string S_ToolDuplosUsage()
        {
            return S_ToolDuplosUsage_Query("'S' & Jobs.Status");
        }

        /// <summary>
        /// {0} is the folder, {1} an optional server-type condition inside the inner query, {2} an
        /// optional outer WHERE excluding one file and {3} the user. NCOTAllowed is 1 when one of
        /// the user's roles grants the type and null otherwise. DisplayName is the tool list's
        /// Ident when one is linked, else the file name. Version uses three digits from the latest
        /// revision, for example 12 gives 012 and 0 gives 001. When EnableRCTool is off, Version
        /// and Status are empty and RCState is 0.
        /// </summary>
        protected override string S_NCObjectsFilesList(int AppUserId, int NCFolderNr, int? IntServerType = null, int? NotNCOFNr = null)
        {
            return string.Format(
@"SELECT Nr,NCOTNr,NCObjectTypeCaption,DisplayName,Version,RCState,Status,UserIDModified,DateModified,Comment,NCOTAllowed FROM   (SELECT NCObjectsFiles.Nr,NCObjectTypes.Nr AS NCOTNr,NCObjectTypes.Caption AS NCObjectTypeCaption, NCOTAllowed, Iif(Isnull(NCObjectsFiles.ToolListNr), NCObjectsFiles.FileName, ToolLists.Ident) AS DisplayName, Iif(EnableRCTool, Format(Iif(NCObjectsFiles.Revision > 0, NCObjectsFiles.Revision, 1), '000'), '') AS Version, Iif(EnableRCTool,RevNCOFs.RCState,0) AS RCState, Iif(EnableRCTool, Ucase(LEFT(RCStates.Name, 1)), '') AS Status,UserIDModified,DateModified,Comment         FROM   ((((NCObjectsFiles                   INNER JOIN NCObjectTypes                     ON NCObjectsFiles.NCObjectTypeNr = NCObjectTypes.Nr) LEFT JOIN (SELECT DISTINCT 1 AS NCOTAllowed, NcObjectTypes.Nr AS NCOTNR FROM (NCObjectTypes INNER JOIN NCRoleObjectTypes ON NCRoleObjectTypes.NCObjectTypeNr = NCObjectTypes.Nr) INNER JOIN AppUserRoleLinks ON AppUserRoleLinks.UserRoleId = NCRoleObjectTypes.UserRoleId WHERE AppUserRoleLinks.AppUserId = {3}) AS UNCOT ON UNCOT.NCOTNR = NCObjectTypes.Nr)                  LEFT JOIN ToolLists                    ON ToolLists.Nr = NCObjectsFiles.ToolListNr)                 LEFT JOIN ((SELECT ID,NCObjectsFilesNr,Revision, IIF(ISNULL(ChangeToState),1,ChangeToState) AS RCState                            FROM   RCNCObjectsFiles,(SELECT NCObjectsFilesNr AS NCOFNr,MAX(Revision) AS MaxRevision                                    FROM   RCNCObjectsFiles                                    GROUP  BY NCObjectsFilesNr) AS MaxRevsT                            WHERE  RCNCObjectsFiles.NCObjectsFilesNr = NCOFNr                                   AND Revision = MaxRevision) AS RevNCOFs                            LEFT JOIN RCStates                              ON RCStates.ID = RevNCOFs.RCState)                   ON NCObjectsFiles.Nr = RevNCOFs.NCObjectsFilesNr)         WHERE  NCObjectsFiles.NCFolderNr = {0} {1}) AS NCOFTable {2} ORDER  BY NCObjectTypeCaption,DisplayName,Nr ",
            NCFolderNr,
            IntServerType.HasValue ? string.Format("AND NCObjectTypes.InternalServerType = {0}", IntServerType) : "",
            NotNCOFNr.HasValue ? string.Format("WHERE Nr <> {0}", NotNCOFNr) : "",
            AppUserId
            );
        }

        protected override string S_BuildBLOBSizeSQLString_token_tpl
        {
            get
            {
                // Gives 0 for a null column and twice its LEN otherwise; the base class adds one
                // such term per byte-array column.
                return "IIF(ISNULL({0}), 0, 2*LEN({0}))";
            }
        }

        protected override string rcStateQPart()
        {
            // A part or tool without an RC revision counts as state 1.
            return "IIF(ISNULL(RCState),1,RCState)";
        }

        protected override string toolSizeQPart()
        {
            // A tool with Size 0 takes one unit of space.
            return "IIF(Tools.[Size]=0,1,Tools.[Size])";
        }

        public override string S_PartListQuery(long toolNr)
        {
            // Returns the parts of one tool in ToolParts.Pos order, with picture data where a
            // picture exists. DMC and CLength are 0 for mask numbers 17 and 18, XInfluence uses
            // the adjusted X value when it is nonzero, and Clutch is False for adapters.
            return string.Format(@"SELECT ToolParts.AdjDMVal, ToolParts.AdjZVal, ToolParts.AdjArcVal, ToolParts.AdjXVal, Parts.ID, Parts.Cutter, Parts.AddOn, Parts.NameGiving, Parts.Adapter, IIf(Parts.Adapter,False,Parts.Clutch) AS Clutch, Parts.MeasurePoint, Parts.NonMetric, IIf([Parts].[MaskNr]=17 Or [Parts].[MaskNr]=18,0,[Parts].[DMC]) AS DMC, Parts.AdjDM, Parts.DMChange, Parts.DMMin, Parts.KeyWord,Parts.CRadius,Parts.MaskNr,Parts.CMainArc,Parts.CFreeArc,Parts.CArc,Parts.CWidth,Parts.DMNose,Parts.Teeth,Parts.Descript,Parts.Design,Parts.UClass,Parts.CenterCut,Parts.Sense,Parts.Sort,Parts.UNorm, IIf([Parts].[MaskNr]=17 Or [Parts].[MaskNr]=18,0,[Parts].[CLength]) AS CLength, Parts.Length, Parts.ZInfluence, IIf([adjxval]<>0,[adjxval],[Parts]![xinfluence]) AS XInfluence, IIf(ToolParts.AdjArcVal<>0,True,False) AS AdjArc, Parts.ArcInfluence, Parts.DMConflict, Parts.ZConflict, Parts.ZNose, Parts.Weight, Parts.OPrice, 0 AS AutoZ, PartPics.PicDraft1, PartPics.Ref1Z, PartPics.Ref1X, PartPics.Size1Z, PartPics.Size1X, PartPics.PicDraft2, PartPics.Ref2Z, PartPics.Ref2X, PartPics.Size2Z, PartPics.Size2X, PartPics.Nr, PartPics.ID FROM PartPics RIGHT JOIN (Tools INNER JOIN (Parts INNER JOIN ToolParts ON Parts.ID = ToolParts.PartID) ON Tools.Nr = ToolParts.ToolNr) ON PartPics.ID = Parts.PartPicID WHERE (((Tools.Nr)={0})) ORDER BY Tools.Nr, ToolParts.Pos;", toolNr);
        }

        protected override string S_NCMachines_DBMSpecific
        {
            get
            {
                // Shows only the name when there is no description, else "Name - Descript".
                return "IIF(ISNULL(NCMachines.Descript), NCMachines.Name, NCMachines.Name + ' - ' + NCMachines.Descript)";
            }
        }

        protected override string S_NetCalc_CheckStock_DBMSpecific
        {
            get
            {
                // A part without actions on the stock account has a balance of 0, so all of what
                // it needs counts as missing.
                return "IIF(IsNull(TotAccountValue), 0, TotAccountValue)";
            }
        }

        public override string S_LastGenericWSIndex(string NewGenericNamePrefix)
        {
            // Reads the number after the three-character prefix, for example prefix "WS-" and name
            // "WS-12" give 12, highest first. Only the first three characters of the name are
            // compared with the prefix.
            return string.Format("SELECT Val(Mid(Name,4)) AS WSCounter FROM Workstations WHERE LEFT(Name,3) = '{0}' ORDER BY Val(Mid(Name,4)) DESC", EscapeSqlLiteral(NewGenericNamePrefix));
        }

        /// <summary>
        /// Sets Measured only on tool-list duplos of the job whose previous location differs from
        /// the current one; the inner joins also require the tool and the job's location to exist.
        /// </summary>
        public override string U_ToolDuplosMeasured()
        {
            // parameters: MeasureDate, JobId
            return "UPDATE (((Jobs INNER JOIN JobDuplos ON JobDuplos.JobId = Jobs.Id) INNER JOIN ToolDuplos ON ToolDuplos.Id = JobDuplos.DuploId) INNER JOIN Tools ON Tools.Nr = ToolDuplos.ToolNr) INNER JOIN Locations ON Locations.LocationId = Jobs.MLocationId SET ToolDuplos.Measured = @MeasureDate WHERE (NOT JobDuplos.ToolListTool IS NULL) AND (ToolDuplos.PrevLoc <> ToolDuplos.CurLoc) AND (Jobs.Id = @JobId);";
        }

        /// <summary>
        /// Sets LastUsed on every duplo of the job that is linked to a tool-list tool.
        /// </summary>
        public override string U_ToolDuplosLastUsed()
        {
            // parameters: LastUseDate, JobId
            return "UPDATE Jobs INNER JOIN (ToolDuplos INNER JOIN JobDuplos ON ToolDuplos.Id = JobDuplos.DuploId) ON Jobs.Id = JobDuplos.JobId SET LastUsed = @LastUseDate WHERE (JobDuplos.ToolListTool Is Not Null) AND (Jobs.Id = @JobId);";
        }
    }
}
