/*
 * Defines list views over the Groups table, each a WTDataBoundList whose GetQuery supplies the SQL
 * to load. AllGroups joins each group with its owner for a flat, name-sorted listing of
 * ListableGroup rows. UpperGroups returns top-level groups in Pos order, and OwnerGroups lists an
 * owner's upper groups plus one blank item for selection controls. PageOfGroups fetches one page
 * of ten Pos slots within one parent and offers in-memory lookups by Pos over the loaded page.
 */
using System.Data;
using System.Collections.Generic;
using GalviDex.Base;


namespace GalviDex.ZendaVia.WTEntities
{
    public class ListableGroup : GroupBase
    {
        private string _OwnerDescription;
        public string OwnerDescription
        {
            get { return _OwnerDescription; }
            set { _OwnerDescription = value; }
        }

        private bool _Active;
        [DBFieldBool]
        public bool Active
        {
            get { return _Active; }
            set { _Active = value; }
        }

        private bool _UpperGroup;
        [DBFieldBool]
        public bool UpperGroup
        {
            get { return _UpperGroup; }
            set { _UpperGroup = value; }
        }
        
        #region Constructors
        public ListableGroup() : base() { }
        public ListableGroup(WTDataProvider _wtdp, int id) : base(_wtdp, id) { }
        #endregion // Constructors

        #region Other Methods
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            base.FillDataFromWTDataSet(dr);

            Active = dr.GetFieldValueAsBool("Active");
            UpperGroup = dr.GetFieldValueAsBool("UpperGroup");
            // OwnerDescription is not a column of Groups; it comes from the OwnerDescription alias
            // that the AllGroups join produces.
            OwnerDescription = dr.GetFieldValueAsString("OwnerDescription");
        }

        public override void FillDataFromGroup(Group group)
        {
            base.FillDataFromGroup(group);

            Active = group.Active;
            UpperGroup = group.UpperGroup;
            // Takes the description from the Group's owner object, matching the join column used
            // when loading from the database.
            OwnerDescription = group.owner.Description;
        }

