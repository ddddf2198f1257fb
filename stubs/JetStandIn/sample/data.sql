-- Sample database for the stand-in of the Jet/ACE OLE DB engine (Access databases) on a machine without it.
-- Rows of the back end (WTData.mdb). Tests check exported values against them: each row says what it is for.
-- Yes/No: -1 = true, 0 = false. CAM id of the Dorriria exporter: 6, tag "MC".

-- 2010 format (MainVersion 6 and above): cut data with TypeOfCut, ToolLists.GSign, licence check.
INSERT INTO WTData (MainVersion, Version) VALUES (6, 2);
INSERT INTO LanriNor (MainVersion, Version) VALUES (6, 2);

-- Another CAM already registered; the exporter inserts its own row ID 6 ("Dorriria", "/MC").
INSERT INTO CAMs (ID, Name, Tag, Visible) VALUES (3, 'OtherCAM', '/XY', -1);

-- Machines: 1 without TRelation, 2 with TRelation, 3 has no tools (/M 3 exports no tool).
INSERT INTO Machines (Nr, Name, Rem, TRelation, DisableTools, DisableToolLists) VALUES
  (1, 'VMC 500', 'Milling centre', 0, 0, 0),
  (2, 'TL 2', 'Turn-mill centre', -1, 0, 0),
  (3, 'Spare', 'No tools', 0, 0, 0);

-- Class groups: group 2 holds only class 9, so choosing it narrows the class search to that class.
INSERT INTO ClassGroups1 (Nr, Name) VALUES (1, 'Tools'), (2, 'Clamping');
INSERT INTO ClassGroups2 (Nr, Name, ClassGroup1Nr) VALUES (1, 'Cutting tools', 1), (2, 'Chucks', 2);

-- Classes: Comment holds one '/'-separated style entry per CAM; ours starts with "MC".
INSERT INTO Classes (Nr, Name, Comment, ClassGroup2Nr) VALUES
  (1, 'End mills', 'MC10', 1),                -- style 10 End Mill
  (2, 'Twist drills', 'XY5 /MC3', 1),         -- another CAM's entry first, then ours: 3 Drill
  (3, 'Old end mills', 'MCEnd Mill', 1),      -- old-style entry (type name): End Mill
  (4, 'Ignored tools', 'MC00', 1),            -- 00: tools of this class are not exported
  (5, 'Turning tools', 'XY7', 1),             -- no MC entry: skipped in Quiet mode, else StyleSelector
  (6, 'Ring groove mills', 'MC13', 1),        -- style 13 Face Mill (ring groove geometry)
  (7, 'Holders', NULL, 1),                    -- class of holder parts (Parts.UClass)
  (8, 'Cutting parts', NULL, 1),             -- class of cutting parts
  (9, 'Shrink chucks', NULL, 2);              -- the only class of group 2

INSERT INTO CoolentTypes (Nr, CoolentType) VALUES (1, 'Emulsion'), (2, 'Air'), (3, 'Oil mist');
-- TypeOfCut 0 is what cut data without a type of cut (NULL, read as 0) load.
INSERT INTO TypeOfCut (Nr, TypeOfCut) VALUES (0, 'Unspecified'), (1, 'Roughing'), (2, 'Finishing');

-- Material classes (DMC is text) and materials: materials 1 and 2 of class 1, material 3 of class 2.
INSERT INTO MatClasses (Nr, Description, Quality, DMC) VALUES
  (1, 'Steel', 'unalloyed', 'P1'),
  (2, 'Aluminium', 'wrought', 'N1');
INSERT INTO Materials (Nr, Description, Quality, StNr, MatClassNr, DIN) VALUES
  (1, 'C45', 'annealed', '1.0503', 1, 'C45'),
  (2, '42CrMo4', 'tempered', '1.7225', 1, '42CrMo4'),
  (3, 'AlMg3', 'H111', '3.3535', 2, 'AlMg3');

-- Parts. Influences are the offsets against the part below; MaskNr 15 is left out of the summed arc.
INSERT INTO Parts (ID, NameGiving, Cutter, Adapter, MeasurePoint, NonMetric, Standard, UClass, MID, Descript,
  MaskNr, MasksSubNr, UNr, Teeth, DMC, DMNose, CArc, CMainArc, CFreeArc, CLength, UseLength, NeckDia, DMConflict,
  MatchSize1, ZNose, ZConflict, CWidth, ZMin, XInfluence, ZInfluence, ArcInfluence, ArcInfluenceX, ArcInfluenceZ)
