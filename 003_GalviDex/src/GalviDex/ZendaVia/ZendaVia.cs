/*
 * Collects the constants, enumerations and small interfaces shared across the ZendaVia code:
 * application codes, message numbers, account, action and tracking kinds, NC server and port
 * settings, and operation and location types. It also declares interfaces for entities that have
 * an owner, depend on a parent value, record trace text or refresh themselves from catalog rows.
 * None of these types holds state or logic, and their numbers are read by code outside this file.
 * Renumbering a member therefore changes the meaning of any value that was stored or passed on
 * under the old number.
 */
using System;
using GalviDex.Base;

namespace GalviDex.ZendaVia
{
    public struct WTTechnologyConst
    {
        public const string WTTECHNOLOGY_WTLANG_CODE    = "ZENDAVIA";         // WTLanguage APP CODE
    }
    public struct ZendaViaConst
    {
        public const string ZENDAVIA_APP_CODE             = "WTT";
    }

    public enum ZendaViaMsg
    {
        /// <summary>
        /// The expression is worked out at compile time, so this member equals 33.
        /// </summary>
        Total = 20 + 13,

        Create = 0x02,
        CreateEx = 0x03,
        Copy = 0x04,

        Header = 0x06, 
        Delete = 0x07,

        /// <summary>
        /// 008 is an ordinary decimal literal here, so the sum is 306 + 8 = 314.
        /// </summary>
        SaveEx = 306 + 008,
    }

    public enum MsgId
    {
        ExpertIsNotInstalled = 401,

        ExRoleAlreadyExists = 403,
        QReallyDeleteRole = 412,

        ExUserAlreadyExists = 450,

        QReallyDeleteUser = 451,
        ExMustNotDeleteUserAdmin = 452,
        ExMustNotDeleteDefaultRole = 453,
    }

    /// <summary>
    /// This enum has no access modifier, so it is internal to the assembly, unlike the public MsgId
    /// above.
    /// </summary>
    enum MsgIds
    {
        UserNotFound = 100,
    }

    public enum MaterialFormPreviewMode{SelectOnly=0,SelectAndPreview=1}

    /// <summary>
    /// The views of a part picture that are exported as DXF: its two drafts and its shape.
    /// </summary>
    public enum DXFViewConfig { PicDraft1, PicDraft2, PartShape }
}
namespace GalviDex.ZendaVia.WTEntities
{
    public enum WTAccountTypes
    {
        Lager = 0x01,
        Fertigung = 0x02,
        Bestellungen = 0x03,
        Storno = 0x04,
        Extra=0x04,
    }

    /// <summary>
    /// Mozne typy akce v planovaci
    /// </summary>
    public enum WTActionStates{None=-1,Done=0,Planned=1,Active=2}

    /// <summary>
    /// None is the first member and so takes the value 0, which is also the value of an unassigned
    /// TrackModes field.
    /// </summary>
    public enum TrackModes
    {
        None,   // NEDEFINOVANO
        ISO,
        FDA     // PODLE FDA
    };


    public enum TrackMethods
    {
        Evaluation,
        Production
    };

    public interface IHasOwner
    {
        int ID { get; set; }

        int NrAsInt { get; set; }
        
        short OwnerNr { get; set; }

        GalviDex.Base.WTDataProvider WTDP { get; set; }

        string TableName { get; }

     }
    public interface IValueDependent
    {
        int ParentId { get; set; }
    }

    /// <summary>
    /// The numbers 9, 11 and 12 have no name. A value cast from one of them stays a valid NCVerb,
    /// but it prints as the bare number.
    /// </summary>
    public enum NCVerb
    {
        None = 0,
        Edit=1,
        Save=2,
        Read=3,
        Send=4,
        Copy=5,
        Delete=6,
        Print=7,

        Browse = 8,
        Add=10,

        Rename=13,
        Special=14,
        Compare = 15,

        RCChange=16,
        RCNew =17,
        ToRCType=18

    }
    public enum INTERNAL_SERVER_TYPE { UNDEFINED, NC_CODE, WZL }

    /// <summary>
    /// Numbering starts at 1, so default(SERVER_APP_TYPE), which is 0, matches no named member.
    /// </summary>
    public enum SERVER_APP_TYPE { Internal= 1,OLE=2,External=3 }
    /// <summary>
    /// Backed by short, so casts to and from this type go through a 16-bit value and not an int.
    /// </summary>
    public enum PORT_TYPE:short { In=0, Out=1 } 
    public enum COMM_HANDLING:short{fromBuffer,fromFile}

    public enum FILENAME_TYPE{None,NCFName,Autonum,NPMachine,IdentIndex}
    public enum FILE_FORMAT { Windows }


    /// <summary>
    /// Each value is a distinct power of two, so several operations can share one int; for example,
    /// Drilling | Reaming = 1 | 4 = 5.
    /// </summary>
    public enum OperationTypes : int
    {
        Drilling = 1,
        Lathe = 2,
        Reaming = 4,
        Screw = 8,
        Drillout = 16,
        Planen = 32,

        Milling =64,
        Slot = 128,
        Center = 256
    }

    public enum JTNr : int
    {
        easy = 1,
        brutto = 2,
        netto = 3,
        full = 4,
    }
    public interface ITraceble
    {
        void Init();
        void Add(string trace, params object[] args);
        string Text { get; }
    }
    /// <summary>
    /// Rozhrani popisujici entity , ktere lze pouzit k akutalizaci jejich dat entitami z katalogu
    /// </summary>
    public interface IUpdatableFromCat
    {
        GalviDex.Base.WTDataBound GetWTDataBoundInstance(GalviDex.Base.WTDataProvider wtdp, int keyvalue);

        void FillDataFromCatalog(System.Data.DataRow dr);

        void ReplaceDataFromCatalog(System.Data.DataRow dr);
    }
    public enum CompareLanguageEntriesBy { Key, KeyAndContent }

    public enum LocationType : int
    {
        Group = 1,
        ToolCrib = 2,
        Machine = 3,
        Stock = 4,
        StockSection = 5
    }
}
namespace GalviDex.ZendaVia.Catalog
{
    /// <summary>
    /// Because of the Flags attribute the values combine bitwise: Update | Add = 3, and None (0)
    /// means that no operation is set.
    /// </summary>
    [Flags]
    internal enum CatEntryOp: short
    {
        None = 0,
        Update = 0x01,
        Add = 0x02
    }

}
