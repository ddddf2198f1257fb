/*
 * Maps the Locations table at three levels of detail. SimplestLocation carries key, name, type and
 * machine type; LocationBase adds hierarchy, account, machine and job data; Location adds a
 * picture. Setting LocationTypeId or JobMasterId loads the related LocationTypeEntity or JobMaster
 * straight away, so filling an entity can issue further queries. The list classes build their
 * SELECT from SimplestLocation's field metadata and filter by location type, plus a second value
 * held in ParentId2 in the two-key variants.
 */
using System;
using GalviDex.Base;


namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("Locations", KeyName = "LocationId")]
    public class SimplestLocation : WTEntity
    {
        #region Properties

        protected String _Name;

        /// <summary>
        /// The key is stored in the inherited Nr and is marked as an autonumber field.
        /// </summary>
        [DBFieldLong(Autonumber = true)]
        public Int64 LocationId
        {
            get { return this.Nr; }
            set { this.Nr = value; }
        }

        [DBFieldString(DefaultValue = " ")]
        public String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        protected LocationType _LocationTypeId;

        [DBFieldLong(DefaultValue = LocationType.Group)]
        public LocationType LocationTypeId
        {
            get { return _LocationTypeId; }
            set
            {
                // With a provider attached, each assignment creates and fills a fresh
                // LocationTypeEntity, costing one lookup per set. Without a provider only the id
                // is stored, and locationType keeps its previous value, which is null on a new
                // instance.
                _LocationTypeId = value;
                if (this.WTDP != null)
                {
                    locationType = new LocationTypeEntity(this.WTDP, _LocationTypeId);
                    locationType.FillData(true);
                }
            }
        }
        /// <summary>
        /// Holds the entity loaded by the LocationTypeId setter; it carries no DB field attribute.
        /// </summary>
        public LocationTypeEntity locationType = null;

        protected Int32? _MachineType;

        [DBFieldNullableLong]
        public Int32? MachineType
        {
            get { return this._MachineType; }
            set { this._MachineType = value; }
        }

        #endregion // properties

        #region Constructors
        public SimplestLocation() : base() { }
        public SimplestLocation(WTDataProvider _wtdp) : base(_wtdp) { }
        public SimplestLocation(WTDataProvider _wtdp, Int64 _activeNr) : base(_wtdp, _activeNr) { }
        #endregion // Constructors

        #region ToString() override
        public override string ToString()
        {
            return String.Format("{0} instance: LocationId={1}, Name={2}, MachineType='{3}'", 
                                this.GetType().Name, LocationId, Name, MachineType);
        }
        #endregion
    } // class SimplestLocation



    [DBTable("Locations", KeyName = "LocationId")]
    public class LocationBase : SimplestLocation
    {
        #region Properties
        
        protected String _Address;

        [DBFieldString]
        public String Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        protected Int32? _UpLocationId;

        [DBFieldNullableLong]   // HierEntry Item
        public Int32? UpLocationId
        {
            get { return _UpLocationId; }
            set { _UpLocationId = value; }
        }

        protected Int32? _StorageLocationId;

        [DBFieldNullableLong]   // HierEntry Item
        public Int32? StorageLocationId
        {
            get { return _StorageLocationId; }
            set { _StorageLocationId = value; }
        }

        protected Int32? _ToolCribId;

        [DBFieldNullableLong]   // HierEntry Item
        public Int32? ToolCribId
        {
            get { return _ToolCribId; }
            set { _ToolCribId = value; }
        }

        protected Int32? _AccountNr;

        [DBFieldNullableLong]
        public Int32? AccountNr
        {
            get { return _AccountNr; }
            set { _AccountNr = value; }
        }

        protected Int32? _NCMachineNr;

        [DBFieldNullableLong]
        public Int32? NCMachineNr
        {
            get { return _NCMachineNr; }
            set { _NCMachineNr = value; }
        }

        protected Int64 _IsRevolverNr;
        [DBFieldLong]
        public Int64 IsRevolverNr
        {
            get { return _IsRevolverNr; }
            set { _IsRevolverNr = value; }
        }

        protected Int64 _Dimensions;
        [DBFieldLong]
        public Int64 Dimensions
        {
            get { return _Dimensions; }
            set { _Dimensions = value; }
        }

        protected Int64 _RealPlaces;
        [DBFieldLong]
        public Int64 RealPlaces
        {
            get { return _RealPlaces; }
            set { _RealPlaces = value; }
        }

        protected Int64 _Overload;
        [DBFieldLong]
        public Int64 Overload
        {
            get { return _Overload; }
            set { _Overload = value; }
        }

        protected Int32? _JobMasterId;

        [DBFieldNullableLong]
        public Int32? JobMasterId
        {
            get { return this._JobMasterId; }
            set 
            {
                // Null clears jobMaster, and any value loads a JobMaster with that id through WTDP
                // at once, so each assignment costs a lookup. Unlike LocationTypeId, this setter
                // does not check WTDP before loading.
                this._JobMasterId = value;
                if (! this._JobMasterId.HasValue)
                {
                    jobMaster = null;
                }
                else
                {
                    jobMaster = new JobMaster(WTDP, (long)(this._JobMasterId));
                    jobMaster.FillData(true);
                }
            }
        }
        public JobMaster jobMaster = null;

        protected Boolean _MeasuredTools;

        [DBFieldBool]
        public Boolean MeasuredTools
        {
            get { return _MeasuredTools; }
            set { _MeasuredTools = value; }
        }

        protected Boolean _JustParts;

        [DBFieldBool]
        public Boolean JustParts
        {
            get { return _JustParts; }
            set { _JustParts = value; }
        }

        #endregion // Properties

        #region Constructors
        public LocationBase() : base() { }
        public LocationBase(WTDataProvider _wtdp) : base(_wtdp) { }
        public LocationBase(WTDataProvider _wtdp, Int64 _activeNr) : base(_wtdp, _activeNr) { }
        #endregion // Constructors

        #region ToString() override
        public override string ToString()
        {
            return String.Format("{0} instance: LocationId={1}, JobMasterID='{2}', LocationTypeId=( {3} )...",
                                this.GetType().Name, this.LocationId, JobMasterId, LocationTypeId);
        }
        #endregion

        #region Provide DB Query
        public static Int32 GetMinLocationIdOfLocationType(WTDataProvider wtdp, LocationType ofLocationType)
        {
            // The enum is cast to int so the query compares against its numeric value; the result
            // is the smallest LocationId of that type.
            string query = string.Format(@"SELECT MIN(LocationId) AS MinLocationId FROM Locations WHERE LocationTypeId = {0};", (int)ofLocationType);
            using (var wtds = wtdp.OpenDataset(query))
            {
                return wtds.GetFieldValueAsInt("MinLocationId");
            }
        }
        #endregion // Provide DB Query

    } // class LocationBase

    [DBTable("Locations", KeyName = "LocationId")]
    public class Location : LocationBase
    {
        #region Properties
        protected Byte[] _LocationPic;
        [DBFieldBLOB]
        public Byte[] LocationPic
        {
            get { return _LocationPic; }
            set
            {
                // Unlike Group.Pic, setting the picture raises no event.
                _LocationPic = value;
            }
        }
        #endregion // Properties

        #region Constructors
        public Location() : base() { }
        public Location(WTDataProvider _wtdp) : base(_wtdp) { }
        public Location(WTDataProvider _wtdp, Int64 _activeNr) : base(_wtdp, _activeNr) { }
        #endregion // Constructors
    } // class Location

    public class LocationsByLocationType : ForeignEntitiesList<SimplestLocation>
    {
        public LocationsByLocationType(WTDataProvider wtdp, LocationType locType) :
            base(wtdp, (int)locType) { }
        protected override string GetQuery()
        {
            // A fresh SimplestLocation supplies the table name and field list, so only its columns
            // are selected even though the table also holds LocationBase's. ParentId is the
            // location type passed to the constructor.
            SimplestLocation loc = new SimplestLocation();
            string selectclause = loc.DBMeta.GetFieldsAsString();
            return string.Format(@"SELECT {0} FROM {1} WHERE LocationTypeId={2} ORDER BY Name;", 
                                 selectclause, loc.GetTableName(), ParentId);
        }
    } // class LocationsByLocationType

    /// <summary>
    /// Adds a second key, ParentId2, next to the single parent id of ForeignEntitiesList, so
    /// subclasses can filter on two values.
    /// </summary>
    public abstract class Foreign2XEntitiesList<T> : ForeignEntitiesList<T> where T : WTEntity, new()
    {
        protected int ParentId2;

        public Foreign2XEntitiesList(WTDataProvider wtdp, int parentId, int parentId2) :
            base(wtdp, parentId)
        {
            ParentId2 = parentId2;
        }

        public virtual void Load(int pId1, int pId2)
        {
            // ParentId2 is set before base.Load so the second key is already in place when the
            // load for the first key runs.
            ParentId2 = pId2;
            base.Load(pId1);
        }
    } // class Foreign2XEntitiesList

    public class LocationsByLocationTypeX2 : Foreign2XEntitiesList<SimplestLocation>
    {
        public LocationsByLocationTypeX2(WTDataProvider wtdp, LocationType locType1, LocationType locType2) :
            base(wtdp, (int)locType1, (int)locType2) { }
        protected override string GetQuery()
        {
            SimplestLocation loc = new SimplestLocation();
            string selectclause = loc.DBMeta.GetFieldsAsString();

            // Matches either of two location types, given as ParentId and ParentId2.
            return string.Format(@"SELECT {0} FROM {1} WHERE LocationTypeId = {2} OR LocationTypeId = {3} ORDER BY Name;", 
                                 selectclause, loc.GetTableName(), ParentId, ParentId2);
        }
    }

    public class LocationsByLocationTypeAndMachineType : Foreign2XEntitiesList<SimplestLocation>
    {
        /// <summary>
        /// Convert.ToInt32 throws OverflowException when machineType lies outside the Int32 range.
        /// </summary>
        public LocationsByLocationTypeAndMachineType(WTDataProvider wtdp, LocationType locType, long machineType) :
            base(wtdp, (int)locType, Convert.ToInt32(machineType)) { }
        protected override string GetQuery()
        {
            SimplestLocation loc = new SimplestLocation();
            string selectclause = loc.DBMeta.GetFieldsAsString();

            // Both the location type and the machine type must match.
            return string.Format(@"SELECT {0} FROM {1} WHERE LocationTypeId={2} AND MachineType = {3} ORDER BY Name;", 
                                 selectclause, loc.GetTableName(), ParentId, ParentId2);
        }
    }

    public class LocationsByLocationTypeAndNCMachine : Foreign2XEntitiesList<SimplestLocation>
    {
        public LocationsByLocationTypeAndNCMachine(WTDataProvider wtdp, LocationType locType, int ncMachineNr) :
            base(wtdp, (int)locType, ncMachineNr) { }
        protected override string GetQuery()
        {
            SimplestLocation loc = new SimplestLocation();
            string selectclause = loc.DBMeta.GetFieldsAsString();

            // ParentId2 holds the NC machine number here, so the list contains locations of the
            // given type on that machine.
            return string.Format(@"SELECT {0} FROM {1} WHERE LocationTypeId={2} AND NCMachineNr = {3} ORDER BY Name;", 
                                 selectclause, loc.GetTableName(), ParentId, ParentId2);
        }
    }

}