VALUES
  -- 1 holder (adapter) of tools 1, 5, 7: holder_dia = DMConflict 44, its ZInfluence 60 is the holder length.
  (1, 0, 0, -1, 0, 0, -1, 7, 'SC-HSK63-10', 'Shrink chuck HSK63 D10',
   10, 0, NULL, 0, 10, 0, 0, 0, 0, 0, 0, 0, 44, 63, 0, 0, 0, 0, 0, 60, 0, 0, 0),
  -- 2 name-giving cutter of tools 1 and 5: end mill D10, DMConflict 9.5 gives arbor_dia, UNr 2.
  (2, -1, -1, 0, 0, 0, -1, 8, 'EM-10-4F', 'Solid end mill D10 4 flutes',
   5, 0, 2, 4, 10, 0, 0, 90, 0, 22, 30, 0, 9.5, 10, 0, 0, 0, 0, 0, 72, 0, 0, 0),
  -- 3 monoblock drill D8 (tool 2): name-giving and cutting, no adapter; NeckDia -0.5 gives arbor_dia 7.
  (3, -1, -1, 0, 0, 0, -1, 8, 'DR-8-118', 'Solid carbide drill D8',
   1, 0, 4, 2, 8, 0, 118, 0, 12, 40, 45, -0.5, 0, 8, 2.4, 0, 0, 0, 0, 95, 0, 0, 0),
  -- 4 angle head (adapter, MaskNr 15) of tool 3: X 20, Z 50, turns the following parts by 90 degrees.
  (4, 0, 0, -1, 0, 0, 0, 7, 'AH-90', 'Angle head 90 deg',
   15, 0, NULL, 0, 0, 0, 0, 0, 0, 0, 0, 0, 80, 40, 0, 0, 0, 0, 20, 50, 90, 90, 0),
  -- 5 name-giving cutter of tool 3: ball end mill D16, X 10, Z 30 (tool 3 overrides Z with 35), ArcZ 15.
  (5, -1, -1, 0, 0, 0, -1, 8, 'EM-16-R8', 'Ball end mill D16',
   5, 0, 3, 2, 16, 0, 0, 90, 0, 32, 0, 0, 0, 0, 0, 0, 0, 0, 10, 30, 0, 0, 15),
  -- 6 measure point of tool 3 (read apart, not a part of the chain).
  (6, 0, 0, 0, -1, 0, 0, 7, 'MP-1', 'Measure point',
   0, 0, NULL, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0),
  -- 7 name-giving holder without any cutting part (tool 4 is not exported).
  (7, -1, 0, -1, 0, 0, 0, 7, 'BH-20', 'Boring bar holder D20',
   10, 0, NULL, 0, 20, 0, 0, 0, 0, 0, 0, 0, 32, 20, 0, 0, 0, 0, 0, 100, 0, 0, 0),
  -- 8 turning insert, the only part of tool 6 (class without MC entry); UNr 1.
  (8, -1, -1, 0, 0, 0, -1, 8, 'CNMG-120408', 'Turning insert CNMG 12',
   7, 0, 1, 1, 12.7, 0, 80, 95, 0, 12, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0),
  -- 9 cutter of tool 7: ring groove mill (MaskNr 1, MasksSubNr 221) D40, CWidth -3 gives dia 34,
  --   ZConflict 0 gives oa_length = UseLength 25, CLength 4 the shoulder; non-metric.
  (9, -1, -1, 0, 0, -1, -1, 8, 'RG-40-3', 'Ring groove mill D40 W3',
   1, 221, 6, 6, 40, 0, 0, 0, 0, 4, 25, 0, 0, 16, 0, 0, -3, 2.5, 0, 40, 0, 0, 0);

-- Assembled tools. T-Number = Nr; tools 1 and 3 have an alternative code (OldName), the others none.
INSERT INTO Tools (Nr, [T-Number], MachineNr, ClassNr, Descript, Design, Sort, MaskNr, Teeth, Sense, Orientation,
  Coolent, CoolentType, CenterCut, NonMetric, DMC, CRadius, CWidth, CLength, ToolLife, [Length], [Width], LColl,
  RColl, X1, Z1, Dp, p, CArc, CMainArc, g, Da, La, v2, Weight, Xc, C7, OldName, MSign, MDate)
