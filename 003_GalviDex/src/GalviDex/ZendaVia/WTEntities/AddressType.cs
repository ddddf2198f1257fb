using System;
using System.Data;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// The Entity 'AddressType',
    /// a model for an address if you have more then one address association to your company.
    /// </summary>
    [DBTable("Addresses", KeyName = "Nr")]
    public class AddressType : WTReadOnlyEntity
    {
        /// <summary>
        /// Filled from WTApplication.WTLang on each call to NewDefaultCaption.
        /// </summary>
        private WTLanguage wtl;
        /// <summary>
        /// Readonly: The Entity 'Caption' field of «AddressesType».
        /// This corresponds to the db-table column named 'Caption' of data type 'Short text' (in the database).
        /// The assigned implicit DbType is 'AddressesType.DbType.String'.
        /// </summary>
        [DBFieldString]
        public string Caption { set; get; }
        /// <summary>
        /// Readonly: The Entity 'Address' field of «AddressesType».
        /// This corresponds to the db-table column named 'Address' of data type 'Long text' (in the database).
        /// The assigned implicit DbType is 'AddressesType.DbType.String'.
        /// </summary>
        [DBFieldString]
        public string Address { set; get; }
        /// <summary>
        /// Readonly: The Entity 'Tel' field of «AddressesType».
        /// This corresponds to the db-table column named 'Telephone of data type 'Short text' (in the database).
        /// The assigned implicit DbType is 'AddressesType.DbType.String'.
        /// </summary>     
        [DBFieldString]
        public string Tel { set; get; }
        /// <summary>
        /// Readonly: The Entity 'Fax' field of «AddressesType».
        /// This corresponds to the db-table column named 'Fax' of data type 'Short text' (in the database).
        /// The assigned implicit DbType is 'AddressesType.DbType.String'.
        /// </summary>
        [DBFieldString]
        public string Fax { set; get; }
        /// <summary>
        /// Readonly: The Entity 'EMail' field of «AddressesType».
        /// This corresponds to the db-table column named 'Email' of data type 'Short text' (in the database).
        /// The assigned implicit DbType is 'AddressesType.DbType.String'.
        /// </summary>
        [DBFieldString]
        public string EMail { set; get; }
        /// <summary>
        /// Readonly: The Entity 'TEXT' field of «AddressesType».
        /// This corresponds to the db-table column named 'Text' of data type 'Note' (in the database).
        /// The assigned implicit DbType is 'AddressesType.DbType.String'.
        /// </summary>
        [DBFieldString(DBFieldName = "[Text]")]
        public string Text { set; get; }

        /// <summary>
        /// Readonly: The Entity 'REM' field of «AddressesType».
        /// This corresponds to the db-table column named 'REM' of data type 'Note' (in the database).
        /// The assigned implicit DbType is 'AddressesType.DbType.String'.
        /// </summary>
        [DBFieldString]
        public string Rem { set; get; }
        /// <summary>
        /// Called implicitly by DataBinding, but also if you have to create an instance of this class.
        /// </summary>
        public AddressType() { }

        /// <summary>
        /// Creates a new instance of an «AddressType».
        /// </summary>
        /// <param name="_wtdp">LanriNorData Provider instance for connecting to the server. MUST NOT BE NULL.</param>
        /// <param name="_activeNr">Primary Key Nr number of a record set identifying an address, if you wantit to be loaded 
        /// automatically.</param>
        public AddressType(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }

        /// <summary>
        /// Prints the string representation.
        /// </summary>
        /// <returns>The string.</returns>
        public override string ToString()
        {
            // SelectCommand must be set, otherwise reading CommandText throws a
            // NullReferenceException.
            return string.Format("AddressType instance: Nr={0}, Caption='{1}', Address='{2}', Tel={3}, Fax={4}...,\nquery='{5}'",
                Nr, Caption, Address, Tel, Fax, this.SelectCommand.CommandText);
        }

        /// <summary>
        /// String function to generate a default addres type with correct language ID.
        /// </summary>
        /// <returns>The default address type.</returns>
        public string NewDefaultCaption()
        {
            wtl = WTApplication.WTLang;
            // type a General address type: create default caption .
            string newCaption = wtl.GetMsg( 187 );
            // The captions are taken shortest first and then in text order, so the last one carries
            // the highest number, e.g. "X 99" before "X 100".
            try
            {
                //Get tha highest 'Caption' filtered by the resulting  default caption.
                DataTable dt = this.WTDP.OpenDataset("SELECT Caption FROM Addresses" +
                    " WHERE Caption LIKE @caption ORDER BY Caption",
                    new[]{"@caption"}, new object[]{newCaption + "%"}).GetDefaultTable();

                // With no matching caption, the bare default text is free to use.
                if( dt.Rows.Count == 0 )
                    return newCaption;

                // The LIKE pattern with "%" also matches captions that only begin with the default
                // text, which is why the exact-match test follows.
                string countedAddressCaption = dt.AsEnumerable().Select( r => r.Field<string>( "Caption" ) ).OrderBy( c => c.Length ).ThenBy( c => c, StringComparer.Ordinal ).Last();

                // Only the bare caption exists, so the numbering starts at 01.
                if( countedAddressCaption == newCaption )
                    return newCaption + " 01";

                int addressCaptionCounter;
                // The text after the default caption is read as a counter: "X 07" gives "X 08",
                // "X 100" gives "X 101".
                if( int.TryParse( countedAddressCaption.Substring( newCaption.Length ),
                        out addressCaptionCounter ) )
                    return newCaption + " " + (addressCaptionCounter + 1).ToString( "00" );

                // Fallback when the suffix is not numeric: uses MAX(Nr)+1, e.g. 41 gives "X 42".
                // Field<int> throws if the table is empty and MAX returns NULL.
                int addressNr = this.WTDP.OpenDataTable("SELECT MAX(Nr) AS MaxNr FROM Addresses").Rows[0].Field<int>( "MaxNr" );

                return newCaption + " " + ++addressNr;
            }
            catch(Exception ex)
            {
                // Rethrowing the caught variable resets the exception's stack trace.
                throw ex;
            }
        }
    }
}
