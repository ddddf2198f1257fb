/*
 * Read-only entity for the LocationTypes table that exposes the inherited Nr key as a LocationType
 * enum alongside a Name column.
 */
using System;
using GalviDex.Base;


namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("LocationTypes", KeyName="LocationTypeId")] 
    public class LocationTypeEntity : WTReadOnlyEntity
    {
        #region Properties
        [DBFieldLong(Selectable = false)]
        public LocationType LocationTypeId
        {
            // Nr is narrowed to Int32 before becoming the enum, and the enum is widened back to
            // Int64 when stored.
            get 
            { return (LocationType)(Int32)(this.Nr); }
            set 
            { this.Nr = (Int64)value; }
        }

        String _Name;
        [DBFieldString]
        public String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        #endregion // Properties

        #region Constructors
        public LocationTypeEntity() : base() { }
        public LocationTypeEntity(WTDataProvider _wtdp, LocationType _activeNr)
            : base(_wtdp, (Int64)_activeNr) { }
        #endregion // Constructors

        #region ToString() override
        public override string ToString()
        {
            // Prints the enum value by name, e.g. LocationTypeEntity(Group)='...'.
            return String.Format("{0}({1})='{2}'", this.GetType().Name, this.LocationTypeId, this.Name);
        }
        #endregion ToString() override
    }
}