VALUES
  -- 1 holder + cutter end mill D10 (class 1, MC10) on machine 1: coolant emulsion, C7 '3' (ad_cycle 3),
  --   Sense 3 (spindle_rot 0); CAMTools: already transferred; cut data 1-3; in list 1.
  (1, 1, 1, 1, 'End mill D10 in shrink chuck', 'EM10-SC', 'A', 5, 4, 3, 0,
   -1, 1, -1, 0, 10, 0, 0, 22, 45, 132, 0, 0, 0, 0, 132, 0, 0, 0, 90, 0, 0, 0, 0, 1.25, 0, '3', 'EM10-ALT', 'JD',
   '2023-05-17 08:30:00'),
  -- 2 monoblock drill D8 (class 2, XY5 /MC3) on machine 1: no coolant, no coolant type, Sense 2
  --   (spindle_rot 1), Dp -1 (pilot_dia 6), C7 '9' (ad_cycle 0); CAMTools: user model; cut data 4; in list 1.
  (2, 2, 1, 2, 'Solid carbide drill D8', 'DR8', 'B', 1, 2, 2, 0,
   0, NULL, -1, 0, 8, 0, 0, 40, 30, 95, 0, 0, 0, 0, 95, -1, 0, 118, 0, 0, 0, 0, 0, 0.2, 0, '9', NULL, 'JD',
   '2023-06-01 14:00:00'),
  -- 3 end mill D16 on an angle head (class 3, old style "End Mill") on machine 2, with a measure point;
  --   CRadius 8 = DMC/2 (rad_type 2); shift X 55, Z 40; coolant oil mist; in list 2.
  (3, 3, 2, 3, 'Ball end mill D16 on angle head', 'EM16-AH', 'A', 5, 2, 3, 0,
   -1, 3, 0, 0, 16, 8, 0, 32, 60, 150, 0, 0, 0, 55, 40, 0, 0, 0, 90, 0, 0, 0, 0, 3.4, 0, NULL, 'EM16-OLD', 'AB',
   '2023-06-02 10:15:00'),
  -- 4 holder without a cutting part (class 1) on machine 1: not exported; in list 1.
  (4, 4, 1, 1, 'Boring bar holder without cutter', 'BH20', 'C', 10, 0, 3, 0,
   0, NULL, 0, 0, 20, 0, 0, 0, 0, 100, 0, 0, 0, 0, 100, 0, 0, 0, 0, 0, 0, 0, 0, 0.9, 0, NULL, NULL, 'JD',
   '2023-06-03 11:00:00'),
  -- 5 same parts as tool 1, class 4 (MC00) on machine 2: ignored.
  (5, 5, 2, 4, 'End mill D10 (ignored class)', 'EM10-SC', 'A', 5, 4, 3, 0,
   -1, 1, -1, 0, 10, 0, 0, 22, 45, 132, 0, 0, 0, 0, 132, 0, 0, 0, 90, 0, 0, 0, 0, 1.25, 0, NULL, NULL, 'JD',
   '2023-06-04 12:00:00'),
  -- 6 turning tool (class 5, no MC entry) on machine 2: skipped in Quiet mode.
  (6, 6, 2, 5, 'Turning tool CNMG', 'TT-CNMG', 'D', 7, 1, 3, 1,
   0, 2, 0, 0, 12.7, 0.8, 0, 12, 15, 80, 0, 0, 0, 0, 80, 0, 0, 80, 95, 0, 0, 0, 0, 0.5, 0, NULL, NULL, 'AB',
   '2023-06-05 13:00:00'),
  -- 7 ring groove mill D40 in shrink chuck (class 6, MC13 Face Mill) on machine 2: NonMetric (mm 0),
  --   CArc 45 (tip_angle of a ring groove mill); cut data 5; in list 2.
  (7, 7, 2, 6, 'Ring groove mill D40 x 3', 'RG40', 'A', 1, 6, 3, 0,
   -1, 2, 0, -1, 40, 0, 3, 4, 20, 100, 0, 0, 0, 0, 100, 0, 0, 45, 0, 0, 0, 0, 0, 2.1, 0, NULL, NULL, 'AB',
   '2023-06-06 14:00:00');

-- Parts of the tools (Pos = order from the spindle). Adj* = 0 means "use the part's own influence".
INSERT INTO ToolParts (ToolNr, PartID, Pos, AdjDMVal, AdjZVal, AdjArcVal, AdjXVal) VALUES
  (1, 1, 1, 0, 0, 0, 0), (1, 2, 2, 0, 0, 0, 0),   -- tool 1: shift Z 60 + 72 = 132
  (2, 3, 1, 0, 0, 0, 0),                          -- tool 2: monoblock
  (3, 4, 1, 0, 0, 0, 0), (3, 5, 2, 0, 35, 0, 0),  -- tool 3: AdjZVal 35 replaces part 5's Z 30
  (3, 6, 3, 16, 95, 0, 0),                        -- tool 3: measure point Pos 3, AdjDMVal 16, AdjZVal 95
  (4, 7, 1, 0, 0, 0, 0),                          -- tool 4: holder only
  (5, 1, 1, 0, 0, 0, 0), (5, 2, 2, 0, 0, 0, 0),   -- tool 5: as tool 1
  (6, 8, 1, 0, 0, 0, 0),                          -- tool 6: insert only
  (7, 1, 1, 0, 0, 0, 0), (7, 9, 2, 0.5, 0, 0, 0); -- tool 7: holder + ring groove mill

