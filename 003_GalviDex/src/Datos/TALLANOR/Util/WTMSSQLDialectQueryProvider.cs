/*
 * Supplies the T-SQL pieces that the generic query provider's `*_Query` methods insert into
 * statements shared by all databases. Most overrides return only an expression or condition, and
 * the base class builds the full query around it. A few return complete statements or templates:
 * the NC object file list, the part list, the workstation counter and the two `ToolDuplos`
 * updates. The `@` parameters in some of them are bound by whoever runs the command.
 */
using System;

namespace Datos.TALLANOR.Util
{
    /// <summary>
    /// SQL Server (T-SQL) dialect: CASE, ISNULL(x, y) and + with CAST where Jet uses IIF,
    /// ISNULL(x) and &amp;; booleans are bit columns holding 0 and 1.
    /// </summary>
    public class WTMSSQLDialectQueryProvider : WTGenericQueryProvider
    {
        /// <summary>
        /// A missing stock difference counts as 0 instead of turning the whole expression NULL.
        /// </summary>
        public override string S_StockUpdaterTable(int stockAccountNr)
        {
            return S_StockUpdaterTable_Query("ISNULL(StockDiff, 0)", stockAccountNr);
        }

        /// <summary>
        /// Extensions are given a leading dot, for example "nc" becomes ".nc" and ".nc" stays as it
        /// is.
        /// </summary>
        public override string S_NCOFMultiUse(string fullFileName)
        {
            return S_NCOFMultiUse_Query(fullFileName,
                    "CASE WHEN LEFT(FileExtension,1) = '.' THEN FileExtension ELSE '.' + FileExtension END"
                );
        }

        /// <summary>
        /// A location that is its own parent is reported with parent -1. For example, `LocationId`
        /// 7 with `UpLocationId` 7 gives -1.
        /// </summary>
        public override string S_LocationsTreeView()
        {
            return S_LocationsTreeView_Query(
                    "CASE WHEN UpLocationId = LocationId THEN -1 ELSE UpLocationId END"
                );
        }

        public override string S_NCGetObjectType()
        {
            return S_NCGetObjectType_Query("(@FRCStateEdit = 1 OR NCObjectTypes.EnableRCTool = 0)");
        }

        public override string S_FindJob()
        {
            // T-SQL would try to turn the string into a number when adding it to an int, so the
            // values are cast first. For example, `JobType` 3 becomes 'T3' and `Status` 2 becomes
            // 'S2'.
            return S_FindJob_Query("'T' + CAST(JobType AS varchar(10)) AS JobType, 'S' + CAST(Status AS varchar(10)) AS Status");
        }

        public override string S_FindJobMaster()
        {
            return S_FindJobMaster_Query("'T' + CAST(JobType AS varchar(10)) AS JobType");
        }

        public override string S_ToolDuplosUsage()
        {
            return S_ToolDuplosUsage_Query("'S' + CAST(Jobs.Status AS varchar(10))");
        }

