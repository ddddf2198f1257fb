/*
 * Maps a row of the Groups table, where GroupID names a parent group or is null for a top-level
 * group, and keeps a process-wide cache of which (GroupID, Pos) pairs are taken. The first call to
 * GetAllAvailablePositions, or any call that asks for a refresh, loads every pair through the
 * default data provider. Later calls filter that shared list in memory, and ReplaceCachedGroupPos
 * edits it in place so it keeps up with a move without another query. Filling from a data row or a
 * catalog row goes through the property setters, so GroupIDChanged and PicChanged can fire during
 * filling. Static helpers query the database for the highest Pos and for repeated top-level
 * positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("Groups", KeyName = "ID")]
    public class Group : GroupBase, IUpdatableFromCat, IHasBLOBMember
    {
        /// <summary>
        /// DEFINITION OF POSITION CONSTRAINT:
        /// 
        /// Groups.Pos is unique relative to Groups.GroupID. "Relative to" means: If two rows' have a common GroupID in Groups,
        /// <para/>their Pos must be different. 
        /// <para/>
        /// That is, in DB, the following SELECT stmt must never return a non-empty result set:
        /// <para/>
        /// SELECT COUNT(Pos) FROM Groups WHERE (GroupID Is NULL) GROUP BY Pos HAVING COUNT(Pos) > 1;
        /// <para/>
        /// In .Net/.Net core more generally "Pos" shall behave like this constraint could be written down: "UNIQUE (GroupID, Pos)".
        /// </summary>
        private const string all_groups_positions_query = "SELECT GroupID, Pos FROM Groups ORDER BY GroupID, Pos;";

        /// <summary>
        /// Shared by all instances and null until first filled; each entry pairs a parent GroupID
        /// (null for top level) with an occupied Pos. A refresh assigns a whole new list rather
        /// than changing the old one.
        /// </summary>
        private static volatile List<KVPair<Int32?, Int32>> OccupiedPositionsList;

        #region OnGroupIDChanged Event and related members and methods
        public event EventHandler GroupIDChanged;

        protected virtual void OnGroupIDChanged(EventArgs e)
        {
            if (GroupIDChanged != null) GroupIDChanged(this, e);
        }
        #endregion // OnGroupIDChanged Event and related members and methods

        #region DB-bound private fields and their corresponding DB-bound public properties
        private int? _GroupID;
        [DBFieldNullableLong]
        public int? GroupID
        {
            get { return _GroupID; }
            set
            {
                // The event fires only on a real change, so assigning the same value again, null
                // included, raises nothing.
                if (_GroupID != value)
                {
                    _GroupID = value;
                    OnGroupIDChanged(new EventArgs());
                }
            }
        }
        /// <summary>
        /// Exposes GroupID without null for callers that use 0 as "no parent". A null GroupID reads
        /// as 0, and writing 0 stores null. For example, setting 0 on a group with GroupID 4 clears
        /// it and raises GroupIDChanged, while setting 4 stores 4.
        /// </summary>
        public int IntGroupID
        {
            get { return GroupID ?? 0; }
            set
            {
                if (value == 0)
                {
                    GroupID = null;
                }
                else
                {
                    GroupID = value;
                }
            }
        }

        private int _Pos;
        [DBFieldInt(DefaultValue = 1, Copyable=false)]
        public int Pos
        {
            get { return _Pos; }
            set { _Pos = value; }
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
        #endregion // DB-bound private fields and their corresponding DB-bound public properties

        #region Pic-Stuff: PicChanged event plus Pic property
        public event EventHandler<ValueEventArgs<Byte[]>> PicChanged;

        private byte[] _Pic;
        [DBFieldBLOB]
        public byte[] Pic
        {
            get { return _Pic; }
            set
            {
                // Unlike GroupID, every assignment raises PicChanged, even when the same array or
                // null is assigned again.
                _Pic = value;
                OnPicChanged(new ValueEventArgs<byte[]>(_Pic));
            }
        }

        private void OnPicChanged(ValueEventArgs<byte[]> e)
        {
            if (PicChanged != null)
            {
                PicChanged(this, e);
            }
        }
        #endregion // Pic-Stuff: PicChanged event plus Pic property

        #region Constructors
        public Group() : base() { }
        public Group(WTDataProvider _wtdp, int id) : base(_wtdp, id) { }
        #endregion // Constructors

        #region Other Methods
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            base.FillDataFromWTDataSet(dr);

            // Each value goes through its setter, so filling always raises PicChanged, and raises
            // GroupIDChanged when the row's parent differs from the current one.
            Pic = dr.GetFieldValueAsByteArray("Pic");
            Pos = dr.GetFieldValueAsInt("Pos");
            GroupID = dr.GetFieldValueAsNullableInt("GroupID");
            Active = dr.GetFieldValueAsBool("Active");
            UpperGroup = dr.GetFieldValueAsBool("UpperGroup");
        }

        public override void PrepareThisForCopy()
        {
            base.PrepareThisForCopy();

            SetKeyValue();

            OName = owner.OName;
        }
        #endregion // Other Methods

        #region static Methods
        /// <summary>
        /// Moves the first cached entry for this parent from oldPos to newPos. The cache must
        /// already be loaded, and the pair must be in it, because First throws
        /// InvalidOperationException when no entry matches.
        /// </summary>
        public static void ReplaceCachedGroupPos(int? GroupID, int oldPos, int newPos)
        {
            OccupiedPositionsList.Where(kv => kv.Key == GroupID && kv.Value == oldPos).First().Value = newPos;
        }

        public List<TypeWrapper<int>> GetAvailablePositions(bool refreshFromDB = false)
        {
            // Passes this group's own Pos so that the slot it already holds is offered as
            // available.
            return GetAllAvailablePositions(GroupID, refreshFromDB, Pos);
        }

        public static List<TypeWrapper<int>> GetAllAvailablePositions(int? groupID = null, bool refreshFromDB = false, int? pos = null)
        {
            // The cache is loaded on first use or on request, always through the default provider
            // instance, whichever provider the caller works with.
            if (refreshFromDB || OccupiedPositionsList == null)
            {
                var table = WTDataProvider.GetDefaultInstance().OpenDataTable(all_groups_positions_query).AsEnumerable();
                
                // Pos is read as a 16-bit column value and widened to int; GroupID stays nullable,
                // so top-level rows keep a null key.
                OccupiedPositionsList = table.Select(dr => new KVPair<Int32?, Int32>(dr.Field<Int32?>("GroupID"), dr.Field<Int16>("Pos"))).ToList();
            }

            // Range(pos, 1) yields just pos and Range(1, 0) yields nothing, so the caller's own
            // position is left out of the occupied set only when pos is given. Example: parent 5
            // with cached positions 1, 3 and 4, and pos 3, leaves 1 and 4 occupied.
            var allOccupiedInSubgroup = OccupiedPositionsList.Where(kv => kv.Key == groupID).Select(kv => kv.Value).Except(Enumerable.Range(pos ?? 1, pos.HasValue ? 1 : 0)).OrderBy(e => e);

            const int range_size = 10;

            // Top-level groups get candidates 1 to 100 and subgroups 1 to 10. In the example above
            // the result is 2, 3 and 5 to 10; occupied positions outside the range simply don't
            // appear.
            var all_possible = Enumerable.Range(1, groupID == null ? range_size * 10 : range_size);

            return TypeWrapper<int>.WrapList(all_possible.Except(allOccupiedInSubgroup));
        }

        /// <summary>
        /// Returns true if no value in the column Groups.Pos occurs more than once among the top-level groups (Groups.GroupID is NULL)
        /// </summary>
        public static bool IsPosIntegrityOK(WTDataProvider wtdp)
        {
            // Any row returned means some top-level Pos occurs at least twice, so an empty result
            // is the OK case; positions inside subgroups are not checked.
            string q = "SELECT COUNT(Pos) FROM Groups WHERE (GroupID Is NULL) GROUP BY Pos HAVING COUNT(Pos) > 1;";

            using (var wds = wtdp.OpenDataset(q))
            {
                return wds.IsEmpty();
            }
        }

        public static int GetMaxPos(WTDataProvider WTDP)
        {
            // Takes the maximum over every group, top-level and subgroups alike, unlike
            // GetMaxPosForSubtree.
            string q = "SELECT Max(Pos) AS MaxPos FROM Groups;";

            using (var wds = WTDP.OpenDataset(q))
            {
                return wds.GetFieldValueAsInt("MaxPos");
            }
        }

        /// <summary>
        /// Get maximum Group.Pos for subtree to which Parameter <paramref name="subtreeID"/> points
        /// </summary>
        public static int GetMaxPosForSubtree(WTDataProvider WTDP, int? subtreeID)
        {
            string q = "SELECT Max(Pos) AS MaxPos FROM Groups WHERE " + ListQueryFilter(subtreeID) + ";";

            using (var wds = WTDP.OpenDataset(q))
            {
                return wds.GetFieldValueAsInt("MaxPos");
            }
        }

        public static string ListQueryFilter(int? subtreeID)
        {
            // Builds the WHERE fragment that PageOfGroups also uses. 7 gives "GroupID = 7" and
            // null gives "GroupID IS NULL", because "= NULL" matches no row in SQL.
            return subtreeID != null ? string.Format("GroupID = {0}", subtreeID) : "GroupID IS NULL";
        }


        #endregion // static Methods

        #region IUpdatableFromCat Methods
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            return new Group(wtdp, keyvalue);
        }

        public void FillDataFromCatalog(DataRow dr)
        {
            // Catalog rows are read exactly like database rows, Pic and Pos included.
            FillDataFromWTDataSet(dr);
        }

        public void ReplaceDataFromCatalog(DataRow dr)
        {
            // Overwrites only the columns listed here and leaves every other field as it is.
            // GroupID is assigned before the Pos handling below, so the subtree maximum comes from
            // the new parent.
            Name1 = dr.GetFieldValueAsString("Name1");
            Name2 = dr.GetFieldValueAsString("Name2");
            Rem1 = dr.GetFieldValueAsString("Rem1");
            Rem2 = dr.GetFieldValueAsString("Rem2");
            GroupID = dr.GetFieldValueAsNullableInt("GroupID");
            Active = dr.GetFieldValueAsBool("Active");
            Pic = dr.GetFieldValueAsByteArray("Pic");
            UpperGroup = dr.GetFieldValueAsBool("UpperGroup");

            // A catalog row without a Pos keeps Pos 0 when the current Pos is 0. Otherwise Pos is
            // set to the next position after the current maximum of the new parent's subtree.
            if (dr["Pos"] == DBNull.Value)
            {
                if (Pos != 0)
                {
                    Pos = GetMaxPosForSubtree(WTDP, GroupID) + 1;
                }
            }
            else
            {
                Pos = dr.GetFieldValueAsInt("Pos");
            }
        }
        #endregion // IUpdatableFromCat Methods

        #region ToString
        public override string ToString()
        {
            return string.Format("{0}, Pos={1}", base.ToString(), Pos);
        }
        #endregion

        #region KVPair
        /// <summary>
        /// A mutable class, so ReplaceCachedGroupPos can change Value on the element held in the
        /// shared list; a struct returned by First would only be a copy.
        /// </summary>
        private class KVPair<TKey, TValue>
        {
            public TKey Key;
            public TValue Value;

            public KVPair(TKey key, TValue value)
            {
                Key = key;
                Value = value;
            }
        }
        #endregion // KVPair
    }
}
