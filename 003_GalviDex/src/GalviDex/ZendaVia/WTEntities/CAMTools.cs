using System;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// The Entity CAMTools
    /// </summary>
    [DBTable("CAMTools", KeyName = "ID")]
    public class CAMTools : WTEntity
    {
        /// <summary>
        /// Constructor: Creates a new instance of the «CAMTools» class.
        /// </summary>
        public CAMTools() { }

        /// <summary>
        /// Constructor: Creates a new instance of the «CAMTools» class.
        /// </summary>
        /// <param name="_wtdp">LanriNor Data Provider instance for connecting to the data server. MUST NOT BE NULL.</param>
        /// <param name="id">«ID» value of the instance that is wanted to be loaded automatically.</param>
        public CAMTools(WTDataProvider _wtdp, int id) : base(_wtdp) { ID = id; }

        /// <summary>
        /// The Unique Entity Primary Key 'Nr' property is accessible here because this entity instance has been created from a
        /// db-table with only one key field. Such a key field's name commonly is 'nr' or 'ID'.
        /// And this 'Nr' property for accessing this unique Entity-Key (let's say 'PrimaryKey') was adapted for as follows:
        /// this way an “alias name” for the Entity-Key 'ID' has been created to get morear a semantic view of the Entity Primary Key.
        /// </summary>
        public override long Nr
        {
            // Narrows to int because the ID column is Int32; a value outside the int range throws
            // an OverflowException.
            set { ID = Convert.ToInt32( value ); }
            get { return ID; }
        }

        /// <summary>
        /// The Entity '_ID' field of «CAMTools» class.
        /// This corresponds to the db-table column named 'ID' of data type 'Autonumber' (in the database).
        /// The assigned implicit DbType is «CAMTools.DbType.Int32».
        /// The default value assigned to this property is «0».
        /// </summary>
        [DBFieldInt("ID", Autonumber = true)]
        public int ID { set; get; }

        /// <summary>
        /// The Entity '_CamID' field of «CAMTools» class.
        /// This corresponds to the db-table column named 'CamID of data type 'Number' (in the database).
        /// The assigned implicit DbType is «CAMTools.DbType.Int32».
        /// The default value assigned to this property is «0».
        /// </summary>
        [DBFieldInt]
        public int CamID { set; get; }

        /// <summary>
        /// The Entity '_ToolNr' field of «CAMTools» class.
        /// This corresponds to the db-table column named 'ToolNr' of data type 'Number' (in the database).
        /// The assigned implicit DbType is «CAMTools.DbType.Int32».
        /// The default value assigned to this property is «0».
        /// </summary>
        [DBFieldInt]
        public int ToolNr { set; get; }

        /// <summary>
        /// The Entity '_Transferred' field of «CAMTools» class.
        /// This corresponds to the db-table column named 'Transferred of data type 'Bit' (in the database).
        /// The assigned implicit DbType is «CAMTools.DbType.Boolean».
        /// The default value assigned to this property is «false».
        /// </summary>
        [DBFieldBool]
        public bool Transferred { set; get; }

        /// <summary>
        /// Mapped to a Bit column named UserModel, like Transferred.
        /// </summary>
        [DBFieldBool]
        public bool UserModel { set; get; }
    }
}
