/*
 * List of MatchCode records loaded with the Owner join and ordered by Code, with lookup by ID.
 */
using System.Collections.Generic;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    public class MatchCodes : WTDataBoundList<MatchCode>
    {
        public MatchCodes(WTDataProvider wtdp) : base(wtdp) { }

        protected override string GetQuery()
        {
            return "SELECT MatchCodes.ID, MatchCodes.Nr As Nr, MatchCodes.Code, MatchCodes.Text, MatchCodes.OwnerNr, Owner.Description AS OwnerDescription, Owner.OName AS OName FROM Owner INNER JOIN MatchCodes ON Owner.Nr = MatchCodes.OwnerNr ORDER BY MatchCodes.Code;";
        }

        /// <summary>
        /// Scans the list in order and returns the first item with that ID, or null if none
        /// matches.
        /// </summary>
        public MatchCode GetItemByID(int id)
        {
            foreach (MatchCode mc in this)
            {
                if (mc.ID == id)
                {
                    return mc;
                }
            }
            return null;
        }
    } // Name Code List
}
