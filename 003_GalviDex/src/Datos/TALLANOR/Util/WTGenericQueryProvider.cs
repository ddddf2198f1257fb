/*
 * Builds the SQL text for parts, stock, tools, storage places, NC files, jobs and data paths,
 * leaving dialect-dependent expressions to subclasses. A public method either returns a finished
 * query or fills shared templates with a small expression from an abstract member, such as a
 * null-to-default rule or a string concatenation. Many results still hold a literal "{0}" or an
 * "@Name" parameter, which the caller fills in with a second string.Format or a command parameter
 * before running it. GetInstance chooses the subclass from the data provider's type and caches one
 * instance for all callers, and only the BLOB-size query reads the stored provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using GalviDex.Base;

namespace Datos.TALLANOR.Util
{
    public abstract class WTGenericQueryProvider
    {
        /// <summary>
        /// Provider the instance was created for; S_BuildBLOBSizeSQLString asks it for the column
        /// types of a table.
        /// </summary>
        protected WTDataProvider wtdp;

        /// <summary>
        /// One instance shared by every caller; it is replaced only when a provider of the other
        /// kind asks for it.
        /// </summary>
        private static WTGenericQueryProvider instance;

        /// <summary>
        /// Returns the cached instance if it already has the right dialect class, so a later call
        /// with another provider of the same kind gets the instance still bound to the first
        /// provider. Any provider that is neither kind raises WTException and leaves the cache
        /// unchanged.
        /// </summary>
        public static WTGenericQueryProvider GetInstance(WTDataProvider forWTDP)
        {
            if (forWTDP is WTMSSQLDataProvider)
            {
                if (instance==null || !(instance is WTMSSQLDialectQueryProvider))
                    instance = new WTMSSQLDialectQueryProvider { wtdp = forWTDP };
            }
            else if (forWTDP is WTOleDbDataProvider)
            {
                if (instance == null || !(instance is WTOleDbDialectQueryProvider))
                    instance = new WTOleDbDialectQueryProvider { wtdp = forWTDP };
            }
            else
                throw new WTException("Usage of WTDataProvider without existing QueryProvider detected!");

            return instance;
        }

        /// <summary>
        /// Protected so that instances come only from the dialect subclasses created in
        /// GetInstance.
        /// </summary>
        protected WTGenericQueryProvider()
        {
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal, for
        /// example O'Neil becomes O''Neil; null stays null.
        /// </summary>
        protected static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Rebuilds a comma-separated list from parsed integers, for example " 3, 12 ,7" becomes
        /// "3,12,7". An empty item or any non-integer throws FormatException, a number outside the
        /// long range throws OverflowException, and a null list throws before parsing.
        /// </summary>
        private static string NumericList(string values)
        {
            return string.Join(",", values.Split(',').Select(v => long.Parse(v.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// {0} is the dialect's null-to-zero form of StockDiff and {1} the stock account. StockDiff
        /// is what came into that account minus what left it, per part, and insertIntoStock is
        /// UDisp minus that, for example UDisp 5, in 3, out 1 gives StockDiff 2 and insertIntoStock
        /// 3. A part with no actions gets 0, so all of its UDisp is inserted. Only parts with
        /// positive UDisp that differs from the net are returned. Nr keeps equal rows of distinct
        /// actions apart, since UNION drops duplicate rows.
        /// </summary>
        protected string S_StockUpdaterTable_Query(string iifQueryPart, int stockAccountNr)
        {
            return string.Format(
@"SELECT ID, UDisp, StockDiff, InStock, OutStock, UDisp - ({0}) as insertIntoStock FROM Parts Left Join ( SELECT DiffTable.PartID, Sum(DiffTable.toStock) - Sum(DiffTable.fromStock) AS StockDiff, Sum(DiffTable.fromStock) AS OutStock, Sum(DiffTable.toStock) AS InStock From ( SELECT Nr, PartID, Value as fromStock, 0 as toStock FROM Actions WHERE AccountNrFrom = {1} Union SELECT Nr,  PartID, 0 as fromStock, Value as toStock FROM Actions WHERE AccountNrTo = {1} ) AS DiffTable GROUP BY DiffTable.PartID ) AS SummedDiffTable ON Parts.ID = SummedDiffTable.PartID Where (UDisp > 0) AND (UDisp <> ({0}))", iifQueryPart, stockAccountNr);
        }

        public abstract string S_StockUpdaterTable(int stockAccountNr);

        public string S_AllCutDataForTool(int toolNr)
        {
            return string.Format(@"SELECT Nr FROM CutData WHERE CutData.ToolNr = {0}", toolNr);
        }

        protected abstract string S_BuildBLOBSizeSQLString_token_tpl { get; }

        public string S_BuildBLOBSizeSQLString(string tableName)
        {
            // The column expression is left as a "{0}" token so that the second Format call can
            // fill in the byte-array columns. If the table has no such columns, the result is
            // MAX(0).
            string query = string.Format("SELECT MAX({0}) AS MaxLen FROM {1};", "{0}", tableName);

            // Only byte-array columns count towards the size; the provider decides which columns
            // have that type.
            List<string> colsAsBinary = wtdp.GetColumnsByType(tableName, dc => dc.DataType == typeof(byte[]));

            string[] colsAsQueryParts = new string[colsAsBinary.Count];
            // Each column is wrapped by the dialect template, and the parts are summed with "+",
            // for example columns A and B give MAX(tpl(A)+tpl(B)). A table name holding braces
            // would break the second Format call.
            for (int i = 0; i < colsAsBinary.Count; i++)
                colsAsQueryParts[i] = string.Format(S_BuildBLOBSizeSQLString_token_tpl, colsAsBinary[i]);
                
            string tokenReplacement = colsAsQueryParts.Length == 0 ? "0" : string.Join("+", colsAsQueryParts);

            return string.Format(query, tokenReplacement);
        }

        /// <summary>
        /// Erwartet ein Format-Token für WHERE in den Parametern
        /// </summary>
        public string S_PartsOfGroupByRCAndAllAccounts()
        {
            // The inner query picks each part's highest-revision RC row; the left join keeps parts
            // without one, and rcStateQPart supplies their default state. DSum, AccountNr and
            // State are constants. "{0}" is appended after Format so it survives for the caller's
            // WHERE clause.
            return string.Format(
@"SELECT Parts.ID as ID, {0} as RCState, 0 as DSum, KeyWord, Descript, Design, Sort, Adapt, Rem1, Rem2, Parts.MID, OwnerNr, UNorm, UClass, GroupID, 1 as AccountNr, 1 as State, Owner.OName as OName, DMC, CLength, CRadius, CMainArc, Length, ZConflict, UNr FROM Owner INNER JOIN ((Parts LEFT OUTER JOIN ( SELECT ID, PartID, Revision, ChangeToState AS RCState FROM RCParts, (SELECT PartID AS pid, MAX(Revision) AS maxrevision FROM RCParts GROUP BY PartID) as maxrevst WHERE RCParts.PartID=pid AND Revision=maxrevision) AS revparts ON Parts.ID=revparts.PartID)) ON Parts.OwnerNr=Owner.Nr", rcStateQPart()) + "{0}";
        }

        /// <summary>
        /// Erwartet ein Format-Token für WHERE in den Parametern
        /// </summary>
        public string S_PartsOfGroupByRCAndNotOnStock()
        {
            // Lists parts with a positive sum of Debit from actions in state 2 on accounts whose
            // type is not 1, one row per part and target account. The inner join drops parts with
            // no such balance, and the caller's "{0}" lands before ORDER BY.
            return string.Format(
@"SELECT Parts.ID as ID, {0} as RCState, KeyWord, Descript, Design, Sort, Adapt, Rem1, Rem2, Parts.MID, OwnerNr, UNorm, UClass, GroupID, AccountParts.AccountNr, Owner.OName as OName, DMC, CLength, CRadius, CMainArc, Length, ZConflict, UNr FROM Owner INNER JOIN ((Parts LEFT OUTER JOIN (
	        SELECT ID, PartID, Revision, ChangeToState as RCState 
		    FROM RCParts, (SELECT PartID AS pid, MAX(Revision) AS maxrevision FROM RCParts GROUP BY PartID) as maxrevst 
		    WHERE RCParts.PartID=pid AND Revision=maxrevision) AS revparts 
	        ON Parts.ID=revparts.PartID) INNER JOIN (SELECT Parts.ID AS PartID,AccountNrTo AS AccountNr,
                         SUM(Debit) AS AmountOnAccount
                  FROM   (Parts
                          INNER JOIN Actions
                            ON Actions.PartID = Parts.ID)
                         INNER JOIN Accounts
                           ON Accounts.Nr = Actions.AccountNrTo
                  WHERE  Accounts.AccountTypeNr <> 1
                         AND Actions.State = 2
                   Group  BY Parts.ID,AccountNrTo
                  HAVING SUM(Debit) > 0) AS AccountParts
        ON Parts.ID = AccountParts.PartID ) ", rcStateQPart()) +
"ON Parts.OwnerNr=Owner.Nr{0} ORDER BY KeyWord, Descript, Design, Parts.ID";
        }

        /// <summary>
        /// Erwartet zusätzlich ein Format-Token in den Parametern
        /// </summary>
        public string S_PartsOfGroupByRCAndOnStock()
        {
            // Balances per part and account of type 1: incoming values count positive, outgoing
            // ones negative, and UNION ALL keeps equal rows so each action counts. For example in
            // 5 and out 2 gives a row with 3, while a balance of 0 or less gives no row.
            return string.Format(
@"SELECT Parts.ID as ID, {0} as RCState, KeyWord, Descript, Design, Sort, Adapt, Rem1, Rem2, Parts.MID, OwnerNr, UNorm, UClass, GroupID, Owner.OName as OName, AccountParts.AccountNr, DMC, CLength, CRadius, CMainArc, Length, ZConflict, UNr FROM Owner INNER JOIN ((Parts LEFT OUTER JOIN (
	        SELECT ID, PartID, Revision, ChangeToState as RCState 
		    FROM RCParts, (SELECT PartID AS tnr, MAX(Revision) AS maxrevision FROM RCParts GROUP BY PartID) as maxrevst 
		    WHERE RCParts.PartID=tnr AND Revision=maxrevision) AS revparts 
	        ON Parts.ID=revparts.PartID) INNER JOIN (SELECT PartID,AccountNr,SUM(PosNegVal) AS AmountOnAccount
                  FROM   (SELECT PartID,AccountNrTo AS AccountNr, Value AS
                                 PosNegVal
                          FROM   Actions
                                 INNER JOIN Accounts
                                   ON Accounts.Nr = Actions.AccountNrTo
                          WHERE  Accounts.AccountTypeNr = 1
                          UNION ALL
                          SELECT PartID,AccountNrFrom AS AccountNr,
                                 Value * -1 AS PosNegVal
                          FROM   Actions
                                 INNER JOIN Accounts
                                   ON Accounts.Nr = Actions.AccountNrFrom
                          WHERE  Accounts.AccountTypeNr = 1) AS UnionQuery
                  GROUP  BY PartID,AccountNr
                  HAVING Sum(PosNegVal) > 0) AS AccountParts
        ON Parts.ID = AccountParts.PartID ) ", rcStateQPart()) +
            "ON Parts.OwnerNr=Owner.Nr{0} ORDER BY KeyWord, Descript, Design, Parts.ID";
        }

        /// <summary>
        /// Erwartet ein Format-Token für WHERE in den Parametern
        /// </summary>
        public string S_ToolsByMatClassAndRCState()
        {
            // The inner join to CutData keeps only tools with cut data, and DISTINCT collapses the
            // repeated rows of tools with several CutData rows.
            return string.Format(
@"SELECT DISTINCT Tools.Nr as ID, Tools.Nr, Tools.DMC AS DMC, CLength, CRadius, CMainArc, LColl, Descript, Design, OldName, Sort, ClassNr, MachineNr, Preferred, KeyWord, [T-Number] AS TNo, {0} AS RCState FROM (Tools LEFT JOIN ( SELECT RCTools.ToolsNr, RCTools.ChangeToState AS RCState FROM (SELECT ToolsNr, Max(RCTools.Revision) AS MaxRCTRev FROM RCTools GROUP BY ToolsNr) AS RCMaxRevTable INNER JOIN RCTools ON RCTools.ToolsNr = RCMaxRevTable.ToolsNr AND RCTools.Revision = RCMaxRevTable.MaxRCTRev) AS RCToolTable ON Tools.Nr = RCToolTable.ToolsNr) INNER JOIN CutData ON CutData.ToolNr=Tools.Nr", rcStateQPart())+ "{0}";
        }

        /// <summary>
        /// Erwartet ein Format-Token für WHERE in den Parametern
        /// </summary>
        public string S_ToolsByRCState()
        {
            // Same columns and RC-state rule as the previous query but over all tools, without the
            // CutData condition.
            return string.Format(
@"SELECT DISTINCT Tools.Nr as ID, Tools.Nr, Tools.DMC AS DMC, CLength, CRadius, CMainArc, LColl, Descript, Design, OldName, Sort, ClassNr, MachineNr, Preferred, KeyWord, [T-Number] AS TNo, {0} AS RCState FROM (Tools LEFT JOIN ( SELECT RCTools.ToolsNr, RCTools.ChangeToState AS RCState FROM (SELECT ToolsNr, Max(RCTools.Revision) AS MaxRCTRev FROM RCTools GROUP BY ToolsNr) AS RCMaxRevTable INNER JOIN RCTools ON RCTools.ToolsNr = RCMaxRevTable.ToolsNr AND RCTools.Revision = RCMaxRevTable.MaxRCTRev) AS RCToolTable ON Tools.Nr = RCToolTable.ToolsNr)", rcStateQPart()) + "{0}";
        }

        //Parameterliste: PlaceId
        public string S_DuploOccupiesPlace()
        {
            // The second join on LocationPlaces finds the location of @PlaceId, then every place
            // of that location is listed with its duplo and tool size. lpwD1 to lpwD3 repeat the
            // dimensions of the given place on every row, and places without a duplo still appear
            // with nulls.
            return string.Format(
@"SELECT LocationPlaces.ID, LocationPlaces.Dim1, LocationPlaces.Dim2, LocationPlaces.Dim3, Locations.Dimensions, {0} AS TSize, Locations.LocationId, LocationPlacesWhere.Dim1 AS lpwD1, LocationPlacesWhere.Dim2 AS lpwD2, LocationPlacesWhere.Dim3 AS lpwD3, ToolDuplos.Id AS DuploId FROM (((Locations INNER JOIN LocationPlaces ON LocationPlaces.LocationId = Locations.LocationId) INNER JOIN LocationPlaces AS LocationPlacesWhere ON Locations.LocationId = LocationPlacesWhere.LocationId) LEFT JOIN ToolDuplos ON ToolDuplos.CurPlace = LocationPlaces.ID) LEFT JOIN Tools ON Tools.Nr = ToolDuplos.ToolNr WHERE LocationPlacesWhere.Id = @PlaceId ORDER BY LocationPlaces.Dim1, LocationPlaces.Dim2, LocationPlaces.Dim3;", toolSizeQPart());
        }

        /// <summary>
        /// Expression for RCState that replaces a missing revision state with a default.
        /// </summary>
        protected abstract string rcStateQPart();

        /// <summary>
        /// Expression giving the space a tool takes, based on Tools.Size.
        /// </summary>
        protected abstract string toolSizeQPart();

        public abstract string S_PartListQuery(long toolNr);

        /// <summary>
        /// Matches either the full file name or the bare name plus an extension compared through
        /// the dialect expression in {3}. Path.GetExtension keeps the dot, so "dir\prog.nc" yields
        /// FileName 'prog.nc' OR (FileName 'prog' AND ext = '.nc').
        /// </summary>
        protected string S_NCOFMultiUse_Query(string fullFileName, string iifQueryPart)
        {
            return string.Format(
@"SELECT NCObjectsFiles.* FROM (((NCObjectsFiles INNER JOIN NCObjectTypes ON NCObjectTypes.Nr = NCObjectsFiles.NCObjectTypeNr) INNER JOIN NCFolders ON NCFolders.Nr = NCObjectsFiles.NCFolderNr) INNER JOIN NCMachinePath ON NCMachinePath.NCObjectTypeNr = NCObjectTypes.Nr AND NCMachinePath.NCMachineNr = NCFolders.NCMachineNr) WHERE FileName = '{0}' OR (FileName = '{1}' AND {3} = '{2}')",
                EscapeSqlLiteral(Path.GetFileName(fullFileName)), EscapeSqlLiteral(Path.GetFileNameWithoutExtension(fullFileName)), EscapeSqlLiteral(Path.GetExtension(fullFileName)), iifQueryPart);
        }

        public abstract string S_NCOFMultiUse(string fullFileName);

        public abstract string S_LocationsTreeView();

        /// <summary>
        /// The dialect expression decides the parent id reported as UpLocId, while the sort still
        /// uses the raw UpLocationId.
        /// </summary>
        protected string S_LocationsTreeView_Query(string iifQueryPart)
        {
            return string.Format("SELECT LocationId, Name, {0} AS UpLocId, LocationTypeId FROM Locations ORDER BY Name, UpLocationId, LocationId", iifQueryPart);
        }

        //Parameter LocationId
        public string S_HasSpaceLeft()
        {
            // Sums the sizes of the duplos whose current location is @LocationId, grouped by the
            // location's own columns so one row comes back; the left joins keep a location without
            // duplos.
            return string.Format(@"SELECT LocationTypeId, RealPlaces, Overload, Sum({0}) AS TotalToolSize FROM (Locations LEFT JOIN ToolDuplos ON Locations.LocationId = ToolDuplos.CurLoc) LEFT JOIN Tools ON ToolDuplos.ToolNr = Tools.Nr WHERE LocationId = @LocationId GROUP BY LocationTypeId, RealPlaces, Overload;", toolSizeQPart());
        }

        public string S_FindToolDuplo()
        {
            // Right joins keep every duplo, even one without a tool, place or previous location,
            // and each gets the names of its current location and place.
            return string.Format(
@"SELECT ToolDuplos.Id, ToolDuplos.ToolNr, ToolDuplos.DuploNr, ToolDuplos.T, Tools.Descript, CurLocations.Name AS CurLocation, LocationPlaces.Name AS CurPlace, {0} AS TSize FROM (LocationPlaces RIGHT JOIN (Locations AS PrevLocations RIGHT JOIN (Tools RIGHT JOIN ToolDuplos ON Tools.Nr = ToolDuplos.ToolNr) ON PrevLocations.LocationId = ToolDuplos.PrevLoc) ON LocationPlaces.Id = ToolDuplos.CurPlace) LEFT JOIN Locations AS CurLocations ON ToolDuplos.CurLoc = CurLocations.LocationId ORDER BY ToolDuplos.ToolNr, ToolDuplos.DuploNr;", toolSizeQPart());
        }

        /// <summary>
        /// The panel lists a folder without the server-type filter or the excluded file.
        /// </summary>
        public string S_NCFFilePanel(int AppUserId, int NCFolderNr)
        {
            return S_NCObjectsFilesList(AppUserId, NCFolderNr);
        }
        public string S_NCFFileSelect(int AppUserId, int NCFolderNr, int IntServerType, int NotNCOFNr)
        {
            return S_NCObjectsFilesList(AppUserId, NCFolderNr, IntServerType, NotNCOFNr);
        }

        /// <summary>
        /// Placeholders left null add no condition to the query.
        /// </summary>
        protected abstract string S_NCObjectsFilesList(int AppUserId, int NCFolderNr, int? IntServerType = null, int? NotNCOFNr = null);
        
        protected string S_NCGetObjectType_Query(string iifQueryPart)
        {
            // The dialect condition is concatenated directly before GROUP BY and needs no trailing
            // space because the following text begins with one.
            return string.Format(
@"SELECT NCObjectTypes.Nr, NCObjectTypes.Caption, NCMachinePath.TemplateName FROM 	((((NCObjectTypes 		   INNER JOIN NCObjectTypeVerbs 		     ON NCObjectTypes.Nr = NCObjectTypeVerbs.NCObjectTypeNr)           INNER JOIN NCRoleObjectTypes            ON NCObjectTypes.Nr = NCRoleObjectTypes.NCObjectTypeNr) 		  INNER JOIN 	NCRoleObjectTypeVerbs 		    ON NCObjectTypeVerbs.Nr = NCRoleObjectTypeVerbs.NCObjectTypeVerbNr) 		 INNER JOIN AppUserRoleLinks 		   ON AppUserRoleLinks.UserRoleId = NCRoleObjectTypeVerbs.UserRoleId) 		INNER JOIN NCMachinePath 		  ON NCMachinePath.NCObjectTypeNr = NCObjectTypes.Nr WHERE 	AppUserRoleLinks.AppUserId = @AppUserId 		AND NCObjectTypeVerbs.NCObjectVerbNr = @VerbNr 		AND NCMachinePath.NCMachineNr = @MachineNr 		AND  {0}" +
                @" GROUP BY NCObjectTypes.Nr, NCObjectTypes.Caption, NCMachinePath.TemplateName ORDER BY NCObjectTypes.Caption, NCObjectTypes.Nr ", iifQueryPart);
        }
        public abstract string S_NCGetObjectType();

        protected string S_FindJob_Query(string dbmsSpecific)
        {
            // dbmsSpecific is a column list inserted between NCFolderName and EndDate; the dialect
            // supplies JobType and Status there.
            return string.Format(
@"SELECT Jobs.Id, OrderNo, ToolLists.Ident, ToolLists.Descript, NCFolders.Name AS NCFolderName, {0}, EndDate, Locations.Name AS MLocation FROM (((Jobs LEFT JOIN Locations ON Jobs.MLocationId = Locations.LocationId) LEFT JOIN JobMaster ON JobMaster.Id = Locations.JobMasterId) LEFT JOIN ToolLists ON Jobs.ToolListNr = ToolLists.Nr) LEFT JOIN NCFolders ON Jobs.NCFolderNr = NCFolders.Nr ", dbmsSpecific);
        }
        public abstract string S_FindJob();

        protected string S_FindJobMaster_Query(string dbmsSpecific)
        {
            // dbmsSpecific supplies the JobType column between Name and ToolListReport.
            return string.Format(
@"SELECT Id, Name, {0}, ToolListReport FROM JobMaster", dbmsSpecific);
        }
        public abstract string S_FindJobMaster();

        protected string S_ToolDuplosUsage_Query(string dbmsSpecific)
        {
            // dbmsSpecific is the Status expression; only duplos linked to a tool-list tool and
            // matching @Id are counted.
            return string.Format(
@"SELECT Jobs.Id AS Id, Jobs.OrderNo AS OrderNo, {0} AS Status, ToolLists.Ident AS Ident, Jobs.EndDate AS EndDate, Jobs.Qty AS Qty, JobMaster.JobType AS JobType FROM JobMaster INNER JOIN (Locations INNER JOIN (ToolLists INNER JOIN (ToolDuplos INNER JOIN (Jobs INNER JOIN JobDuplos ON Jobs.Id = JobDuplos.JobId) ON ToolDuplos.Id = JobDuplos.DuploId) ON ToolLists.Nr = Jobs.ToolListNr) ON Locations.LocationId = Jobs.MLocationId) ON JobMaster.Id = Locations.JobMasterId WHERE (((JobDuplos.ToolListTool) Is Not Null) AND ((ToolDuplos.Id)=@Id));", dbmsSpecific);
        }
        public abstract string S_ToolDuplosUsage();

        // for simplicity - no nested data supported ==> no cursor nessessary
        public string S_DataPaths(int WorkstationId)
        {
            // Orders the two levels in one pass: a top-level entry sorts at Pos*100 and a child at
            // parent Pos*100 plus its own Pos, for example parent 3 and child 7 give 307 after
            // 300. Children under an entry named 'Local' appear only for the given workstation.
            return string.Format(
@"SELECT Nr, DPName, IsDataPath, DisplayName, DataPath, DataPath AS OrgPath FROM ( SELECT Nr, Pos * 100 AS DPPos,  DPName, IsDataPath, DisplayName, DataPath FROM DataPaths WHERE UpNr IS NULL UNION SELECT SubDP.Nr AS Nr, UpDP.Pos * 100 + SubDP.Pos AS DPPos, SubDP.DPName, SubDP.IsDataPath, SubDP.DisplayName, SubDP.DataPath FROM DataPaths AS SubDP INNER JOIN DataPaths AS UpDP ON SubDP.UpNr = UpDP.Nr WHERE UpDp.DPName <> 'Local' OR SubDP.WorkstationId = {0} ) AS DPSubQuery ORDER BY DPPos ", WorkstationId);
        }

        public string S_ExpertSelectForm()
        {
            // Returns the owners flagged as experts.
            return "SELECT * FROM Owner WHERE (Owner.Expert <> 0) ORDER BY Owner.Nr";
        }

        protected abstract string S_NCMachines_DBMSpecific { get; }

        //Parameter AppUserNr
        public string S_NCMachines()
        {
            // Fills {0} with the dialect machine-name expression and puts the text "{0}" back into
            // {1}, so the caller's next Format inserts the user number. GROUP BY lists a machine
            // once even when several roles of the user grant it.
            return string.Format(
@"SELECT NCMachines.Nr, {0} AS MachineName FROM NCMachines INNER JOIN (SELECT NCRoleMachines.NCMachineNr FROM (AppUserRoles INNER JOIN NCRoleMachines ON AppUserRoles.UserRoleId = NCRoleMachines.UserRoleId) INNER JOIN AppUserRoleLinks ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId WHERE (((AppUserRoleLinks.AppUserId)={1})) GROUP BY NCRoleMachines.NCMachineNr) AS AppUserMachines ON NCMachines.Nr = AppUserMachines.NCMachineNr;"
                    , S_NCMachines_DBMSpecific , "{0}");
        }

        //Parameter AppUserNr
        public string S_NCObjectTypes()
        {
            // The types the roles of the user may use, each once; the caller formats the user number
            // into "{0}".
            return
@"SELECT NCObjectTypes.Nr AS NCObjectTypesNr, NCObjectTypes.Caption AS TypeName, NCObjectTypes.InternalServerType FROM NCObjectTypes INNER JOIN (SELECT NCRoleObjectTypes.NCObjectTypeNr FROM NCRoleObjectTypes INNER JOIN AppUserRoleLinks ON NCRoleObjectTypes.UserRoleId = AppUserRoleLinks.UserRoleId WHERE (((AppUserRoleLinks.AppUserId)={0})) GROUP BY NCRoleObjectTypes.NCObjectTypeNr) AS AppUserTypes ON NCObjectTypes.Nr = AppUserTypes.NCObjectTypeNr ORDER BY NCObjectTypes.Caption;";
        }

        protected abstract string S_NetCalc_CheckStock_DBMSpecific { get; }

        public string S_NetCalc_CheckStock(string Tools, int ToolListNr, int StockAccount)
        {
            // Needed is the sum of Nbr per part over the given tools of the tool list, and
            // MissingCount subtracts the part's balance on the stock account. For example 4 needed
            // with a balance of 1 reports 3; parts covered in full are dropped. The tool list
            // passes through NumericList before it is inserted.
            return string.Format(
@"SELECT ID, UNr, Descript, Design, MissingCount FROM ( SELECT NeededTable.PartID, Needed - {0} AS MissingCount FROM ( SELECT PartID, SUM(Nbr) AS Needed FROM ToolParts INNER JOIN ToolList ON ToolList.ToolNr = ToolParts.ToolNr WHERE ToolList.ToolNr IN ({1}) AND ToolList.ToolListNr = {2} GROUP BY PartID ) AS NeededTable LEFT JOIN ( SELECT PartID, SUM(PosNeg) AS TotAccountValue FROM   (SELECT PartID, Value AS PosNeg FROM Actions WHERE AccountNrTo = {3} UNION ALL SELECT PartID, Value * -1 AS PosNeg FROM Actions WHERE AccountNrFrom = {3}) AS ActionsTable GROUP  BY PartID) AS ActionsSummed ON NeededTable.PartID = ActionsSummed.PartID ) AS MissingParts INNER JOIN Parts ON Parts.ID = MissingParts.PartID WHERE MissingCount > 0 ORDER BY UNr"
                    , S_NetCalc_CheckStock_DBMSpecific, NumericList(Tools), ToolListNr, StockAccount);
        }

        public abstract string S_LastGenericWSIndex(string NewGenericNamePrefix);

        public abstract string U_ToolDuplosMeasured();
        public abstract string U_ToolDuplosLastUsed();
    }
}