-- Tool lists. List 1 has material and class; list 2 only a material class (MaterialNr NULL).
INSERT INTO ToolLists (Nr, Ident, Descript, GDate, MDate, GSign, MSign, MachineNr, MatClassNr, MaterialNr, [Order],
  Who, NCP, Rem, TDate, FileName, InfoLink, IsJobToolList) VALUES
  (1, 'TL-1001', 'Milling job 1001', '2023-07-01 09:00:00', '2023-07-02 09:00:00', 'JD', 'JD', 1, 1, 1, 'A-1001',
   'JD', 'O1001', NULL, NULL, NULL, NULL, 0),
  (2, 'TL-2002', 'Turn-mill job 2002', '2023-07-03 09:00:00', '2023-07-03 09:00:00', 'AB', 'AB', 2, 2, NULL,
   'A-2002', 'AB', 'O2002', NULL, NULL, NULL, NULL, 0);
-- List entries: T differs from the tool's T-Number; entry 2 has D/H NULL (doff/loff 0);
-- entries 4 and 5 share Pos 1, so ToolNr orders them (tool 3 before tool 7).
INSERT INTO ToolList (Nr, ToolListNr, ToolNr, T, Pos, Revolver, Station, D, H, [Size], [Time], ToolQuantity) VALUES
  (1, 1, 1, 11, 1, 1, 1, 21, 31, 1, 12.5, 1),
  (2, 1, 2, 12, 2, 2, 2, NULL, NULL, 1, 3, 1),
  (3, 1, 4, 14, 3, 1, 3, 24, 34, 1, 0, 1),
  (4, 2, 7, 7, 1, 1, 4, 7, 7, 1, 8, 1),
  (5, 2, 3, 3, 1, 2, 5, 3, 3, 1, 20, 1);

-- Cut data (ORDER BY Nr; the first row of a tool gives feed, rpm, ae, ap, material).
INSERT INTO CutData (Nr, ToolNr, MatClassNr, MaterialNr, Teeth, S, Metric, CoolentType, TypeOfCut, Vc, ap, ae, DM, fz,
  F, Rem) VALUES
  (1, 1, 1, 1, 4, 3000, 0, 1, 1, 94.2, 10, 5, 10, 0.05, 600, 'C45 roughing'),      -- tool 1, class 1, material 1
  (2, 1, 1, 2, 4, 2500, 0, 2, 2, 78.5, 8, 4, 10, 0.045, 450, '42CrMo4 finishing'), -- tool 1, class 1, material 2
  (3, 1, 2, 3, 4, 8000, 0, NULL, NULL, 251.3, 12, 6, 10, 0.05, 1600, 'AlMg3'),     -- tool 1, class 2, no coolant/cut type
  (4, 2, 1, NULL, 2, 1200, 0, 1, 1, 30.2, 0, 0, 8, 0.0625, 150, 'Steel, any'),     -- tool 2, class 1 without material
  (5, 7, 2, 3, 6, 1500, -1, 1, 2, 188.5, 3, 2, 40, 0.033, 300, 'AlMg3 grooving');  -- tool 7, class 2, material 3

-- CAM tools: tool 1 already transferred to CAM 6; tool 2 has a user model for CAM 6;
-- tool 3 is transferred to the other CAM only (no CAM 6 row).
INSERT INTO CAMTools (ID, CamID, ToolNr, Transferred, UserModel, UserModelName) VALUES
  (1, 6, 1, -1, 0, NULL),
  (2, 6, 2, 0, -1, 'T2-drill.mcx'),
  (3, 3, 3, -1, 0, NULL);

-- Revision control: tool 1 released; parts 1 and 2 have revisions (part 2 twice), part 3 none.
INSERT INTO RCStates (ID, Name) VALUES (1, 'Edit'), (2, 'Release');
INSERT INTO RCTools (ID, ToolsNr, Revision, ChangeDate, LanriNorUser, WindowsUser, ChangeReason, ChangeFromState,
  ChangeToState, Mode) VALUES (1, 1, 1, '2023-05-17 09:00:00', 'JD', 'jdoe', 'First release', 1, 2, 1);
