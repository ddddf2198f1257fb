-- Sample database for the stand-in of the Jet/ACE OLE DB engine (Access databases) on a machine without it.
-- Back end (WTData.mdb) schema: every table and column
-- the exporter's SQL (IFDataGenerator.cs) and the mapped entities (GalviDex.ZendaVia.WTEntities) use.
-- Declared types give the .NET types of Jet through the stand-in:
--   INTEGER  Long Integer      -> Int32   (INTEGER PRIMARY KEY AUTOINCREMENT = AutoNumber)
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
  MatchM1 INTEGER, MatchMMode1 INTEGER,
  DMC REAL, CLength REAL, CRadius REAL, CWidth REAL, ap REAL, ae REAL, fz REAL,
  DMNose DOUBLE, [Length] DOUBLE, DMConflict DOUBLE, DMMin DOUBLE, DMMax DOUBLE, MatchSize1 DOUBLE,
  CFreeArc DOUBLE, NeckDia DOUBLE, UseLength DOUBLE, ZNose DOUBLE, CArc DOUBLE, CMainArc DOUBLE,
  XInfluence DOUBLE, ZInfluence DOUBLE, ZConflict DOUBLE, ZMin DOUBLE, ZMax DOUBLE,
  ArcInfluence DOUBLE, ArcInfluenceX DOUBLE, ArcInfluenceZ DOUBLE);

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
