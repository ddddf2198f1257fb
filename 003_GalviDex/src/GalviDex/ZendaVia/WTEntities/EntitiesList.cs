using System.Text.RegularExpressions;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// A list of entities, all rows of their table unless GetQuery says otherwise.
    /// </summary>
    public class EntitiesList<T> : WTDataBoundList<T> where T : WTEntity, new()
    {
        public EntitiesList(WTDataProvider wtdp) : base(wtdp) { }
    }

    /// <summary>
    /// The entities that belong to one parent row, ParentId. GetQuery selects them by their
    /// foreign key column; DBAdd, DBRemove and DBRemoveAll change the list and the table together.
    /// </summary>
    public class ForeignEntitiesList<T> : EntitiesList<T> where T : WTEntity, new()
    {
        public int ParentId { get; set; }

        public ForeignEntitiesList(WTDataProvider wtdp, int parentId) : base(wtdp)
        {
            ParentId = parentId;
        }

        public virtual void Load(int parentId)
        {
            ParentId = parentId;
            Load();
        }

        /// <summary>
        /// The foreign key column: the one GetQuery compares with ParentId, as in
        /// "... WHERE (ToolNr=12)".
        /// </summary>
        public string GetItemKeyName()
        {
            return Regex.Match(GetQuery(), @"WHERE\W*(?:\w+\.)?(\w+)\s*=\s*" + ParentId + @"\b", RegexOptions.IgnoreCase).Groups[1].Value;
        }

        public virtual void DBAdd(T item)
        {
            Add(item);
            item.DBInsert();
        }

        public virtual void DBRemove(T item)
        {
            item.DBDelete();
            Remove(item);
        }

        public virtual void DBRemoveAll()
        {
            foreach (T item in ToArray())
                DBRemove(item);
        }
    }
}
