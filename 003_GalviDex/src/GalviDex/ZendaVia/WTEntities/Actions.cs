using System;
using System.Linq;
using System.Data.SqlClient;
#if MCV7
#else
using System.Windows;
#endif
using System.Data;

using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable(TableName = "Accounts", KeyName = "Nr")]
    public class Account : WTEntity
    {
        private WTLanguage wtl;

        public Account(WTDataProvider wtdp)
            : base(wtdp)
        {

        }

        public string NewDefaultCaption()
        {
            wtl = WTApplication.WTLang;
            string baseCaption = wtl.GetMsg(187);
            try
            {
                DataTable dt = WTDP.OpenDataTable("SELECT Caption FROM Accounts WHERE Caption LIKE '" + baseCaption.Replace("'", "''") + "%' ORDER BY Caption");
                if (dt.Rows.Count == 0) 
                    return baseCaption;
                string sLastCaption = dt.AsEnumerable().Select(r => r.Field<string>("Caption")).OrderBy(c => c.Length).ThenBy(c => c, StringComparer.Ordinal).Last();
                if (sLastCaption == baseCaption) 
                    return baseCaption + " 01";
                int n = 0;
                string lnr = sLastCaption.Substring(baseCaption.Length);
                if (int.TryParse(lnr, out n))
                    return baseCaption + " " + (n + 1).ToString("00");
                DataTable dt2 = WTDP.OpenDataTable("SELECT MAX(Nr) AS MaxNr FROM Accounts");
                int iNr = dt2.Rows[0].Field<int>("MaxNr") + 1;
                return baseCaption + " " + iNr;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        [DBFieldInt(DefaultValue = null)]
        public int AccountTypeNr { get; set; }


        [DBFieldString]
        public string Caption { get; set; }
    }


    [DBTable( TableName = "Actions", KeyName="Nr")] 
    public class ActionBase : WTEntity 
    {
        public ActionBase() { }
        public ActionBase(WTDataProvider wtdp) : base(wtdp) { }
        public ActionBase(WTDataProvider wtdp, long nr)
            : base(wtdp, nr)
        {

        }

        public int GetMaxTID()
        {
            using (DataTable dt = WTDP.OpenDataTable("SELECT Max(Actions.TID) AS MaxTID FROM Actions;"))
            {
                if (dt.Rows.Count > 0)
                    return WTDataProvider.GetFieldValueAsInt(dt.Rows[0], "MaxTID");
                else
                    return 0;
            }
        }

        [DBFieldInt(DefaultValue=null)]
        public int TID { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int ActionTypeNr { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int AccountNrTo { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int AccountNrFrom { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int PartID { get; set; }

        [DBFieldInt(DBFieldName="[Value]" )]
        public int Value { get; set; }

        [DBFieldInt]
        public int Debit { get; set; }

        [DBFieldDateTime(DefaultValue = null)]
        public DateTime? DateStart { get; set; }

        [DBFieldDateTime(DefaultValue = null)]
        public DateTime? DateEnd { get; set; }

        [DBFieldString(DefaultValue=null)]
        public string UserName { get; set;}

        [DBFieldShort(DBFieldName = "State")]
        public short StateNr { get; set; }

        [DBFieldString(DefaultValue = null, DBFieldName = "[Text]")]
        public string Text { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int? AddressNr { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int? CommissionNr { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string MID { get; set; }

        [DBFieldFloat]
        public float Price { get; set; }

    }
    public class ActionList : EntitiesList<ActionBase>
    {
        public string Select = null;
        public bool Loaded = false;

        public ActionList(WTDataProvider wtdp)
            : base(wtdp)
        {

        }

        protected override string GetQuery()
        {
            return Select;
        }

        public override void Load()
        {
            base.Load();
            Loaded = true;
        }
    }

    [DBTable( "Parts", KeyName="ID" )]
    public class ActionPart : WTEntity
    {
        public bool Loaded = false;

        public ActionPart() { }
        public ActionPart(WTDataProvider wtdp, long activeNr) : base(wtdp, activeNr) { 
            ID = Convert.ToInt32(activeNr);
            UID = null;
            UNr = null;
        }

        public override bool Exists(bool fillDataIfExists = true)
        {
            if (base.Exists(fillDataIfExists))
                return Loaded = true;
            else
                return Loaded = false;
        } 

        [DBFieldLong(Copyable=false)]
        public override long Nr { get => base.Nr; set => base.Nr = value; }

        [DBFieldInt(Copyable = false)]
        public int ID { get; set; }

        [DBFieldString]
        public string MID { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string UID { get; set; }
        [DBFieldInt(DefaultValue = null)]
        public int? UNr { get; set; }

        [DBFieldShort(DefaultValue = null)] 
        public short OwnerNr { get; set; }

        [DBFieldString(DefaultValue=null)]
        public string Adapt { get; set; }

        [DBFieldString(DefaultValue=null)]
        public string Sort { get; set; }

        [DBFieldString(DefaultValue=null)]
        public string Descript { get; set; }

        [DBFieldString(DefaultValue=null)]
        public string Design { get; set; }


        [DBFieldString(DefaultValue=null)]
        public string U1 { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string U2 { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string U3 { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string U4 { get; set; }


        [DBFieldString(DefaultValue = null)]
        public string UPlace { get; set; }

        [DBFieldShort]
        public short UQuant { get; set; }

        [DBFieldDouble]
        public double UPrice { get; set; }

        [DBFieldShort]
        public short UDisp { get; set; }

        [DBFieldShort]
        public short UMin { get; set; }

        [DBFieldShort]
        public short UStock { get; set; }


        [DBFieldInt(DefaultValue = null)] 
        public int? UClass { get; set; }

        [DBFieldDouble]
        public double OPrice { get; set; }

        [DBFieldString(DefaultValue=null)]
        public string KeyWord { get; set; }

        public short Missing
        {
            get
            {
                int n = UMin - UStock ;
                if (n < 0)
                    return 0;
                else
                    return (short)n;
            }
        }

        public short OrderSuggest(short Ordered)
        {
            int min = 0;
            if ( Missing > 0)
                    min = Missing - Ordered;
            if (min <= 0)
                return 0;
            if (min < UQuant)
                return UQuant;
            return (short) min;
        }

        protected override WTDataBoundMetaDescriptor GetDBMetaInstance(WTDataProvider wtdp)
        {
            return new ActionPartMetaDescriptor(wtdp);
        }

        public class ActionPartMetaDescriptor : WTDataBoundMetaDescriptor
        {
            public ActionPartMetaDescriptor(WTDataProvider wtdp) : base(wtdp) { }
            protected internal override string GetUpdateFieldsList()
            {
                return "UDisp, UStock";
            }
        }

        protected override void AssignValuesToUpdateParameters()
        {
            AssignValueToCommandParameter(UpdateCommand, "UDisp", null);
            AssignValueToCommandParameter(UpdateCommand, "UStock", null);
            AssignValueToCommandParameter(UpdateCommand, this.GetKeyName(), null);
        }

        public override int DBUpdate()
        {
            int n = base.DBUpdate();
            if (n > 0)
                WTEntityChangeObserver.GetInstance().NotifyPartLogisticsDataChange(this, this.ID);
            return n;
        }
    }


    public class ActionToolPart : ActionPart
    {
        public ActionToolPart() { }
        public ActionToolPart(WTDataProvider wtdp, long Nr) : base(wtdp, Nr) { }


        [DBFieldShort(DefaultValue=(short)1)] 
        public short Nbr { get; set; }


        protected override WTDataBoundMetaDescriptor GetDBMetaInstance(WTDataProvider wtdp)
        {
            return new ActionToolPartMetaDescriptor(wtdp);
        }

        public class ActionToolPartMetaDescriptor : WTDataBoundMetaDescriptor
        {
            public ActionToolPartMetaDescriptor(WTDataProvider wtdp) : base(wtdp) { }

            public override string GetSelectQuery()
            {
                return string.Format("SELECT {0} FROM Parts INNER JOIN ToolParts ON Parts.ID = ToolParts.PartID WHERE ({1}=@{1});", string.Join(", ", this.GetFieldsAsArray()), this.KeyName);
            }

            protected internal override string GetUpdateFieldsList()
            {
                return "UDisp, UStock";
            }

        }
    }

    public class ActionToolPartItem
    {
        WTDataProvider WTDP;

        public ActionToolPartItem(WTDataProvider wtdp, int id) {
            WTDP = wtdp;
            ID = id;
        }

        public short Nbr { get; set; }

        public int ID { get; set; }

        public int? UNr { get; set; }

        public string Descript { get; set; }

        private ActionToolPart _ActionToolPart;

        public ActionToolPart ActionToolPart {
            get {
                if (_ActionToolPart == null){
                    _ActionToolPart = new ActionToolPart(WTDP, ID);
                    _ActionToolPart.FillData(false);
                }
                return _ActionToolPart;
            }
        }

    }


    public class ActionToolPartList : EntitiesList<ActionToolPart>
    {
        public string Select = null;
        public bool Loaded = false;

        public ActionToolPartList(WTDataProvider wtdp) : base(wtdp) { }

        protected override string GetQuery()
        {
            return Select;
        }

        public override void Load()
        {
            base.Load();
            Loaded = true;
        }

    }

    public class ActionPartUNr : ActionPart
    {
        public ActionPartUNr(WTDataProvider wtdp, int UNr)
        {
            this.WTDP = wtdp;
            this.UNr = UNr;
        }

        protected override WTDataBoundMetaDescriptor GetDBMetaInstance(WTDataProvider wtdp)
        {
            return new ActionPartUNrMetaDescriptor(wtdp);
        }

        public override bool RecordExists(int nr)
        {
            string selectQuery = string.Format("SELECT COUNT({1}) AS cnt FROM {0} WHERE (({1}={2}));", this.GetTableName(), "UNr", nr);
            using (DataTable dt = WTDP.OpenDataTable(selectQuery))
            {
                if (dt.Rows.Count > 0)
                    return (WTDataProvider.GetFieldValueAsLong(dt.Rows[0], "cnt") > 0);
                else
                    return false;
            }
        }

        protected override void AssignValuesToSelectParameters()
        {
            AssignValueToCommandParameter(SelectCommand, "UNr", UNr);
        }

        public class ActionPartUNrMetaDescriptor : WTDataBoundMetaDescriptor
        {
            public ActionPartUNrMetaDescriptor(WTDataProvider wtdp) : base(wtdp) { }

            public override string GetSelectQuery()
            {
                return string.Format("SELECT {0} FROM {1} WHERE UNr = @UNr", string.Join(", ", this.GetFieldsAsArray()), this.TableName);
            }


            protected internal override string[] GetSelectParamNames()
            {
                return new string[] { "UNr" };
            }

            protected internal override string GetUpdateFieldsList()
            {
                return "UDisp, UStock";
            }
        }
    }

    public class ActionPartUID : ActionPart
    {
        public ActionPartUID(WTDataProvider wtdp, string UID)
        {
            this.WTDP = wtdp;
            this.UID = UID;
        }

        protected override WTDataBoundMetaDescriptor GetDBMetaInstance(WTDataProvider wtdp)
        {
            return new ActionPartUIDMetaDescriptor(wtdp);
        }

        protected override void AssignValuesToSelectParameters()
        {
            AssignValueToCommandParameter(SelectCommand, "UID", this.UID);
        }

        public class ActionPartUIDMetaDescriptor : WTDataBoundMetaDescriptor
        {
            public ActionPartUIDMetaDescriptor(WTDataProvider wtdp) : base(wtdp) { }

            public override string GetSelectQuery()
            {
                return string.Format("SELECT {0} FROM {1} WHERE UID = @UID", string.Join(", ", this.GetFieldsAsArray()), this.TableName);
            }


            protected internal override string[] GetSelectParamNames()
            {
                return new string[] { "UID" };
            }

            protected internal override string GetUpdateFieldsList()
            {
                return "UDisp, UStock";
            }
        }


    }


}
