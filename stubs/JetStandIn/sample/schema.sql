-- Sample database for the stand-in of the Jet/ACE OLE DB engine (Access databases) on a machine without it.
-- Back end (WTData.mdb) schema: every table and column
-- the exporter's SQL (IFDataGenerator.cs) and the mapped entities (GalviDex.ZendaVia.WTEntities) use.
-- Declared types give the .NET types of Jet through the stand-in:
--   INTEGER  Long Integer      -> Int32   (INTEGER PRIMARY KEY AUTOINCREMENT = AutoNumber)
--   SMALLINT Integer           -> Int16   (where the code reads the column as Int16)
--   REAL     Single            -> Single  (the entities' DBFieldFloat columns)
--   DOUBLE   Double            -> Double
--   TEXT     Text / Memo       -> String
--   DATETIME Date/Time         -> DateTime ('yyyy-MM-dd HH:mm:ss')
--   BIT      Yes/No            -> Boolean (stored as -1 / 0, as Jet does)
--   BLOB     OLE Object        -> Byte[]

CREATE TABLE WTData (MainVersion INTEGER NOT NULL, Version INTEGER);
CREATE TABLE LanriNor (MainVersion INTEGER NOT NULL, Version INTEGER);

CREATE TABLE CAMs (ID INT NOT NULL PRIMARY KEY, Name TEXT, Tag TEXT, Visible BIT);
CREATE TABLE CAMTools (ID INTEGER PRIMARY KEY AUTOINCREMENT, CamID INTEGER, ToolNr INTEGER, Transferred BIT,
  UserModel BIT, UserModelName TEXT);

CREATE TABLE Machines (Nr INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, Rem TEXT, TRelation BIT, DisableTools BIT,
  DisableToolLists BIT);

CREATE TABLE ClassGroups1 (Nr INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT);
CREATE TABLE ClassGroups2 (Nr INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, ClassGroup1Nr INTEGER);
CREATE TABLE Classes (Nr INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, Comment TEXT, ClassGroup2Nr INTEGER);

CREATE TABLE CoolentTypes (Nr INTEGER PRIMARY KEY AUTOINCREMENT, CoolentType TEXT);
CREATE TABLE TypeOfCut (Nr INTEGER PRIMARY KEY AUTOINCREMENT, TypeOfCut TEXT);
CREATE TABLE MatClasses (Nr INTEGER PRIMARY KEY AUTOINCREMENT, Description TEXT, Quality TEXT, DMC TEXT);
CREATE TABLE Materials (Nr INTEGER PRIMARY KEY AUTOINCREMENT, Description TEXT, Quality TEXT, StNr TEXT,
  MatClassNr INTEGER, DIN TEXT, AFNOR TEXT, BS TEXT, UNI TEXT, JIS TEXT, SS TEXT, GOST TEXT, UNS TEXT, USA TEXT,
  [User] TEXT);

CREATE TABLE Tools (Nr INTEGER PRIMARY KEY AUTOINCREMENT, [T-Number] INTEGER, MachineNr INTEGER, ClassNr INTEGER,
  Descript TEXT, Design TEXT, Sort TEXT, MaskNr INTEGER, Teeth INTEGER, Sense INTEGER, Orientation INTEGER,
  Coolent BIT, CoolentType INTEGER, CenterCut BIT, NonMetric BIT,
  DMC REAL, CRadius REAL, CWidth REAL, CLength REAL, ToolLife REAL,
  [Length] DOUBLE, [Width] DOUBLE, LColl DOUBLE, RColl DOUBLE, X1 DOUBLE, Z1 DOUBLE, Dp DOUBLE, p DOUBLE,
  CArc DOUBLE, CMainArc DOUBLE, g DOUBLE, Da DOUBLE, La DOUBLE, v2 DOUBLE, Weight DOUBLE, Xc DOUBLE,
  C1 TEXT, C2 TEXT, C3 TEXT, C4 TEXT, C5 TEXT, C6 TEXT, C7 TEXT, C8 TEXT, C9 TEXT, C10 TEXT, C11 TEXT, C12 TEXT,
  C13 TEXT, C14 TEXT, C15 TEXT,
  OldName TEXT, Drawing BLOB, MSign TEXT, ReplacedBy TEXT, MDate DATETIME);

CREATE TABLE Parts (ID INTEGER PRIMARY KEY AUTOINCREMENT, NameGiving BIT, Cutter BIT, Adapter BIT, MeasurePoint BIT,
  NonMetric BIT, Standard BIT, UClass INTEGER, MID TEXT, UID TEXT, Descript TEXT, Design TEXT, Sort TEXT,
  DINNorm TEXT, ISONorm TEXT, MaskNr INTEGER, MasksSubNr INTEGER, UNr INTEGER, Teeth INTEGER, Sense INTEGER,
  MatchM1 INTEGER, MatchMMode1 INTEGER, GroupID INTEGER,
  DMC REAL, CLength REAL, CRadius REAL, CWidth REAL, ap REAL, ae REAL, fz REAL,
  DMNose DOUBLE, [Length] DOUBLE, DMConflict DOUBLE, DMMin DOUBLE, DMMax DOUBLE, MatchSize1 DOUBLE,
  CFreeArc DOUBLE, NeckDia DOUBLE, UseLength DOUBLE, ZNose DOUBLE, CArc DOUBLE, CMainArc DOUBLE,
  XInfluence DOUBLE, ZInfluence DOUBLE, ZConflict DOUBLE, ZMin DOUBLE, ZMax DOUBLE,
  ArcInfluence DOUBLE, ArcInfluenceX DOUBLE, ArcInfluenceZ DOUBLE,
  Nr INTEGER, OwnerNr SMALLINT, Adapt TEXT, U1 TEXT, U2 TEXT, U3 TEXT, U4 TEXT, UPlace TEXT, UQuant SMALLINT,
  UPrice DOUBLE, UDisp SMALLINT, UMin SMALLINT, UStock SMALLINT, OPrice DOUBLE, KeyWord TEXT);

CREATE TABLE ToolParts (ToolNr INTEGER, PartID INTEGER, Pos INTEGER, AdjDMVal DOUBLE, AdjZVal DOUBLE,
  AdjArcVal DOUBLE, AdjXVal DOUBLE);

CREATE TABLE ToolLists (Nr INTEGER PRIMARY KEY AUTOINCREMENT, Ident TEXT, Descript TEXT, GDate DATETIME,
  MDate DATETIME, GSign TEXT, MSign TEXT, MachineNr INTEGER, MatClassNr INTEGER, MaterialNr INTEGER,
  [Order] TEXT, Who TEXT, NCP TEXT, Rem TEXT, TDate DATETIME, FileName TEXT, InfoLink TEXT, IsJobToolList BIT);
CREATE TABLE ToolList (Nr INTEGER PRIMARY KEY AUTOINCREMENT, ToolListNr INTEGER, ToolNr INTEGER, T INTEGER,
  Pos INTEGER, Revolver INTEGER, Station INTEGER, Orientation INTEGER, S INTEGER, Speed INTEGER,
  D INTEGER, H INTEGER, D2 INTEGER, H2 INTEGER, D3 INTEGER, H3 INTEGER,
  [Size] REAL, [Time] REAL, ToolQuantity REAL, OperatingTime REAL, Feed REAL, Rem TEXT, How TEXT);

CREATE TABLE CutData (Nr INTEGER PRIMARY KEY AUTOINCREMENT, ToolNr INTEGER, PartId INTEGER, MatClassNr INTEGER,
  MaterialNr INTEGER, Teeth INTEGER, S INTEGER, Metric BIT, CoolentType INTEGER, TypeOfCut INTEGER,
  Vc REAL, ap REAL, ae REAL, DM REAL, fz REAL, [Time] REAL, P REAL, F REAL, L REAL, tc REAL, Rem TEXT);

-- Revision control: the states and one revisions table per revisioned entity.
CREATE TABLE RCStates (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT);
CREATE TABLE RCParts (ID INTEGER PRIMARY KEY AUTOINCREMENT, PartID INTEGER, PartsUID TEXT, PartsMID TEXT,
  Revision INTEGER, ChangeDate DATETIME, LanriNorUser TEXT, WindowsUser TEXT, Signed TEXT, ChangeReason TEXT,
  ChangeFromState INTEGER, ChangeToState INTEGER, Mode INTEGER);
CREATE TABLE RCTools (ID INTEGER PRIMARY KEY AUTOINCREMENT, ToolsNr INTEGER,
  Revision INTEGER, ChangeDate DATETIME, LanriNorUser TEXT, WindowsUser TEXT, Signed TEXT, ChangeReason TEXT,
  ChangeFromState INTEGER, ChangeToState INTEGER, Mode INTEGER);
CREATE TABLE RCToolLists (ID INTEGER PRIMARY KEY AUTOINCREMENT, ToolListsNr INTEGER,
  Revision INTEGER, ChangeDate DATETIME, LanriNorUser TEXT, WindowsUser TEXT, Signed TEXT, ChangeReason TEXT,
  ChangeFromState INTEGER, ChangeToState INTEGER, Mode INTEGER);
CREATE TABLE RCNCFolders (ID INTEGER PRIMARY KEY AUTOINCREMENT, NCFoldersNr INTEGER,
  Revision INTEGER, ChangeDate DATETIME, LanriNorUser TEXT, WindowsUser TEXT, Signed TEXT, ChangeReason TEXT,
  ChangeFromState INTEGER, ChangeToState INTEGER, Mode INTEGER);
CREATE TABLE RCNCObjectsFiles (ID INTEGER PRIMARY KEY AUTOINCREMENT, NCObjectsFilesNr INTEGER,
  Revision INTEGER, ChangeDate DATETIME, LanriNorUser TEXT, WindowsUser TEXT, Signed TEXT, ChangeReason TEXT,
  ChangeFromState INTEGER, ChangeToState INTEGER, Mode INTEGER);

-- Tables of the other mapped entities (owners and their groups, masks, NC, locations, jobs, texts).
CREATE TABLE Owner (Nr INTEGER PRIMARY KEY AUTOINCREMENT, Description TEXT, OName TEXT, ODate DATETIME, DName TEXT,
  OAddr1 TEXT, OAddr2 TEXT, OAddr3 TEXT, OAddr4 TEXT, OTel TEXT, OFax TEXT, DAddr1 TEXT, DAddr2 TEXT, DAddr3 TEXT,
  DAddr4 TEXT, DTel TEXT, DFax TEXT, DCond TEXT, PriceDate DATETIME, [Currency] TEXT, Expert BIT, URL TEXT, OEmail TEXT);
CREATE TABLE OwnerPrices (Nr INT NOT NULL PRIMARY KEY, PriceDate DATETIME, [Currency] TEXT, Description TEXT);
-- Owner-keyed rows: ID = OwnerNr * 65536 + Nr.
CREATE TABLE Groups (ID INT NOT NULL PRIMARY KEY, Nr INTEGER, OwnerNr INTEGER, Name1 TEXT, Name2 TEXT, Rem1 TEXT,
  Rem2 TEXT, GroupID INTEGER, Pos SMALLINT, Active BIT, UpperGroup BIT, Pic BLOB);
CREATE TABLE MatchCodes (ID INT NOT NULL PRIMARY KEY, Nr INTEGER, OwnerNr INTEGER, Code TEXT, [Text] TEXT);
CREATE TABLE Masks (Nr INTEGER PRIMARY KEY AUTOINCREMENT, [Text] TEXT, Code TEXT,
  AdaptCmt TEXT, AdapterCmt TEXT, AddOnCmt TEXT, AdjArcCmt TEXT, AdjDMCmt TEXT, AdjZCmt TEXT, ArcInfluenceCmt
  TEXT, CArcCmt TEXT, CFreeArcCmt TEXT, CLengthCmt TEXT, ClutchCmt TEXT, CMainArcCmt TEXT, CoolentCmt TEXT,
  CRadiusCmt TEXT, CutterCmt TEXT, CWidthCmt TEXT, DesignCmt TEXT, DMCCmt TEXT, DMChangeCmt TEXT,
  DMConflictCmt TEXT, DMMaxCmt TEXT, DMMinCmt TEXT, DMNoseCmt TEXT, KeyWordCmt TEXT, LengthCmt TEXT, MatchCCmt
  TEXT, MIDCmt TEXT, MultiCCmt TEXT, NameGivingCmt TEXT, NeckDiaCmt TEXT, SenseCmt TEXT, SortCmt TEXT,
  SpinArcCmt TEXT, SpinDirCmt TEXT, StandardCmt TEXT, TeethCmt TEXT, U1Cmt TEXT, U2Cmt TEXT, U3Cmt TEXT, U4Cmt
  TEXT, U5Cmt TEXT, U6Cmt TEXT, U7Cmt TEXT, U8Cmt TEXT, U9Cmt TEXT, UseLengthCmt TEXT, XInfluenceCmt TEXT,
  ZConflictCmt TEXT, ZInfluenceCmt TEXT, ZMaxCmt TEXT, ZMinCmt TEXT, ZNoseCmt TEXT);
CREATE TABLE MasksSub (Nr INTEGER PRIMARY KEY AUTOINCREMENT, MaskNr INTEGER, MasksSubCode TEXT, MasksSubPic BLOB);

CREATE TABLE NCMachines (Nr INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, Descript TEXT, CommandExe TEXT,
  CommandParams TEXT, CommandToolTip TEXT);
CREATE TABLE NCMachinePath (Nr INTEGER PRIMARY KEY AUTOINCREMENT, NCMachineNr INTEGER, NCObjectTypeNr INTEGER,
  FilePath TEXT, FilePathGroup TEXT, TemplateName TEXT);
CREATE TABLE NCMachineEditors (NCMachineNr INTEGER, NCObjectTypeNr INTEGER, EditorSettings BLOB);
CREATE TABLE NCObjectTypes (Nr INTEGER PRIMARY KEY AUTOINCREMENT, Caption TEXT, Descript TEXT, ServerAppType INTEGER,
  ServerAppName TEXT, InternalServerType SMALLINT, FileExtension TEXT, FileNameType INTEGER, FileNameTypeFixed BIT,
  FileNameLengthMax INTEGER, FileNameLengthFixed BIT, FileFormat INTEGER, EnableRCTool BIT, FileIcon BLOB);
CREATE TABLE NCFolders (Nr INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, Descript1 TEXT, NCMachineNr INTEGER, [No] INTEGER);
CREATE TABLE NCObjectsFiles (Nr INTEGER PRIMARY KEY AUTOINCREMENT, NCFolderNr INTEGER, NCObjectTypeNr INTEGER, FileName TEXT,
  RelDir TEXT, ToolListNr INTEGER, Comment TEXT, DateInserted DATETIME, UserIDInserted TEXT, DateModified DATETIME,
  UserIDModified TEXT, DateUsed DATETIME, UserIDUsed TEXT, Revision INTEGER);
CREATE TABLE NCObjects (Nr INTEGER PRIMARY KEY AUTOINCREMENT, NCFolderNr INTEGER, NCObjectTypeNr INTEGER);
-- The verbs' Nr are the NCVerb values; an AutoNumber, as NCObjectVerb inserts like every WTEntity.
CREATE TABLE NCObjectVerbs (Nr INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, Descript TEXT);
CREATE TABLE NCObjectTypeVerbs (Nr INTEGER PRIMARY KEY AUTOINCREMENT, NCObjectTypeNr INTEGER, NCObjectVerbNr INTEGER,
  Parameter TEXT);
CREATE TABLE NCPorts (Nr INTEGER PRIMARY KEY AUTOINCREMENT, WorkstationId INTEGER, NCMachineNr INTEGER,
  NCObjectTypeNr INTEGER, Caption TEXT, Descript TEXT, CommSettings BLOB, CommHandling INTEGER, UseCmdLineIn BIT,
  UseCmdLineOut BIT, CommandExeIn TEXT, CommandParamsIn TEXT, CommandExeOut TEXT, CommandParamsOut TEXT);
-- LanriNor's users, their roles and the roles' rights.
CREATE TABLE AppUsers (AppUserId INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, PHash TEXT);
CREATE TABLE AppUserRoles (UserRoleId INTEGER PRIMARY KEY AUTOINCREMENT, UserRole TEXT);
CREATE TABLE AppUserRights (AppRightId INTEGER PRIMARY KEY AUTOINCREMENT);
CREATE TABLE AppRoleRightLinks (UserRoleId INTEGER, AppRightId INTEGER);
-- Which NC machines, object types and verbs the roles of a user (AppUserRoleLinks) may use.
CREATE TABLE AppUserRoleLinks (AppUserId INTEGER, UserRoleId INTEGER);
CREATE TABLE NCRoleMachines (UserRoleId INTEGER, NCMachineNr INTEGER);
CREATE TABLE NCRoleObjectTypes (UserRoleId INTEGER, NCObjectTypeNr INTEGER);
CREATE TABLE NCRoleObjectTypeVerbs (UserRoleId INTEGER, NCObjectTypeVerbNr INTEGER);
-- A note's Nr is the Nr (ID) of the row it belongs to.
CREATE TABLE NoteNCFolders (Nr INT NOT NULL PRIMARY KEY, NoteText TEXT);
CREATE TABLE NoteParts (Nr INT NOT NULL PRIMARY KEY, NoteText TEXT);
CREATE TABLE NoteTools (Nr INT NOT NULL PRIMARY KEY, NoteText TEXT);
CREATE TABLE NoteToolLists (Nr INT NOT NULL PRIMARY KEY, NoteText TEXT);

CREATE TABLE LocationTypes (LocationTypeId INT NOT NULL PRIMARY KEY, Name TEXT);
CREATE TABLE Locations (LocationId INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, LocationTypeId INTEGER,
  MachineType INTEGER, Address TEXT, UpLocationId INTEGER, StorageLocationId INTEGER, ToolCribId INTEGER,
  AccountNr INTEGER, NCMachineNr INTEGER, IsRevolverNr INTEGER, Dimensions INTEGER, RealPlaces INTEGER,
  Overload INTEGER, JobMasterId INTEGER, MeasuredTools BIT, JustParts BIT, LocationPic BLOB);
CREATE TABLE LocationPlaces (ID INTEGER PRIMARY KEY AUTOINCREMENT, LocationId INTEGER, Dim1 INTEGER, Dim2 INTEGER,
  Dim3 INTEGER, Name TEXT, DefTool INTEGER, DefDuploNr INTEGER);
CREATE TABLE JobMaster (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, JobType INTEGER, ToolListReport TEXT,
  ToolListPrinter TEXT, UseDefaultPrinter BIT, Preset BIT, DelPresetFile BIT, UnloadReport TEXT, AutoUnload BIT);
CREATE TABLE JobSteps (ID INTEGER PRIMARY KEY AUTOINCREMENT, JobMasterId INTEGER, JobStep INTEGER, AutoNext BIT,
  PreCmd TEXT, PreParam TEXT, PreHalt BIT, PreHidden BIT, PostCmd TEXT, PostParam TEXT, PostErr BIT, PostHidden BIT);

-- Texts of the applications; a message has an empty Object and its number as Name.
CREATE TABLE Translations (Application TEXT, [Object] TEXT, Name TEXT, Caption TEXT, ToolTip TEXT,
  HelpContextId INTEGER);
-- IDs a session lists for reports, tagged with the session's WTGUID.
CREATE TABLE WTDIDList (ID INTEGER, AppUserId INTEGER, Param1 TEXT, Param2 TEXT, Param3 TEXT, WTGUID TEXT,
  PTS DATETIME);
CREATE TABLE WTDNCTextFile (Nr INTEGER, TextLine TEXT, WTGUID TEXT, PTS DATETIME);

-- The application layer's tables: workstations, data paths, module licences.
CREATE TABLE Workstations (WorkstationId INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, Comment TEXT);
CREATE TABLE DataPaths (Nr INT NOT NULL PRIMARY KEY, UpNr INTEGER, Pos INTEGER, DPName TEXT, IsDataPath BIT,
  DisplayName TEXT, DataPath TEXT, WorkstationId INTEGER);
CREATE TABLE Licenses (Nr INT NOT NULL PRIMARY KEY, DisplayName TEXT, Lic TEXT, HLID TEXT, ECLic BLOB, V INTEGER);

-- Logistics: tool copies, jobs, addresses, accounts and the actions booked on them.
CREATE TABLE ToolDuplos (ID INTEGER PRIMARY KEY AUTOINCREMENT, ToolNr INTEGER, DuploNr INTEGER, PrevLoc INTEGER,
  PrevPlace INTEGER, CurLoc INTEGER, CurPlace INTEGER, DefPlace INTEGER, Station INTEGER, T INTEGER, ToolLife INTEGER,
  D1 INTEGER, D1val REAL, H1 INTEGER, H1val REAL, D2 INTEGER, D2val REAL, H2 INTEGER, H2val REAL, D3 INTEGER,
  D3val REAL, H3 INTEGER, H3val REAL, Measured DATETIME, LastUsed DATETIME, Locked BIT, GDate DATETIME, GUser TEXT,
  MDate DATETIME, MUser TEXT);
CREATE TABLE Jobs (ID INTEGER PRIMARY KEY AUTOINCREMENT, OrderNo TEXT, MLocationId INTEGER, PrepDate DATETIME, EndDate DATETIME,
  Rem TEXT, MDate DATETIME, MUser TEXT, Qty INTEGER, GDate DATETIME, GUser TEXT, Status INTEGER, ToolListNr INTEGER,
  PSToolListNr INTEGER, NCFolderNr INTEGER, Effort INTEGER, S00Date DATETIME, S00User TEXT, S10Date DATETIME,
  S10User TEXT, S20Date DATETIME, S20User TEXT, S30Date DATETIME, S30User TEXT, S40Date DATETIME, S40User TEXT,
  S50Date DATETIME, S50User TEXT, S60Date DATETIME, S60User TEXT, S70Date DATETIME, S70User TEXT, S80Date DATETIME,
  S80User TEXT);
CREATE TABLE Addresses (Nr INTEGER PRIMARY KEY AUTOINCREMENT, Caption TEXT, Address TEXT, Tel TEXT, Fax TEXT,
  EMail TEXT, [Text] TEXT, Rem TEXT);
CREATE TABLE Accounts (Nr INTEGER PRIMARY KEY AUTOINCREMENT, AccountTypeNr INTEGER, Caption TEXT);
CREATE TABLE ActionTypes (Nr INTEGER PRIMARY KEY AUTOINCREMENT, Caption TEXT, Color INTEGER);
CREATE TABLE RoleActionAccounts (Nr INTEGER PRIMARY KEY AUTOINCREMENT, ActionTypeNr INTEGER, UserRoleId INTEGER,
  AccountNrTo INTEGER, AccountNrFrom INTEGER, Caption TEXT);
CREATE TABLE Commissions (Nr INTEGER PRIMARY KEY AUTOINCREMENT, Caption TEXT, Subject TEXT, AddressNr INTEGER,
  [Text] TEXT, DateStart DATETIME, DateEnd DATETIME, [State] SMALLINT);
CREATE TABLE Actions (Nr INTEGER PRIMARY KEY AUTOINCREMENT, TID INTEGER, ActionTypeNr INTEGER, AccountNrTo INTEGER,
  AccountNrFrom INTEGER, PartID INTEGER, [Value] INTEGER, Debit INTEGER, DateStart DATETIME, DateEnd DATETIME,
  UserName TEXT, State SMALLINT, [Text] TEXT, AddressNr INTEGER, CommissionNr INTEGER, MID TEXT, Price REAL);

-- Part pictures: ID = OwnerNr * 65536 + Nr, as the other owner-keyed rows.
CREATE TABLE PartPics (ID INT NOT NULL PRIMARY KEY, Nr INTEGER, OwnerNr INTEGER, Name1 TEXT, Name2 TEXT,
  DXFFullFileName TEXT, MDate DATETIME, PicDetail BLOB, PicDraft1 BLOB, PicDraft2 BLOB, PartShape BLOB,
  Ref1X REAL, Ref1Z REAL, Size1X REAL, Size1Z REAL, Ref2X REAL, Ref2Z REAL, Size2X REAL, Size2Z REAL,
  RefLength1 REAL, RefLength2 REAL);