        /// <summary>
        /// `{0}` is the folder and `{1}` an optional type filter ANDed into the inner WHERE. `{2}`
        /// is an optional outer WHERE that drops one file, and `{3}` is the user in the role
        /// subquery. Only the highest revision per file is joined. The version is padded to three
        /// digits, with revisions of 0 or less shown as 1: revision 0 gives "001" and revision 12
        /// gives "012". `NCOTAllowed` is 1 when one of the user's roles covers the type and NULL
        /// otherwise.
        /// </summary>
        protected override string S_NCObjectsFilesList(int AppUserId, int NCFolderNr, int? IntServerType = null, int? NotNCOFNr = null)
        {
            return string.Format(
@"SELECT Nr,NCOTNr,NCObjectTypeCaption,DisplayName,Version,RCState,Status,UserIDModified,DateModified,Comment,NCOTAllowed FROM   (SELECT NCObjectsFiles.Nr,NCObjectTypes.Nr AS NCOTNr,NCObjectTypes.Caption AS NCObjectTypeCaption, NCOTAllowed, CASE WHEN NCObjectsFiles.ToolListNr IS NULL THEN NCObjectsFiles.FileName ELSE ToolLists.Ident END AS DisplayName, CASE WHEN EnableRCTool <> 0 THEN RIGHT('00' + CAST(CASE WHEN NCObjectsFiles.Revision > 0 THEN NCObjectsFiles.Revision ELSE 1 END AS varchar(10)), 3) ELSE '' END AS Version, CASE WHEN EnableRCTool <> 0 THEN RevNCOFs.RCState ELSE 0 END AS RCState, CASE WHEN EnableRCTool <> 0 THEN UPPER(LEFT(RCStates.Name, 1)) ELSE '' END AS Status,UserIDModified,DateModified,Comment         FROM   ((((NCObjectsFiles                   INNER JOIN NCObjectTypes                     ON NCObjectsFiles.NCObjectTypeNr = NCObjectTypes.Nr) LEFT JOIN (SELECT DISTINCT 1 AS NCOTAllowed, NcObjectTypes.Nr AS NCOTNR FROM (NCObjectTypes INNER JOIN NCRoleObjectTypes ON NCRoleObjectTypes.NCObjectTypeNr = NCObjectTypes.Nr) INNER JOIN AppUserRoleLinks ON AppUserRoleLinks.UserRoleId = NCRoleObjectTypes.UserRoleId WHERE AppUserRoleLinks.AppUserId = {3}) AS UNCOT ON UNCOT.NCOTNR = NCObjectTypes.Nr)                  LEFT JOIN ToolLists                    ON ToolLists.Nr = NCObjectsFiles.ToolListNr)                 LEFT JOIN ((SELECT ID,NCObjectsFilesNr,Revision, ISNULL(ChangeToState,1) AS RCState                            FROM   RCNCObjectsFiles,(SELECT NCObjectsFilesNr AS NCOFNr,MAX(Revision) AS MaxRevision                                    FROM   RCNCObjectsFiles                                    GROUP  BY NCObjectsFilesNr) AS MaxRevsT                            WHERE  RCNCObjectsFiles.NCObjectsFilesNr = NCOFNr                                   AND Revision = MaxRevision) AS RevNCOFs                            LEFT JOIN RCStates                              ON RCStates.ID = RevNCOFs.RCState)                   ON NCObjectsFiles.Nr = RevNCOFs.NCObjectsFilesNr)         WHERE  NCObjectsFiles.NCFolderNr = {0} {1}) AS NCOFTable {2} ORDER  BY NCObjectTypeCaption,DisplayName,Nr ",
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
                // DATALENGTH counts bytes. Null counts as 0.
                return "ISNULL(DATALENGTH({0}), 0)";
            }
        }

        /// <summary>
        /// A missing state reads as 1, the same default the file list gives `ChangeToState`.
        /// </summary>
        protected override string rcStateQPart()
        {
            return "ISNULL(RCState,1)";
        }

        /// <summary>
        /// A size of 0 counts as 1, while any other size is kept.
        /// </summary>
        protected override string toolSizeQPart()
        {
            return "CASE WHEN Tools.[Size]=0 THEN 1 ELSE Tools.[Size] END";
        }

        /// <summary>
        /// For adapters, the clutch is cast to bit 0 so both CASE branches keep the bit type.
        /// `AdjArc` is 1 when an arc adjustment is set, and a non-zero `AdjXVal` replaces
        /// `XInfluence`. For masks 17 and 18, `DMC` and `CLength` read 0. The RIGHT JOIN keeps
        /// parts without a picture, and rows follow `ToolParts.Pos`.
        /// </summary>
        public override string S_PartListQuery(long toolNr)
        {
            return string.Format(@"SELECT ToolParts.AdjDMVal, ToolParts.AdjZVal, ToolParts.AdjArcVal, ToolParts.AdjXVal, Parts.ID, Parts.Cutter, Parts.AddOn, Parts.NameGiving, Parts.Adapter, CASE WHEN Parts.Adapter <> 0 THEN CAST(0 AS bit) ELSE Parts.Clutch END AS Clutch, Parts.MeasurePoint, Parts.NonMetric, CASE WHEN Parts.MaskNr=17 OR Parts.MaskNr=18 THEN 0 ELSE Parts.DMC END AS DMC, Parts.AdjDM, Parts.DMChange, Parts.DMMin, Parts.KeyWord,Parts.CRadius,Parts.MaskNr,Parts.CMainArc,Parts.CFreeArc,Parts.CArc,Parts.CWidth,Parts.DMNose,Parts.Teeth,Parts.Descript,Parts.Design,Parts.UClass,Parts.CenterCut,Parts.Sense,Parts.Sort,Parts.UNorm, CASE WHEN Parts.MaskNr=17 OR Parts.MaskNr=18 THEN 0 ELSE Parts.CLength END AS CLength, Parts.Length, Parts.ZInfluence, CASE WHEN ToolParts.AdjXVal<>0 THEN ToolParts.AdjXVal ELSE Parts.XInfluence END AS XInfluence, CAST(CASE WHEN ToolParts.AdjArcVal<>0 THEN 1 ELSE 0 END AS bit) AS AdjArc, Parts.ArcInfluence, Parts.DMConflict, Parts.ZConflict, Parts.ZNose, Parts.Weight, Parts.OPrice, 0 AS AutoZ, PartPics.PicDraft1, PartPics.Ref1Z, PartPics.Ref1X, PartPics.Size1Z, PartPics.Size1X, PartPics.PicDraft2, PartPics.Ref2Z, PartPics.Ref2X, PartPics.Size2Z, PartPics.Size2X, PartPics.Nr, PartPics.ID FROM PartPics RIGHT JOIN (Tools INNER JOIN (Parts INNER JOIN ToolParts ON Parts.ID = ToolParts.PartID) ON Tools.Nr = ToolParts.ToolNr) ON PartPics.ID = Parts.PartPicID WHERE (((Tools.Nr)={0})) ORDER BY Tools.Nr, ToolParts.Pos;", toolNr);
        }