        #endregion // Other Methods
    }

    public class AllGroups : WTDataBoundList<ListableGroup>
    {
        public AllGroups(WTDataProvider wtdp) : base(wtdp) { }
        protected override string GetQuery()
        {
            // The inner join drops any group whose OwnerNr has no Owner row, and rows are sorted
            // by name rather than by Pos.
            return @"SELECT Groups.ID, Groups.Nr As Nr, Groups.Name1, Groups.Name2, Owner.Description"
                   + @" AS OwnerDescription, Groups.Rem1, Groups.Rem2, Groups.Active, Groups.UpperGroup, Groups.OwnerNr, Owner.OName AS OName"
                   + @" FROM Owner INNER JOIN Groups ON Owner.Nr = Groups.OwnerNr ORDER BY Name1, Name2;";
        }

        /// <summary>
        /// This method operates in-memory. 
        /// </summary>
        /// <param name="id">ID</param>
        public ListableGroup GetItemByID(int id)
        {
            // Linear scan that returns the first item with the id, or null when there is none.
            foreach (ListableGroup g in this)
            {
                if (g.ID == id) return g;
            }
            return null;
        }
    }

    public class UpperGroups : WTDataBoundList<Group>
    {
        public UpperGroups(WTDataProvider wtdp) : base(wtdp) { }
        protected override string GetQuery()
        {
            // Only top-level groups (null GroupID), in Pos order; OName is returned as an
            // empty-string column so every row carries that field.
            return @"SELECT Groups.*, '' AS OName FROM Groups WHERE GroupID IS NULL ORDER BY Pos;";
        }
    }

    public class OwnerGroups : WTDataBoundList<GroupBase>
    {
        private int _parentID;
        public int ParentId
        {
            get { return _parentID; }
            set { _parentID = value; }
        }

        public OwnerGroups(WTDataProvider wtdp, int ownerNr) : base(wtdp) { ParentId = ownerNr; }
        protected override string GetQuery()
        {
            // ParentId holds the owner number here, only groups with UpperGroup set qualify, and
            // the table name comes from a fresh GroupBase.
            string query = string.Format(@"SELECT ID, Nr, Name1, Name2, Rem1, Rem2, OwnerNr, '' AS OName FROM {0} "
                           + @" WHERE ((OwnerNr={1}) And (UpperGroup<>0)) ORDER BY Name1, Name2;",
                                           new GroupBase().TableName, ParentId);
            return query;
        }

        /// <summary>
        /// The blank item is appended after loading, and only then is the group with excludeID
        /// removed. An excludeID of 0 removes nothing.
        /// </summary>
        public void Load(int parentId, int excludeID = 0)
        {
            ParentId = parentId;
            Load();
            Add(GetItemInstance());  // add first, empty item, providing a possibility to deliver an empty entry within a user interface, e.g. combo-box
            if (excludeID != 0)
            {
                RemoveAll(g => g.ID == excludeID);
            }
        }
    }


    public class PageOfGroups : WTDataBoundList<Group>
    {
        #region Own Properties: GroupId and Page
        private int? _groupId;
        public int? GroupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }

        private int _Page;
        public virtual int Page
        {
            get { return _Page; }
            set { _Page = value; }
        }

        #endregion // Own Properties: GroupId and Page

        #region Constructors
        public PageOfGroups(WTDataProvider wtdp, int? groupID, int pageNr) : base(wtdp) 
        {
            Page = pageNr;
            GroupId = groupID;
        }

        #endregion // Constructors

        #region Other Methods
        protected override string GetQuery()
        {
            // Page n covers Pos n*10+1 to n*10+10, e.g. page 0 gives 1 to 10 and page 2 gives 21
            // to 30. TOP 10 caps the rows, so when positions repeat, rows past the tenth in Pos,
            // Name1, Name2, ID order are not loaded.
            string query = string.Format(@"SELECT TOP 10 Groups.*, '' AS OName FROM {0} WHERE ((Pos BETWEEN {1} AND {2}) AND ({3}))"
                                           + @" ORDER BY Pos, Name1, Name2, ID;", new Group().TableName, Page * 10 + 1, Page * 10 + 10, QueryFilter());
            return query;
        }

        /// <summary>
        /// Virtual so a subclass can replace the parent filter; by default it is
        /// Group.ListQueryFilter.
        /// </summary>
        public virtual string QueryFilter()
        {
            return Group.ListQueryFilter(GroupId);
        }

        /// <summary>
        /// The parameter is a non-nullable int, so this overload always filters on a parent group
        /// and never loads the top level.
        /// </summary>
        public void Load(int groupId)
        {
            GroupId = groupId;
            Load();
        }

        public Group GetGroupByPos(int pos)
        {
            // Returns the first loaded group at that Pos, or null; GetAllGroupsByPos returns every
            // one when positions repeat.
            foreach (Group g in this)
            {
                if (g.Pos == pos) return g;
            }
            return null;
        }

        public List<Group> GetAllGroupsByPos(int pos)
        {
            List<Group> result = new List<Group>();

            foreach (Group g in this)
            {
                if (g.Pos == pos) result.Add(g);
            }
            return result;
        }

        /// <summary>
        /// Collects groups whose Pos lies between startPos and endPos inclusive, in list order, and
        /// stops once quantity have been added. A negative quantity makes the List constructor
        /// throw. A quantity of 0 never equals the incremented count, so every group in range is
        /// returned.
        /// </summary>
        public List<Group> GetInterval(int startPos, int endPos, int quantity)
        {
            List<Group> result = new List<Group>(quantity);

            int i = 0; // count

            foreach (Group g in this)
            {
                if ((g.Pos <= endPos) && (g.Pos >= startPos))
                {
                    result.Add(g);
                    if (++i == quantity) break;
                }
            }

            return result;
        }

        #endregion // Other Methods

    }
}
