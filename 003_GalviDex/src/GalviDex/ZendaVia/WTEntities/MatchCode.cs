/*
 * Match-code record stored in MatchCodes: a Code, which also serves as Name, and a Text, under the
 * owner-based key scheme inherited from FKOwner. Loading goes through the DataRow fill, which also
 * takes OName from the loaded owner. Lists come from a query joined with Owner, so each row also
 * carries the owner's Description and OName. Default names are kept within 14 characters.
 */
using GalviDex.Base;
using System.Data;
using System.Windows.Forms;


namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("MatchCodes", KeyName="ID")]
    public class MatchCode : FKOwner, IUpdatableFromCat
    {
        private string _Text;

        [DBFieldString] public string Code { get; set; }

        /// <summary>
        /// Name is an alias for Code, so the inherited default-name logic used on insert and copy
        /// writes into Code.
        /// </summary>
        public override string Name
        {
            get
            {
                return Code;
            }
            set
            {
                Code = value;
            }
        }

        /// <summary>
        /// DBFieldName puts the column name Text in brackets in SQL.
        /// </summary>
        [DBFieldString(DBFieldName = "[Text]")] public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
            }
        }
        
        public string OwnerDescription { get; set; }


        public MatchCode() : base() { }
        public MatchCode(WTDataProvider _wtdp, int id) : base(_wtdp, id) { }

        /// <summary>
        /// Unlike the FKOwner version, this only passes the first row on; OName is set inside the
        /// DataRow fill instead.
        /// </summary>
        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            FillDataFromWTDataSet(wtds.GetDefaultTable().Rows[0]);
        }
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            base.FillDataFromWTDataSet(dr);
            Code = WTDataProvider.GetFieldValueAsString(dr, "Code");
            Text = WTDataProvider.GetFieldValueAsString(dr, "Text");
            // OName comes from the owner table, not from the row, so a data provider is needed
            // here.
            OName = owner.OName;           
        }

        /// <summary>
        /// Copies the fields of another match code, taking OName from that code's owner.
        /// </summary>
        public void FillDataFromMatchCode(MatchCode matchCode)
        {
            ID = matchCode.ID;
            Code = matchCode.Code;
            Text = matchCode.Text;
            OwnerNr = matchCode.OwnerNr;
            OName = matchCode.owner.OName;
        }

        public override string GetNewName(long newNr)
        {
            // constrained to variable length, so we don't rely on DB completion of max 15 chars
            string prefix = WTL.GetMsgSafe(NewNameLangId, "New " + GetType().Name);
            string nrAsStr = newNr.ToString();
            // Limit of 14 characters; e.g. prefix "New MatchCode" (13) and "131077" (6) need 20,
            // so the result is "New " + "... " + "131077" = "New ... 131077".
            int len = 15 - 1;
            if (prefix.Length + nrAsStr.Length + 1 > len)
            {
                return prefix.Substring(0, len - "... ".Length - nrAsStr.Length) + "... " + nrAsStr;
            }
            else
            {
                // Short enough: prefix, a space, then the number.
                return prefix + " " + newNr;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}, Code='{1}', Text='{2}'", base.ToString(), Code, Text);
        }

        #region IUpdatableFromCat Members
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            return new MatchCode(wtdp, keyvalue);
        }

        public void FillDataFromCatalog(DataRow dr)
        {
            FillDataFromWTDataSet(dr);
        }
        
        /// <summary>
        /// Replaces only Code and Text; keys, owner and OName stay as they are.
        /// </summary>
        public void ReplaceDataFromCatalog(DataRow dr)
        {
            Code = WTDataProvider.GetFieldValueAsString(dr, "Code");
            Text = WTDataProvider.GetFieldValueAsString(dr, "Text");
        }
        #endregion IUpdatableFromCat Members

        /// <summary>
        /// Because of the inner join, a match code whose OwnerNr has no Owner row is left out; rows
        /// are sorted by Code.
        /// </summary>
        public override string GetSelectAllQuery()
        {
            return "SELECT MatchCodes.ID, MatchCodes.Nr As Nr, MatchCodes.Code, MatchCodes.Text, MatchCodes.OwnerNr, Owner.Description AS OwnerDescription, Owner.OName AS OName FROM Owner INNER JOIN MatchCodes ON Owner.Nr = MatchCodes.OwnerNr ORDER BY MatchCodes.Code;";
        }

    }
}
