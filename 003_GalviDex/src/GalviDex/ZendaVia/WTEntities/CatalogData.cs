/*
 * Maps the OwnerPrices table and loads lists of owners. OwnersPricesDefinition holds one price
 * row: its select command reads the whole table, and the catalog fill methods copy a DataRow's
 * columns into its properties. The Ext subclass adds an IUpdatableFromCat factory that creates
 * more Ext instances. AllOwners gives each OwnerBase item it creates a language instance and can
 * drop GalviDex owners in place, and OwnersForCatalogs limits which owners load by supplying its
 * own query.
 */
using System;
using System.Data.Common;
using GalviDex.Base;
using System.Linq.Expressions;

namespace GalviDex.ZendaVia.WTEntities
{
    // ######## OwnersPrices ########

    [DBTable("OwnerPrices", KeyName = "Nr")]
    public class OwnersPricesDefinition : WTDataBound
    {
        [DBFieldInt]
        public int Nr { get; set; }

        [DBFieldDateTime]
        public DateTime PriceDate { get; set; }

        [DBFieldString(DBFieldName="[Currency]")]
        public string Currency { get; set; }

        [DBFieldString]
        public string Description { get; set; }



        /// <summary>
        /// The key passed in is stored in Nr, and the other fields keep their defaults until a fill
        /// method runs.
        /// </summary>
        public OwnersPricesDefinition(WTDataProvider _wtdp, int _activeNr)
            : base(_wtdp)
        {
            Nr = _activeNr;
        }



        public override DbCommand SelectCommand
        {
            get
            {
                // Selects every row of the mapped table, not only the row for Nr, and passes a
                // null connection and a null transaction to GetCommand.
                return WTDP.GetCommand($"SELECT * FROM {TableName};", (DbConnection)null, (DbTransaction)null);
            }
        }

        /// <summary>
        /// Full load from a catalog row: Nr is taken from the row first, and then the remaining
        /// columns are copied through ReplaceDataFromCatalog.
        /// </summary>
        public virtual void FillDataFromCatalog(System.Data.DataRow dr)
        {
            Nr = WTDataProvider.GetFieldValueAsInt(dr, "Nr");

            ReplaceDataFromCatalog(dr);
        }

        /// <summary>
        /// Overwrites only PriceDate, Currency and Description, so an existing instance keeps its
        /// key when it is refreshed from another row.
        /// </summary>
        public virtual void ReplaceDataFromCatalog(System.Data.DataRow dr)
        {
            PriceDate = WTDataProvider.GetFieldValueAsDateTime(dr, "PriceDate");
            Currency = WTDataProvider.GetFieldValueAsString(dr, "Currency");
            Description = WTDataProvider.GetFieldValueAsString(dr, "Description");
        }

        public override string ToString()
        {
            // The leading part of the text comes from the base class's ToString, followed by the
            // three data fields.
            return string.Format("{0}, PriceDate={1}, Currency='{2}', Description='{3}'",
                base.ToString(), PriceDate, Currency, Description);
        }
    }




    /// <summary>
    /// Repeats the base class's table attribute on this subclass.
    /// </summary>
    [DBTable("OwnerPrices", KeyName = "Nr")]
    public class OwnersPricesDefinitionExt : OwnersPricesDefinition, IUpdatableFromCat
    {
        public OwnersPricesDefinitionExt(WTDataProvider _wtdp, int _activeNr)
            : base(_wtdp, _activeNr) { }

        #region IUpdatableFromCat Members

        /// <summary>
        /// Factory used through IUpdatableFromCat; it returns the Ext type so that callers working
        /// through the interface keep this subtype and its OwnerPrices table mapping.
        /// </summary>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            return new OwnersPricesDefinitionExt(wtdp, keyvalue);
        }

        #endregion

    }



    public class AllOwners : WTDataBoundList<OwnerBase>
    {
        public AllOwners(WTDataProvider wtdp)
            : base(wtdp)
        {
        }


        /// <summary>
        /// Derived lists can override this method in order to return an more concrete child type.
        /// </summary>
        /// <returns>OwnerBase</returns>
        public override OwnerBase GetItemInstance()
        {
            // Takes the item the base list creates and attaches the "WTT" language instance to it,
            // so every owner this list creates carries that instance.
            var itemInstance = base.GetItemInstance();
            itemInstance.wtl = WTLanguage.GetInstance("WTT", false);
            return itemInstance;
        }

        /// <summary>
        /// Removes in place every owner for which OwnerBase.IsGalviDex returns true.
        /// </summary>
        public void RemoveGalviDex()
        {
            this.RemoveAll(OwnerBase.IsGalviDex);
        }
    }


    /// <summary>
    /// For Catalog installation
    /// </summary>
    public class OwnersForCatalogs : AllOwners
    {

        public OwnersForCatalogs(WTDataProvider wtdp)
            : base(wtdp)
        {
        }

        /// <summary>
        /// Returns only owners that have at least one matching Groups row, each with that row count
        /// as GroupsCount, ordered by Owner.Description; an owner with no groups does not appear in
        /// the list.
        /// </summary>
        protected override string GetQuery()
        {
            string qs = "SELECT Owner.Nr, Owner.Description, OName, ODate, COUNT(Groups.ID) AS GroupsCount" +
                        " FROM Owner" +
                        " INNER JOIN Groups" +
                        " ON Owner.Nr=Groups.OwnerNr" +
                        " GROUP BY Owner.Nr, Owner.Description, ODate, OName" +
                        " HAVING COUNT(Groups.ID) > 0" +
                        " ORDER BY Owner.Description;";
            return qs;
        }
    }
}
