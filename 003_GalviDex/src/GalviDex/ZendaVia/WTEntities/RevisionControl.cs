/*
 * Holds the revision-tracking settings and the revision records for tracked entities. The settings
 * classes read and write their values through the shared AppSettings instance, so a change affects
 * every settings object rather than one. RevisionBase holds the common revision columns, stores
 * its enum values as ints and notifies the change observer after each insert. Each subclass maps
 * to its own table and copies the identifying number of its entity in FillValuesFromEntity.
 */
using System;
using GalviDex.Base;
using GalviDex.ZendaVia;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// Base Settings
    /// </summary>
    public class RevisionControlSettingsBase
    {
        /// <summary>
        /// Set from AppSettings.GetInstance in the constructor; the provider argument is not used.
        /// </summary>
        protected AppSettings AppSettings;
        public TrackModes TrackMode
        {
            get { return (TrackModes)AppSettings.TrackMode; }
            set { AppSettings.TrackMode = (int)value; }
        }

        public RevisionControlSettingsBase(WTDataProvider wtdp)
        {
            AppSettings = AppSettings.GetInstance();
        }

        /// <summary>
        /// Authorization is required only in FDA tracking mode; the derived class repeats the same
        /// test.
        /// </summary>
        public virtual bool IsWindowsAuthorizationRequired()
        {
            return TrackMode == TrackModes.FDA;
        }
        public virtual bool IsEvaluationMethod()
        {
            return false;
        }
        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        public static RevisionControlSettingsBase LoadRCSettings(RevisionControlSettingsBase rcsb)
        {
            return rcsb;
        }

    }
    public class RevisionControlSettings : RevisionControlSettingsBase
    {
        public bool TrackParts { get { return AppSettings.TrackParts; } set { AppSettings.TrackParts = value; } }
        public bool TrackTools { get { return AppSettings.TrackTools; } set { AppSettings.TrackTools = value; } }
        public bool TrackToolLists { get { return AppSettings.TrackToolLists; } set { AppSettings.TrackToolLists = value; } }

        /// <summary>
        /// Reads and writes the same stored TrackMode value as TrackMode, only cast to
        /// TrackMethods, so setting one changes the other.
        /// </summary>
        public TrackMethods TrackMethod
        {
            get { return (TrackMethods)AppSettings.TrackMode; }
            set { AppSettings.TrackMode = (int)value; }
        }

        public RevisionControlSettings(WTDataProvider wtdp)
            : base(wtdp)
        {
        }
        public override bool IsWindowsAuthorizationRequired()
        {
            return TrackMode == TrackModes.FDA;
        }
    }
    public class RevisionBase : WTEntity
    {
        /// <summary>
        /// ID is an alias of the inherited Nr, so both name the same key.
        /// </summary>
        public long ID { get { return Nr; }
                        set { Nr = value; } }


        [DBFieldInt]
        public int Revision { get; set; }

        [DBFieldDateTime]
        public DateTime ChangeDate { get; set; }

        [DBFieldString]
        public string LanriNorUser { get; set; }

        [DBFieldString]
        public string WindowsUser { get; set; }

        [DBFieldString]
        public string Signed { get; set; }

        [DBFieldString]
        public string ChangeReason { get; set; }

        public int _IntChangeFromState;
        /// <summary>
        /// The int is stored in the ChangeFromState column and defaults to Edit; ChangeFromState
        /// below is a typed view over it.
        /// </summary>
        [DBFieldInt(DBFieldName = "ChangeFromState", DefaultValue = (int)RevisionStates.Edit)]
        public int IntChangeFromState
        {
            get { return _IntChangeFromState; }
            set { _IntChangeFromState = value; }
        }
        public RevisionStates ChangeFromState
        {
            get { return (RevisionStates)IntChangeFromState; }
            set { IntChangeFromState = (int)value; }
        }

        /// <summary>
        /// Uses the same int-backed pattern for the target state, stored in ChangeToState with Edit
        /// as the default.
        /// </summary>
        public int _IntChangeToState;
        [DBFieldInt(DBFieldName = "ChangeToState", DefaultValue = (int)RevisionStates.Edit)]
        public int IntChangeToState
        {
            get { return _IntChangeToState; }
            set { _IntChangeToState = value; }
        }
        public RevisionStates ChangeToState
        {
            get { return (RevisionStates)IntChangeToState; }
            set { IntChangeToState = (int)value; }
        }

        int _IntMode;
        /// <summary>
        /// Stored as an int, defaulting to TrackModes.None when the column is empty.
        /// </summary>
        [DBFieldInt(DBFieldName = "Mode", DefaultValue = (int)TrackModes.None)]
        public int IntMode
        {
            get { return _IntMode; }
            set { _IntMode = value; }
        }
        /// <summary>
        /// Typed view over IntMode, so setting Mode also changes the stored int.
        /// </summary>
        public TrackModes Mode
        {
            get { return (TrackModes)IntMode; }
            set { IntMode = (int)value; }
        }

        protected RevisionBase() : base() { }
        protected RevisionBase(WTDataProvider wtdp, int nr) : base(wtdp, nr) { }

        /// <summary>
        /// Revisions need copies of necessary attributes (eg Part.MID,...)
        /// </summary>
        /// <param name="entity"></param>
        public virtual void FillValuesFromEntity(WTDataBound entity)
        {
        }

        /// <summary>
        /// Chiama la funzione della classe base e notifica l'inserimento
        /// </summary>
        /// <param name="affected"></param>
        /// <returns></returns>
        public override long DBInsert(out int affected)
        {
            // Notifies the observer after the base insert whatever the affected count is, passing
            // the record number as an int.
            long rv = base.DBInsert(out affected);
            WTEntityChangeObserver.GetInstance().NotifyRevisionUpdate(this, NrAsInt);
            return rv;
        }

    } // class RevisionBase

    [DBTable("RCParts", KeyName = "ID")]
    public class PartRevision : RevisionBase
    {
        [DBFieldInt]
        public int PartID { get; set; }

        [DBFieldString]
        public string PartsUID { get; set; }

        [DBFieldString]
        public string PartsMID { get; set; }

        public PartRevision() : base() { }
        public PartRevision(WTDataProvider wtdp, int nr) : base(wtdp, nr) { }


        /// <summary>
        /// The entity must be a Part, because the casts throw for any other type; the method copies
        /// its ID, MID and UID.
        /// </summary>
        public override void FillValuesFromEntity(WTDataBound entity)
        {
            PartID = ((Part)entity).ID;
            PartsMID = ((Part)entity).MID;
            PartsUID = ((Part)entity).UID;
        }


    } // class PartRevision

    [DBTable("RCTools", KeyName = "ID")]
    public class ToolRevision : RevisionBase
    {
        [DBFieldInt]
        public int ToolsNr { get; set; }

        public ToolRevision() : base() { }
        public ToolRevision(WTDataProvider wtdp, int nr) : base(wtdp, nr) { }

        public override void FillValuesFromEntity(WTDataBound entity)
        {
            // Expects a Tool and narrows its number to int.
            ToolsNr = (int)((Tool)entity).Nr;
        }

    } // class ToolRevision

    [DBTable("RCToolLists", KeyName = "ID")]
    public class ToolListRevision : RevisionBase
    {
        [DBFieldInt]
        public int ToolListsNr { get; set; }
        public ToolListRevision() : base() { }
        public ToolListRevision(WTDataProvider wtdp, int nr) : base(wtdp, nr) { }

        public override void FillValuesFromEntity(WTDataBound entity)
        {
            // Expects a ToolListBase and narrows its number to int.
            ToolListsNr = (int)((ToolListBase)entity).Nr;
        }

    } // class ToolListRevision

    [DBTable("RCNCFolders", KeyName = "ID")]
    public class NCFolderRevision : RevisionBase
    {
        [DBFieldInt]
        public int NCFoldersNr { get; set; }
        public NCFolderRevision() : base() { }
        public NCFolderRevision(WTDataProvider wtdp, int nr) : base(wtdp, nr) { }

        public override void FillValuesFromEntity(WTDataBound entity)
        {
            // Expects an NCFolder and narrows its number to int.
            NCFoldersNr = (int)((NCFolder)entity).Nr;
        }
    }

    [DBTable("RCNCObjectsFiles", KeyName = "ID")]
    public class NCObjectFileRevision : RevisionBase
    {
        [DBFieldInt]
        public int NCObjectsFilesNr { get; set; }

        public NCObjectFileRevision() : base() { }
        public NCObjectFileRevision(WTDataProvider wtdp, int nr) : base(wtdp, nr) { }

        public override void FillValuesFromEntity(WTDataBound entity)
        {
            // Expects an NCObjectFile and narrows its number to int.
            NCObjectsFilesNr = (int)((NCObjectFile)entity).Nr;
        }
    }
} 
