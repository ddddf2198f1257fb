/*
 * Maps a row of the DataPaths table, keyed by a non-autonumber Nr and optionally tied to a
 * workstation, and keeps its path in step with the registry. GetDataPathByName finds a row by name
 * and workstation and loads it. Init uses that lookup to adopt an existing row or take the next
 * key, then sets the display name and a default path and saves. Both save overrides pass DPName
 * and DataPath to WTDataPaths.SetRegistry before the base database write.
 */
using System;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// LanriNor db table 'DataPaths',
    /// </summary>
    [DBTable("DataPaths", KeyName = "Nr")]
    public class DataPaths : WTDataBoundWithNumNoAutoKey
    {
        /// <summary>
        /// When true, Init leaves an empty DataPath empty instead of filling in the default path
        /// for DPName.
        /// </summary>
        public bool DontSetPathOnInit;

        [DBFieldInt]
        public new long Nr { set; get; }

        public int NrAsInt
        {
            get { return (Int32)Nr; }
        }

        [DBFieldNullableLong]
        public Nullable<int> UpNr { set; get; }

        [DBFieldInt]
        public int Pos { set; get; }

        [DBFieldString]
        public string DPName { set; get; }

        [DBFieldBool]
        public bool IsDataPath { set; get; }

        [DBFieldString]
        public string DisplayName { set; get; }

        [DBFieldString]
        public string DataPath { set; get; }

        [DBFieldNullableLong]
        public Nullable<int> WorkstationId { set; get; }

        public DataPaths() { }

        /// <summary>
        /// Only sets the key; no data is loaded until FillData is called.
        /// </summary>
        public DataPaths(WTDataProvider _wtdp, int _activeNr) : base(_wtdp)
        {
            Nr = _activeNr;
        }

        public static DataPaths GetDataPathByName(WTDataProvider wtdp, string dpName, Nullable<long> workstationId = null)
        {
            string commandText;
            string[] commandParams;
            object[] commandValues;
            // A null workstationId matches only the row that belongs to no workstation.
            if( workstationId == null )
            {
                commandText = 
                    "SELECT Nr FROM DataPaths WHERE DPName = @dpName AND WorkstationId IS NULL";
                commandParams = new[]{"@dpName"};
                commandValues = new object[]{dpName};
            }
            else
            {
                commandText = 
                    "SELECT Nr FROM DataPaths WHERE DPName = @dpName AND WorkstationId = @wksId";
                commandParams = new[]{"@dpName", "@wksId"};
                commandValues = new object[]{dpName, workstationId};
            }
            // The dataset is disposed on leaving this block, after the found row has been loaded
            // into the new instance.
            using( WTDataSet ds = wtdp.OpenDataset(commandText, commandParams, commandValues) )
            {
                if( ds.IsEmpty() )
                    return null;

                // Create a new DataPaths instance and return it.
                var dataPathByName =
                    new DataPaths(wtdp, ds.GetFieldValueAsInt("Nr"));
                dataPathByName.FillData(true);
                return dataPathByName;
            }
        }

        /// <summary>
        /// A match keeps its Nr, DisplayName and DataPath; otherwise the key is the last key plus
        /// one (last key 12 gives 13) and DisplayName starts as DPName.
        /// </summary>
        internal DataPaths Init()
        {
            var entity = (WorkstationId != null) ?
                GetDataPathByName( WTDP, DPName, WorkstationId ) : GetDataPathByName( WTDP, DPName );

            if (entity != null)
            {
                this.Nr = entity.Nr;
                this.DisplayName = entity.DisplayName;
                this.DataPath = entity.DataPath;
            }
            else
            {
                this.Nr = GetLastKey() + 1;
                this.DisplayName = this.DPName;
            }

            // Ist der Eintrag in der Sprachdatenbank gefunden?
            string caption = WTLanguage.GetInstance( "DB", false ).GetEntry( "DataPaths", DPName, true ).Caption;
            // A non-empty caption from the "DB" language entry for DPName overrides the display
            // name chosen above.
            if( !string.IsNullOrEmpty( caption ) )
                DisplayName = caption;

            if( string.IsNullOrEmpty( DataPath ) && !DontSetPathOnInit )
                DataPath = DataPathHelper.RealPath( DataPathHelper.GetDefaultPath( DPName ) );

            DBUpdateOrInsert();
            return this;
        }

        public override int DBUpdate()
        {
            // The registry is written before the base update runs, so it is set even if that call
            // throws.
            WTDataPaths.SetRegistry( DPName, DataPath );
            return base.DBUpdate();
        }

        public override int DBUpdateOrInsert()
        {
            WTDataPaths.SetRegistry( DPName, DataPath );
            return base.DBUpdateOrInsert();
        }
    }
}
