using System;
using System.Linq;
using System.Data.SqlClient;
#if MCV7
using System.Drawing;
#else
using System.Windows;
#endif
using System.Data;

using GalviDex.Base;


namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable(TableName = "RoleActionAccounts", KeyName = "Nr")]
    public class RoleActionAccount : WTEntity
    {
        private WTLanguage wtl;

        public Account _FromAccount;
        public bool Loaded = false;

        public RoleActionAccount() { }
        public RoleActionAccount(WTDataProvider wtdp) : base(wtdp) { }

        [DBFieldInt]
        public int ActionTypeNr { get; set; }

        [DBFieldInt]
        public int UserRoleId { get; set; }

        [DBFieldInt]
        public int AccountNrTo { get; set; }

        [DBFieldInt]
        public int AccountNrFrom { get; set; }

        [DBFieldString]
        public string Caption { get; set; }

        public Account FromAccount
        {
            get
            {
                if (_FromAccount == null)
                {
                    _FromAccount = new Account(this.WTDP);
                    _FromAccount.Nr = this.AccountNrFrom;
                }

                if (_FromAccount != null)
                {
                    _FromAccount.FillData(false);
                }

                return _FromAccount;
            }
        }
        public bool CanBeDeleted(AppUser appUser)
        {
            using (var dt = WTDP.OpenDataTable(string.Format(
                "SELECT Actions.Nr " +
                "FROM Actions " +
                "WHERE (ActionTypeNr={0}) AND (AccountNrTo={1}) AND (AccountNrFrom={2})", 
                    this.ActionTypeNr, 
                    this.AccountNrTo, 
                    this.AccountNrFrom)))
            {
                if (dt.Rows.Count > 0)
                {
                    var uaClause = from au in appUser.AppUserRoles select string.Format("(UserRoleId={0})", au.UserRoleId);
                    using (var dt2 = WTDP.OpenDataTable(string.Format(
                        "SELECT RoleActionAccounts.Nr FROM RoleActionAccounts " +
                        "WHERE (ActionTypeNr={0}) AND (AccountNrTo={1}) AND (AccountNrFrom={2}) AND ({3})", 
                            this.ActionTypeNr, 
                            this.AccountNrTo, 
                            this.AccountNrFrom, 
                            string.Join(" OR ", uaClause.ToArray()))))
                    {
                        return (dt2.Rows.Count != 1);
                    }
                }
                return true;
            }
        }
        public string NewDefaultCaption()
        {
            wtl = WTApplication.WTLang;
            string baseCaption = wtl.GetMsg(187);
            try
            {
                DataTable dt = WTDP.OpenDataTable("SELECT Nr, Caption FROM RoleActionAccounts WHERE Caption LIKE '" + baseCaption.Replace("'", "''") + "%' ORDER BY Caption");
                if (dt.Rows.Count == 0) 
                    return baseCaption;
                string sLastCaption = dt.AsEnumerable().Select(r => r.Field<string>("Caption")).OrderBy(c => c.Length).ThenBy(c => c, StringComparer.Ordinal).Last();
                if (sLastCaption == baseCaption) 
                    return baseCaption + " 01";
                int n = 0;
                string lnr = sLastCaption.Substring(baseCaption.Length);
                if (int.TryParse(lnr, out n))
                    return baseCaption + " " + (n + 1).ToString("00");
                DataTable dt2 = WTDP.OpenDataTable("SELECT MAX(Nr) AS MaxNr FROM RoleActionAccounts");
                int iNr = dt2.Rows[0].Field<int>("MaxNr") + 1;
                return baseCaption + " " + iNr;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override void FillData(bool beQuiet)
        {
            base.FillData(beQuiet);
            Loaded = true;
        }
    }
    public class RoleActionAccountList : EntitiesList<RoleActionAccount>
    {
        public string Filter = null;

        public RoleActionAccountList(WTDataProvider wtdp)
            : base(wtdp)
        {

        }
        protected override string GetQuery()
        {
            return "SELECT * FROM RoleActionAccounts" + (Filter ?? "");
        }

    }


    [DBTable(TableName = "ActionTypes", KeyName = "Nr")]
    public class ActionType : WTEntity
    {
        public bool Loaded = false;
        public ActionType(WTDataProvider wtdp)
            : base(wtdp)
        {

        }

        [DBFieldString]
        public string Caption { get; set; }

        [DBFieldInt]
        public int Color { get; set; }

        public override void FillData(bool beQuiet)
        {
            base.FillData(beQuiet);
            Loaded = true;
        }

        public static int AccountsTo(int actionTypeNr)
        {
            switch (actionTypeNr)
            {
                case 1: return 2;
                case 2: return 1;
                case 3: return 3;
                case 4: return 1;
                case 5: return 1;
                case 6: return 5;
                case 7: return 4;
                case 8: return 1;
                case 9: return 1;
                default: return 0;
            }

        }

        public static int AccountsFrom(int actionTypeNr)
        {
            switch (actionTypeNr)
            {
                case 1: return 1;
                case 2: return 2;
                case 3: return 4;
                case 4: return 3;
                case 5: return 4;
                case 6: return 1;
                case 7: return 3;
                case 8: return 4;
                case 9: return 1;
                default: return 0;
            }
        
        }

    }

    [DBTable(TableName = "Commissions", KeyName = "Nr")]
    public class Commission : WTEntity
    {
        private WTLanguage wtl;

        public AddressType _Address;
        public bool Loaded = false;

        public Commission() { }
        public Commission(WTDataProvider wtdp) : base(wtdp) { }


        public static Commission AddNew(WTDataProvider wtdp)
        {
            Commission newWTE = new Commission(wtdp);
            newWTE.Caption = newWTE.NewDefaultCaption();
            return newWTE;
        }

        public string StrLeft(string str, int len) {
            return str.Substring(0,Math.Min(len, str.Length));
        }

        public string StrRight(string str, int len)
        {
            if (str.Length <= len)
                return str;
            return str.Substring(str.Length-len);
        }

        public string NewDefaultCaption()
        {
            wtl = WTApplication.WTLang;
            int maxLen = (new FieldProperties(WTDP, "Commissions", "Caption")).ColumnSize;
            string baseCaption = StrLeft(wtl.GetMsg(187), maxLen - 4);
            try
            {
                DataTable dt = WTDP.OpenDataTable("SELECT Nr, Caption FROM Commissions WHERE Caption LIKE '" + baseCaption.Replace("'", "''") + "%' ORDER BY Caption");
                int iNr;
                if (dt.Rows.Count == 0)
                {
                    iNr = 1;
                }
                else
                {
                    string lCaption = dt.Rows[dt.Rows.Count - 1].Field<string>("Caption");
                    int k = lCaption.Length;
                    while (k >= 1)
                    {
                        char last = lCaption[k-1];
                        int dm;
                        if (!int.TryParse(last.ToString(), out dm)) { 
                            break;
                        }
                        k--;
                    }
                    if (k == lCaption.Length)
                        iNr = 1;
                    else
                        iNr = Convert.ToInt32(lCaption.Substring(k)) + 1;
                }
                int lentot = 3;
                if (iNr.ToString().Length > 3)
                    lentot = iNr.ToString().Length;
                string ncaption = StrLeft(baseCaption, maxLen - (lentot + 1)) + " ";
                ncaption += StrRight("0000000000" + iNr.ToString(), lentot);
                while (WTDP.OpenDataTable("SELECT Caption FROM Commissions WHERE Caption = '" + ncaption.Replace("'", "''") + "'").Rows.Count > 0)
                {
                    iNr++;
                    lentot = 3;
                    if (iNr.ToString().Length > 3)
                        lentot = iNr.ToString().Length;
                    ncaption = StrLeft(baseCaption, maxLen - (lentot + 1)) + " ";
                    ncaption += StrRight("0000000000" + iNr.ToString(), lentot);
                }
                return ncaption;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        [DBFieldString(DefaultValue = null)]
        public string Caption { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string Subject { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int? AddressNr { get; set; }


        [DBFieldString(DefaultValue = null, DBFieldName = "[Text]")]
        public string Text { get; set; }

        [DBFieldDateTime(DefaultValue = null)]
        public DateTime? DateStart { get; set; }

        [DBFieldDateTime(DefaultValue = null)]
        public DateTime? DateEnd { get; set; }

        [DBFieldShort( DBFieldName = "[State]" )]
        public short StateNr { get; set; }

        public AddressType Address
        {
            get
            {
                if (_Address == null)
                {
                    if (AddressNr != null)
                        _Address = new AddressType(WTDP, (long)AddressNr);
                }

                if (_Address != null)
                {
                    _Address.FillData(false);
                }

                return _Address;
            }
        }

        public override void FillData(bool beQuiet)
        {
            base.FillData(beQuiet);
            Loaded = true;
        }

    }
    public class CommissionList : EntitiesList<Commission>
    {
        public string Filter = null;
        public bool Loaded = false;

        public CommissionList(WTDataProvider wtdp)
            : base(wtdp)
        {

        }
        protected override string GetQuery()
        {
            return "SELECT * FROM Commissions" + (Filter ?? "");
        }

        public override void Load()
        {
            base.Load();
            Loaded = true;
        }
    }


}
