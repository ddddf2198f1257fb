using System;
using System.Data;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// The WinTreeList Entity 'ClassBase'.
    /// </summary>
    [DBTable("", KeyName = "Nr")]
    public abstract class ClassBase : WTEntity
    {
        private string _Name;               // Private Field holding the 'Name' property value

        /// <summary>
        /// Returns the Nr/Name rows that may be chosen as this node's parent level, or null for the
        /// top level.
        /// </summary>
        public abstract DataTable GetPossibleParents();

        /// <summary>
        /// The Entity 'Name' field of «ClassBase».
        /// This corresponds to the db-table column named 'Name' of data type 'ShortText' (in the database).
        /// The assigned implicit explicit «WTEntity» DbType is «WTEntity.DbType.String».
        /// </summary>
        [DBFieldString]
        public string Name
        {
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
            get { return _Name; }
        }

        /// <summary>
        /// The base has no Rem column: the getter returns "" and the setter discards the value.
        /// Class maps Rem onto Comment.
        /// </summary>
        public virtual string Rem
        {
            get { return ""; }
            set { }
        }

        /// <summary>
        /// Generic access to the parent key; subclasses map it onto their own long FK column,
        /// narrowing it to int.
        /// </summary>
        public virtual int ParentId { set; get; }

        /// <summary>
        /// null means the node has no parent foreign key (ClassGroup1).
        /// </summary>
        public virtual string FKColumnName
        {
            get { return null; }
        }

        // Constructor: Creates a new instance of the «ClassBase» class.
        public ClassBase() { }

        // Constructor: Creates a new instance of the «ClassBase» class.
        public ClassBase( WTDataProvider _wtdp, long _activeNr ) : base( _wtdp, _activeNr ) { }

        // Prints the string representation.
        public override string ToString()
        {
            return string.Format( "{0} instance: Nr={1}, Name='{2}';", GetType().Name, Nr, Name );
        }

        // Is the node referenced by something else?
        public virtual bool IsReferenced()
        {
            return false;
        }

        /// <summary>Fills the specified related properties of «WTEntity» with the data of the given «DataRow» instance.</summary>
        /// <param name="dr">The data row.</param>
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            // Only Name is filled here; subclasses fill their own columns and then call this
            // method.
            Name = WTDataProvider.GetFieldValueAsString(dr, "Name");
        }
    }

    /// <summary>
    /// The Entity 'Class', class at first.
    /// </summary>
    [DBTable("Classes", KeyName = "Nr")]
    public class Class : ClassBase
    {
        private string _Comment;            // Private Field holding the 'Comment' property value
        private long _ClassGroup2Nr;        // Private Field holding the 'ClassGroup2Nr' property value

        /// <summary>
        /// The Entity 'Comment' field of «Class».
        /// This corresponds to the db-table column named 'Comment' of data type 'Note' (in the database).
        /// The assigned implicit DbType is 'DbType.String'.
        /// </summary>
        [DBFieldString]
        public string Comment
        {
            set
            {
                _Comment = value;
                OnPropertyChanged("Comment");
            }
            get { return _Comment; }
        }

        public override string Rem
        {
            get { return Comment; }
            set { Comment = value; }
        }

        public static DataTable PossibleParents(WTDataProvider wtdp)
        {
            return wtdp.OpenDataset("SELECT Nr, Name FROM ClassGroups2 ORDER BY Name;").GetDefaultTable();
        }

        public override DataTable GetPossibleParents()
        {
            return PossibleParents(WTDP);
        }

        public override string FKColumnName
        {
            get { return "ClassGroup2Nr"; }
        }

        /// <summary>
        /// Convert.ToInt32 throws if ClassGroup2Nr exceeds the int range.
        /// </summary>
        public override int ParentId
        {
            set { ClassGroup2Nr = Convert.ToInt64(value); }
            get { return Convert.ToInt32(ClassGroup2Nr); }
        }

        /// <summary>
        /// The Entity 'ClassGroup2Nr' field of «Classes».
        /// This corresponds to the db-table column named 'ClassGroup2Nr' of data type 'Number' (in the database).
        /// The assigned implicit DbType is 'DbType.Int64'.
        /// </summary>
        [DBFieldLong]
        public long ClassGroup2Nr
        {
            set
            {
                _ClassGroup2Nr = value;
                OnPropertyChanged("ClassGroup2Nr");
            }
            get { return _ClassGroup2Nr; }
        }

        // Constructor: Creates a new instance of the «Class» class.
        public Class() { }

        // Constructor: Creates a new instance of the «Class» class.
        public Class(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }

        public override long DBInsert()
        {
            // An unset parent (0) falls back to the first ClassGroups2 row; if that table is
            // empty, GetFirst returns 0 and 0 is stored.
            if( 0 == ClassGroup2Nr )
                ClassGroup2Nr = ClassGroup2.GetFirst(WTDP);
            return base.DBInsert();
        }

        // Prints the string representation.
        public override string ToString()
        {
            return string.Format("Class instance: Nr={0}, Name='{1}', Comment='{2}', ClassGroup2Nr={3};",
                Nr, Name, Comment, ClassGroup2Nr);
        }

        // Is the node referenced by something else?
        public override bool IsReferenced()
        {
            bool isClassAssigned;
            // Nr is a number, so formatting it into the SQL cannot inject text; a class used by
            // parts or tools must not be deleted.
            using( WTDataSet ds = WTDP.OpenDataset(string.Format("SELECT UClass FROM Parts WHERE UClass={0}", Nr)) )
            {
                isClassAssigned = !ds.IsEmpty();
            }
            bool isToolParentClassAssigned;
            using( WTDataSet ds = WTDP.OpenDataset(string.Format("SELECT ClassNr FROM Tools WHERE ClassNr={0}", Nr)) )
            {
                isToolParentClassAssigned = !ds.IsEmpty();
            }
            return isClassAssigned || isToolParentClassAssigned;
        }

        /// <summary>Fills the specified related properties of «WTEntity» with the data of the given «DataRow» instance.</summary>
        /// <param name="dr">The data row.</param>
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            // The own columns are read first, then base fills Name.
            Comment = WTDataProvider.GetFieldValueAsString(dr, "Comment");
            ClassGroup2Nr = WTDataProvider.GetFieldValueAsLong(dr, "ClassGroup2Nr");
            base.FillDataFromWTDataSet(dr);
        }
    }

    /// <summary>
    /// The Entity 'ClassGroup1'.
    /// </summary>
    [DBTable("ClassGroups1", KeyName = "Nr")]
    public class ClassGroup1 : ClassBase
    {
        private ClassGroups2List _CG2List;
        public ClassGroups2List CG2List
        {
            get
            {
                // Created lazily and reloaded whenever Nr changes, so the list always belongs to
                // the current node.
                if( _CG2List == null )
                    _CG2List = new ClassGroups2List( WTDP, 0 );
                if( _CG2List.ParentId != Nr )
                    _CG2List.Load( Convert.ToInt32(Nr) );
                return _CG2List;
            }
            set { _CG2List = value; }
        }

        public override bool IsReferenced()
        {
            // A group that still has level-2 children counts as referenced.
            return CG2List.Count > 0;
        }

        public override DataTable GetPossibleParents()
        {
            // Top level of the three-level tree, so it has no parent to choose.
            return null;
        }

        public ClassGroup1() { }
    }

    /// <summary>
    /// The Entity 'ClassGroup2'.
    /// </summary>
    [DBTable("ClassGroups2", KeyName = "Nr")]
    public class ClassGroup2 : ClassBase
    {
        private long _ClassGroup1Nr;        // Private Field holding the 'ClassGroup1Nr' property value
        private ClassesList _Classes;

        public override int ParentId
        {
            set { ClassGroup1Nr = Convert.ToInt64(value); }
            get { return Convert.ToInt32(ClassGroup1Nr); }
        }

        /// <summary>
        /// The Entity 'ClassGroup1Nr' field of «ClassGroup2».
        /// This corresponds to the db-table column named 'ClassGroup1Nr' of data type 'Number' (in the database).
        /// The assigned implicit DbType is 'ClassGroup2.DbType.Int64'.
        /// </summary>
        [DBFieldLong]
        public long ClassGroup1Nr
        {
            set
            {
                _ClassGroup1Nr = value;
                OnPropertyChanged("ClassGroup1Nr");
            }
            get { return _ClassGroup1Nr; }
        }

        public ClassesList Classes
        {
            get
            {
                // Same lazy reload by Nr as ClassGroup1.CG2List.
                if( _Classes == null )
                    _Classes = new ClassesList( WTDP, 0 );
                if( _Classes.ParentId != Nr )
                    _Classes.Load( Convert.ToInt32(Nr) );
                return _Classes;
            }
            set { _Classes = value; }
        }

        public override string ToString()
        {
            return string.Format("{0} instance: Nr={1}, Name='{2}', ClassGroup1Nr={3};", GetType().Name, Nr, Name, ClassGroup1Nr);
        }

        public static long GetFirst(WTDataProvider wtdp)
        {
            // TOP 1 without ORDER BY returns an arbitrary row; 0 is returned when the table is
            // empty.
            using( WTDataSet ds = wtdp.OpenDataset("SELECT TOP 1 Nr FROM ClassGroups2;") )
            {
                if( !ds.IsEmpty() )
                    return ds.GetFieldValueAsLong("Nr");
            }
            return 0;
        }

        /// <summary>Fills the specified related properties of «WTEntity» with the data of the given «DataRow» instance.</summary>
        /// <param name="dr">The data row.</param>
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            ClassGroup1Nr = WTDataProvider.GetFieldValueAsLong(dr, "ClassGroup1Nr");
            base.FillDataFromWTDataSet(dr);
        }

        public override bool IsReferenced()
        {
            return Classes.Count > 0;
        }

        public override DataTable GetPossibleParents()
        {
            return WTDP.OpenDataset("SELECT Nr, Name FROM ClassGroups1 ORDER BY Name;").GetDefaultTable();
        }

        public override string FKColumnName
        {
            get { return "ClassGroup1Nr"; }
        }

        public ClassGroup2() { }
    }

    public class ClassGroups1List : EntitiesList<ClassGroup1>
    {
        public ClassGroups1List(WTDataProvider wtdp) : base(wtdp) { }

        protected override string GetQuery()
        {
            // A throwaway instance is created only to read the table name from its DBTable
            // attribute.
            return string.Format("SELECT Nr, Name FROM {0} ORDER BY Name;", new ClassGroup1().GetTableName());
        }
    }
    public class ClassGroups2List : ForeignEntitiesList<ClassGroup2>
    {
        /// <summary>
        /// Convert.ToInt32 throws for a number outside the int range.
        /// </summary>
        public ClassGroups2List(WTDataProvider wtdp, long classGroup1Nr) : base(wtdp, Convert.ToInt32(classGroup1Nr) ) { }

        protected override string GetQuery()
        {
            return string.Format("SELECT Nr, Name, ClassGroup1Nr FROM {0} WHERE (ClassGroup1Nr={1}) ORDER BY Name;",
                new ClassGroup2().GetTableName(), ParentId);
        }
    }

    public class ClassesList : ForeignEntitiesList<Class>
    {
        public ClassesList(WTDataProvider wtdp, long classGroup2Nr) : base(wtdp, Convert.ToInt32(classGroup2Nr)) { }
        protected override string GetQuery()
        {
            return string.Format("SELECT Nr, Name, Comment, ClassGroup2Nr FROM {0} WHERE (ClassGroup2Nr={1}) ORDER BY Name;",
                new Class().GetTableName(), ParentId );
        }
    }

    /// <summary>
    /// All classes regardless of group, unlike ClassesList.
    /// </summary>
    public class AllClassesList : EntitiesList<Class>
    {
        public AllClassesList(WTDataProvider wtdp) : base(wtdp) { }
        protected override string GetQuery()
        {
            return "SELECT Nr, Name, Comment, ClassGroup2Nr FROM Classes ORDER BY Name;";
        }
    }
}
