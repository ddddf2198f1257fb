using System.Collections.Generic;
using System.Data;

namespace GalviDex.Base
{
    /// <summary>
    /// A list a control can bind to and reload.
    /// </summary>
    public interface IWTDataBoundList
    {
        void Load();
        void Clear();
    }

    /// <summary>
    /// The rows of a query as data bound objects: Load runs GetQuery and makes one item per row
    /// with GetItemInstance.
    /// </summary>
    public class WTDataBoundList<T> : List<T>, IWTDataBoundList where T : WTDataBound, new()
    {
        public WTDataProvider WTDP { get; set; }

        public WTDataBoundList(WTDataProvider wtdp)
        {
            WTDP = wtdp;
        }

        /// <summary>
        /// All rows of the item's table, ordered by key.
        /// </summary>
        protected virtual string GetQuery()
        {
            return GetItemInstance().GetSelectAllQuery();
        }

        public virtual T GetItemInstance()
        {
            T item = new T();
            item.WTDP = WTDP;
            return item;
        }

        public virtual void Load()
        {
            Clear();
            using (WTDataSet wtds = WTDP.OpenDataset(GetQuery()))
            {
                foreach (DataRow dr in wtds.GetRows())
                {
                    T item = GetItemInstance();
                    item.FillDataFromWTDataSet(dr);
                    item.FillKeyFromRow(dr);
                    item.Changed = false;
                    Add(item);
                }
            }
            DefaultSort();
        }

        /// <summary>
        /// The order the list takes after Load; the query's order unless a list sorts itself.
        /// </summary>
        public virtual void DefaultSort()
        {
        }
    }
}