        protected override string S_NCMachines_DBMSpecific
        {
            get
            {
                // Adding a NULL with + normally gives NULL in T-SQL, so a missing description
                // keeps the bare name: "M1" stays "M1", while "M1" with "Lathe" becomes "M1 -
                // Lathe".
                return "CASE WHEN NCMachines.Descript IS NULL THEN NCMachines.Name ELSE NCMachines.Name + ' - ' + NCMachines.Descript END";
            }
        }

        protected override string S_NetCalc_CheckStock_DBMSpecific
        {
            get
            {
                // A machine without an account total counts as 0.
                return "ISNULL(TotAccountValue, 0)";
            }
        }

        /// <summary>
        /// The three-character prefix is cut off and the rest is read as the counter. For example,
        /// with prefix "WSX", "WSX12" gives 12 and "WSXab" gives 0. The rows are sorted in
        /// descending order, so the first row holds the highest counter.
        /// </summary>
        public override string S_LastGenericWSIndex(string NewGenericNamePrefix)
        {
            // Like Jet's Val, a counter that is not a number reads as 0.
            return string.Format("SELECT ISNULL(TRY_CAST(SUBSTRING(Name,4,LEN(Name)) AS int), 0) AS WSCounter FROM Workstations WHERE LEFT(Name,3) = '{0}' ORDER BY WSCounter DESC", EscapeSqlLiteral(NewGenericNamePrefix));
        }

        /// <summary>
        /// T-SQL's UPDATE … FROM form is used. Only duplos of the given job with a tool-list tool
        /// whose previous and current locations differ are marked.
        /// </summary>
        public override string U_ToolDuplosMeasured()
        {
            // parameters: MeasureDate, JobId
            return "UPDATE ToolDuplos SET Measured = @MeasureDate FROM (((Jobs INNER JOIN JobDuplos ON JobDuplos.JobId = Jobs.Id) INNER JOIN ToolDuplos ON ToolDuplos.Id = JobDuplos.DuploId) INNER JOIN Tools ON Tools.Nr = ToolDuplos.ToolNr) INNER JOIN Locations ON Locations.LocationId = Jobs.MLocationId WHERE (NOT JobDuplos.ToolListTool IS NULL) AND (ToolDuplos.PrevLoc <> ToolDuplos.CurLoc) AND (Jobs.Id = @JobId);";
        }

        /// <summary>
        /// This sets the last-use date on every duplo of the job that belongs to a tool-list tool,
        /// with no location condition.
        /// </summary>
        public override string U_ToolDuplosLastUsed()
        {
            // parameters: LastUseDate, JobId
            return "UPDATE ToolDuplos SET LastUsed = @LastUseDate FROM Jobs INNER JOIN (ToolDuplos INNER JOIN JobDuplos ON ToolDuplos.Id = JobDuplos.DuploId) ON Jobs.Id = JobDuplos.JobId WHERE (JobDuplos.ToolListTool IS NOT NULL) AND (Jobs.Id = @JobId);";
        }
    }
}
