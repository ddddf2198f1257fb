namespace Tooldb.V17
{
    /// <summary>
    /// The order fixes the stored ordinals, so new members must go at the end.
    /// </summary>
    public enum MaterialGroup { ISO, CMC, BS, EN, SS, ASTM, AISI, SAE, WNR, DIN, AFNOR, UNI, UNE, JIS, COMMERCIAL };

    public enum MaterialHardness { HB, HRA, HRB, HRC };

    /// <summary>
    /// Enumerator s pouzitymi systemovymi skupinami ISO pro obrabene materialy
    ///  V teto verzi ISO plati :
    ///                        P = ocelove obrabeci materialy
    ///                        M = nerezove oceli a materialy
    ///                        K = materialy litinove
    ///                        N = lehke kovove slitiny
    ///                        S = materialy s vysokou teplotni odolnosti
    ///                        H = tvrde materialy
    /// </summary>
    public enum ISOGroupValueList { UNDEFINED, P, M, K, N, S, H };

    /// <summary>
    /// Typ nastroje
    /// </summary>
    public enum ToolDisplayType 
    {
        /// <summary> nastroj na miru doplneny volalanim MCAM optiony kritickych rozmeru</summary>
       [System.ComponentModel.Description("AUTO")]  TL_AUTO_TOOL = 0,
        /// <summary> nastroj urceny pro volani dilciho souboru s grafikou nastroje</summary>
       [System.ComponentModel.Description("FILE")]
         TL_CUSTOM_FILE = 1,
       /// <summary>
       /// The Description text is the display name; keep it unique per member.
       /// </summary>
       [System.ComponentModel.Description("LEVEL")]   TL_CUSTOM_LEVEL = 2,
       [System.ComponentModel.Description("STORED")] TL_CUSTOM_STORED = 3
    };

    /// <summary>
    /// Values are explicit; 20 is not used, so never assume the values run without gaps.
    /// </summary>
    public enum ToolTypeList : int
    {
        CustomTool = 0,
        CenterDrill = 1,
        SpotDrill = 2,
        Standarddrill = 3,
        RightHandedTap = 4,
        LeftHandedTap = 5,
        Reamer = 6,
        FineBoringTool = 7,
        CounterBore = 8,
        CounterSink = 9,
        FlatEndmill = 10,
        SphericalBallNosedEndmill = 11,
        EndmillChamfer = 12,
        FaceMill = 13,
        SlottingToolSaw =14,
        RoundoverTool = 15,
        DovetailCutter =16,
        TaperedEndmill=17,
        LollipopCutter = 18,
        BullNosedEndmill = 19,
        EngravingBit = 21,
        BradPointDrill = 22,
    }

    /// <summary>
    /// Ordinals are implicit, so reordering changes every stored value.
    /// </summary>
    public enum UpperConnectionTypeList
    {
        BT,
        DV,
        CAT,      
        ISO, 
        HSK,      
        CAPTO,
        OD,
        KM
    }

    public enum LowerConnectionTypeList
    {
        ID = 0,
        OD,
        Chuck,
        ER,
        TG,
        DA,
        SYOZ,
        EOC
    }

    public enum SpindleDirectionList
    {
        Clockwise = 0,
        CounterClockwise,
        Static
    }

    public enum HelixTypeList 
    {
        Up = 0,
        Down,
        Compression
    }

    public enum CutSourceList
    {
        Manufacturer = 0,
        User = 1
    }

    public enum CutQualityList
    {
        Rough,
        SemiFinish,
        Finish
    }
    public enum ThreadTypeList
    {
        TopNotch,
        LayDown
    }
    public enum CornerTypeList
    {
        NoCornerRadius,
        CornerChamfer,
        CornerRadius,
        FullRadius,
        CornerRoundover
    }



    /// <summary>
    /// Enumerator pro powercycle standardnich vrtakovacich operaci
    /// </summary>
    public enum CannedCycleTypeList
    {
        /// <summary>
        /// Stored ordinals: DrillCounterbore is 0 and Custom9 is 8, so the custom slots line up
        /// with one-based cycle numbers.
        /// </summary>
        DrillCounterbore,
       PeckDrill  ,
        ChipBreak  ,
       Tap  ,
        BoreFeedOut,
        BoreRapidOut,
        FineBore  ,
        RigidTapping,
        Custom9,
        Custom10 ,
        Custom11,
        Custom12 ,
        Custom13 ,
        Custom14  ,
        Custom15 ,
        Custom16 ,
        Custom17,
        Custom18,
        Custom19,
        Custom20
    }
}
