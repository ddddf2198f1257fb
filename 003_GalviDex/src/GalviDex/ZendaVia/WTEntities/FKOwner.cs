/*
 * Gives records a two-part key, an owner number and a per-owner number Nr, packed into one integer
 * ID as OwnerNr * 65536 + Nr. It also caches the Owner looked up from OwnerNr so that OName can be
 * copied from it. Before an insert or a copy, SetNewKeys sets OwnerNr from the master owner
 * setting, picks the next free Nr for that owner by querying the table, and derives ID from both.
 * SetNewName then fills an empty Name from the new ID. The static helpers take any IHasOwner, so
 * other types can share the same key scheme.
 */
using System;
using GalviDex.Base;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using GalviDex.LogWork;


namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("", KeyName="ID")]
    public class FKOwner : WTDataBoundWithNumNoAutoKey, IHasOwner
    {
        /// <summary>
        /// Multiplier that places OwnerNr above Nr inside ID; e.g. OwnerNr 2 and Nr 5 give ID 2 *
        /// 65536 + 5 = 131077.
        /// </summary>
        public const int OwnerNrFactor = 65536;

        protected WTLanguage WTL;
        private Owner _owner;
        private string _OName;

        [DBFieldInt(Copyable=false)] public int Nr { get; set; }
        public int NrAsInt { get { return Nr; } set { Nr = value; } }
        [DBFieldInt(Copyable=false)] public int ID { get; set; }
        [DBFieldInt(DefaultValue=(short)0)] public virtual short OwnerNr { get; set; }
        /// <summary>
        /// Reloads the Owner whenever none is cached or OwnerNr has changed since it was loaded;
        /// without a data provider it returns whatever was cached, which may be null.
        /// </summary>
        public Owner owner
        {
            get
            {
                if (WTDP != null && (_owner == null || OwnerNr != _owner.Nr))
                {
                    _owner = new Owner(WTDP, OwnerNr);
                    _owner.FillData(false);
                }
                return _owner;
            }
        }
        public string OName { get { return _OName; } set { _OName = value; } }
        /// <summary>
        /// Reads only the first row of the default table, then copies OName from the owner if one
        /// can be loaded.
        /// </summary>
        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            FillDataFromWTDataSet(wtds.GetDefaultTable().Rows[0]);
            if (owner != null)
            {
                OName = owner.OName;
            }
        }

        public virtual string Name { get; set; }


        public FKOwner() : base() { }
        public FKOwner(WTDataProvider wtdp) : base(wtdp)
        {
            WTL = WTLanguage.GetInstance("WTT", false);
        }
        public FKOwner(WTDataProvider wtdp, int id) : this(wtdp)
        {
            ID = id;
        }

        public override void FillDataFromWTDataSet(DataRow dr)
        {
            ID = WTDataProvider.GetFieldValueAsInt(dr, "ID");
            Nr = WTDataProvider.GetFieldValueAsInt(dr, "Nr");
            OwnerNr = WTDataProvider.GetFieldValueAsShort(dr, "OwnerNr");
            // An ArgumentException while reading OName is swallowed, so a row that cannot supply
            // it leaves OName as it was.
            try
            {
                OName = WTDataProvider.GetFieldValueAsString(dr, "OName");
            }
            catch (ArgumentException) { }
        }

        protected virtual int NewNameLangId { get { return 0; } }
        /// <summary>
        /// Builds the default name from the message under NewNameLangId, with "New " plus the
        /// runtime type name passed as the alternative text, followed by a space and the number.
        /// </summary>
        public virtual string GetNewName(long newNr)
        {
            return string.Format("{0} {1}", WTL.GetMsgSafe(NewNameLangId, "New " + GetType().Name), newNr);
        }
        private void SetNewName()
        {
            // Only a null or empty Name is replaced, and the number used is ID, not Nr.
            if (Name == null || Name.Length == 0)
            {
                Name = GetNewName(ID); 
            }
        }
        protected void SetKeyValue()
        {
            SetKeyValue(null);
        }
        protected override void SetKeyValue (object value)
        {
            SetNewKeys((short?)AppUserSettings.GetInstance().MasterOwnerNr);
        }

        public virtual void SetNewKeys(short? masterOwnerNr)
        {
            SetNewKeys(this, masterOwnerNr);
            // OName is re-read from the owner because OwnerNr may just have changed.
            OName = owner.OName;
        }

        public static void SetNewKeys(IHasOwner owned, short? masterOwnerNr)
        {
            // A null master owner number falls back to owner 1; OwnerNr is overwritten for
            // existing records too.
            owned.OwnerNr = masterOwnerNr ?? 1;

            // ID 0 marks a record that has no key yet; an Nr that is already set is kept, and only
            // ID is derived from it.
            if (owned.ID == 0)  // if new
            {
                if (owned.NrAsInt == 0)
                {
                    // The next Nr is one past the highest Nr this owner already uses; e.g. a
                    // maximum of 41 gives 42.
                    using (WTDataSet maxNrDS = owned.WTDP.OpenDataset(string.Format("SELECT MAX(Nr) AS maxNr FROM {0} WHERE (OwnerNr={1});", owned.TableName, owned.OwnerNr)))
                    {
                        if (maxNrDS.IsEmpty())
                        {
                            // With no row, numbering for this owner starts at short.MinValue
                            // (-32768), so Nr stays inside the short range.
                            owned.NrAsInt = short.MinValue;
                        }
                        else
                        {
                            int maxNr = maxNrDS.GetFieldValueAsInt("maxNr");
                            // Nr must fit in a short, so at 32767 this owner has no free number
                            // left.
                            if (maxNr == short.MaxValue)
                            {
                                throw new ArgumentOutOfRangeException("Nr", short.MaxValue, string.Format("Number of parts for requested owner({0}) reached its limit", masterOwnerNr));
                            }
                            owned.NrAsInt = maxNr + 1;
                        }
                    }
                }
                owned.ID = GetID(owned);                
            }
            else
            {
                // An existing record keeps its ID, and Nr is recomputed from it against the new
                // OwnerNr; e.g. ID 131077 with OwnerNr 2 gives Nr 5.
                owned.NrAsInt = GetNr(owned);
            }
        }

        public static bool AreOwnerKeysConsistent(IHasOwner owned)
        {
            // True only for a nonzero ID that matches the packing; e.g. OwnerNr 1 with Nr -32768
            // needs ID 32768.
            return (owned.ID != 0 && owned.ID == owned.OwnerNr * OwnerNrFactor + owned.NrAsInt);
        }
        public static int GetOwnerNrByID(IHasOwner owned)
        {
            // Recovers OwnerNr from ID and Nr; e.g. (131077 - 5) / 65536 = 2.
            return (owned.ID - owned.NrAsInt) / OwnerNrFactor;
        }
        public static int GetNr(IHasOwner owned)
        {
            return owned.ID - owned.OwnerNr * OwnerNrFactor;
        }
        public static int GetID(IHasOwner owned)
        {
            return owned.OwnerNr * OwnerNrFactor + owned.NrAsInt;
        }

        private bool AreKeysConsistent
        {
            get
            {
                return AreOwnerKeysConsistent(this);
            }
        }
        public int GetOwnerNr()
        {
            return GetOwnerNrByID(this);
        }

        public override long DBInsert()
        {
            // Keys are reassigned only when ID does not already match OwnerNr and Nr, so a
            // consistent preset key survives the insert.
            if (!AreKeysConsistent)
            {
                SetKeyValue();
            }
            SetNewName();
            return DBInsert(false);
        }
        /// <summary>
        /// Does the same key and name preparation as the parameterless overload, then lets the base
        /// insert report the affected row count.
        /// </summary>
        public override long DBInsert(out int affected)
        {
            if (!AreKeysConsistent)
            {
                SetKeyValue();
            }            
            SetNewName();
            return base.DBInsert(out affected);
        }

        public override void PrepareThisForCopy()
        {
            base.PrepareThisForCopy();
            // After the base preparation, the copy gets keys under the current master owner and,
            // if its Name is empty, a default name.
            SetNewKeys((short?)AppUserSettings.GetInstance().MasterOwnerNr);
            SetNewName();
        }

        public override string ToString()
        {
            return string.Format("{0} instance: ID={1}, Nr={2}, OwnerNr={3}", GetType().Name, ID, Nr, OwnerNr);
        }

    }
}
