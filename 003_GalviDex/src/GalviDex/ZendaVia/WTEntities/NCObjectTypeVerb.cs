/*
 * Maps a Nr-keyed NCObjectTypeVerbs row linking an object type number to a verb number with a
 * parameter string, and finds such a row by that pair.
 */
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("NCObjectTypeVerbs", KeyName = "Nr")]
    public class NCObjectTypeVerb : WTEntity
    {
        [DBFieldInt]
        public int NCObjectTypeNr { get; set; }
        [DBFieldInt]
        public int NCObjectVerbNr { get; set; }

        [DBFieldString]
        public string Parameter { get; set; }

        #region Constructors
        public NCObjectTypeVerb() : base() { }
        public NCObjectTypeVerb(WTDataProvider _wtdp, int otvID) : base(_wtdp) { Nr = otvID; }
        #endregion Constructors

        /// <summary>
        /// Both numbers are ints, so interpolating them into the SQL gives plain numerals. Returns
        /// null when no row matches, otherwise an instance loaded through FillData(true).
        /// </summary>
        public static NCObjectTypeVerb GetOTVByObjectTypeAndVerb(WTDataProvider wtdp, int NCObjectTypeNr, int NCObjectVerbNr)
        {
            var query = $"SELECT Nr FROM NCObjectTypeVerbs WHERE NCObjectTypeNr={NCObjectTypeNr} AND NCObjectVerbNr={NCObjectVerbNr}";
            using (var wds = wtdp.OpenDataset(query))
            {
                if (wds.IsEmpty())
                    return null;
                var otv = new NCObjectTypeVerb(wtdp, wds.GetFieldValueAsInt("Nr"));
                otv.FillData(true);
                return otv;
            }
        }
    }
}