INSERT INTO RCParts (ID, PartID, PartsMID, Revision, ChangeDate, LanriNorUser, WindowsUser, ChangeReason,
  ChangeFromState, ChangeToState, Mode) VALUES
  (1, 1, 'SC-HSK63-10', 1, '2023-05-10 09:00:00', 'JD', 'jdoe', 'New', 1, 2, 1),
  (2, 2, 'EM-10-4F', 1, '2023-05-10 09:05:00', 'JD', 'jdoe', 'New', 1, 1, 1),
  (3, 2, 'EM-10-4F', 2, '2023-05-11 09:00:00', 'JD', 'jdoe', 'Released', 1, 2, 1);

-- Masks with their pictures (MasksSub '00', 24x10 bitmaps) for the mask picker; mask 5 also has
-- a sub entry '01', which the picker does not list.
INSERT INTO Masks (Nr, [Text], Code) VALUES (1, 'Drill', 'D'), (5, 'End mill', 'EM'), (10, 'Holder', 'H');
INSERT INTO MasksSub (MaskNr, MasksSubCode, MasksSubPic) VALUES
  (1, '00', X'424D06030000000000003600000028000000180000000A0000000100180000000000D0020000130B0000130B00000000000000000000FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050FFFFFFFFFFFFFFFFFFFFFFFF505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050FFFFFFFFFFFF505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050FFFFFFFFFFFF505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF'),
  (5, '00', X'424D06030000000000003600000028000000180000000A0000000100180000000000D0020000130B0000130B00000000000000000000FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF505050FFFFFFFFFFFFFFFFFF505050FFFFFFFFFFFFFFFFFFFFFFFF505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050FFFFFFFFFFFF505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050FFFFFFFFFFFF505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050FFFFFFFFFFFF505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF505050FFFFFFFFFFFFFFFFFF505050FFFFFFFFFFFFFFFFFF505050FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF'),
  (5, '01', NULL),
  (10, '00', X'424D06030000000000003600000028000000180000000A0000000100180000000000D0020000130B0000130B00000000000000000000FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF505050505050505050505050505050505050505050505050505050FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF505050505050505050505050505050505050505050505050505050FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050FFFFFFFFFFFFFFFFFF505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050FFFFFFFFFFFFFFFFFF505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050FFFFFFFFFFFFFFFFFF505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050505050FFFFFFFFFFFFFFFFFF505050505050505050505050505050505050505050505050505050FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF505050505050505050505050505050505050505050505050505050FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF');

-- LanriNor's users. Admin holds the role NC programmer, which may use the NC object types 1 and 2.
INSERT INTO AppUsers (AppUserId, Name) VALUES (1, 'Admin'), (2, 'Operator');
INSERT INTO AppUserRoles (UserRoleId, UserRole) VALUES (1, 'NC programmer');
INSERT INTO AppUserRoleLinks (AppUserId, UserRoleId) VALUES (1, 1);
INSERT INTO NCObjectTypes (Nr, Caption, InternalServerType) VALUES (1, 'NC program', 1), (2, 'Tool list', 2),
  (3, 'Setup sheet', 1);
INSERT INTO NCRoleObjectTypes (UserRoleId, NCObjectTypeNr) VALUES (1, 1), (1, 2);

-- Catalog owners: 1 is GalviDex's own, left out of the owner selection while others are listed;
-- 2 has three groups (a released catalog), 3 one (symbol only), 4 none (no catalog).
INSERT INTO Owner (Nr, Description, OName, ODate) VALUES (1, 'GalviDex standard', 'GalviDex', '2024-01-15 00:00:00'),
  (2, 'Kessler drilling', 'Kessler', '2024-03-01 00:00:00'), (3, 'Norra clamping', 'Norra', '2024-05-20 00:00:00'),
  (4, 'Workshop', 'Workshop', NULL);
INSERT INTO Groups (ID, Nr, OwnerNr, Name1) VALUES (65537, 1, 1, 'Standard'), (131073, 1, 2, 'Drills'),
  (131074, 2, 2, 'Reamers'), (131075, 3, 2, 'Taps'), (196609, 1, 3, 'Chucks');

-- Stock accounts.
INSERT INTO Accounts (Nr, AccountTypeNr, Caption) VALUES (1, 1, 'Main store'), (2, 2, 'Scrap'), (3, 3, 'Regrinding');
