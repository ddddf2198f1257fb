/*
 * Maps a Machines row to an entity with a name, a remark and two flags, and gives a new machine a
 * default name when it is inserted. Both constructors fetch the "WTT" language instance. DBInsert
 * uses it through GetNewName when Name is empty, numbering the name one past the last key before
 * the base insert runs.
 */
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("Machines", KeyName="Nr")]
    public class MachineBase : WTEntity
    {
        private string _Name;

        private string _Rem;

        /// <summary>
        /// Both constructors set this field, and GetNewName depends on it.
        /// </summary>
        private WTLanguage wtl;

        [DBFieldString(Copyable=false)]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        [DBFieldString]
        public string Rem
        {
            get
            {
                return this._Rem;
            }
            set
            {
                this._Rem = value;
            }
        }

        [DBFieldBool]
        public bool DisableTools
        {
            get;
            set;
        }

        [DBFieldBool]
        public bool DisableToolLists
        {
            get;
            set;
        }

        public MachineBase()
          : base()
        {
            this.wtl = WTLanguage.GetInstance("WTT", false);
        }

        public MachineBase(WTDataProvider _wtdp, long _activeNr)
            : base(_wtdp, _activeNr)
        {
            this.wtl = WTLanguage.GetInstance("WTT", false);
        }

        public string GetNewName(long newNr)
        {
            // Passes message 1 with "New machine type" as its default text to GetMsgSafe and
            // appends a space and the number, so 8 gives "New machine type 8" when that text is
            // used.
            return this.wtl.GetMsgSafe(1, "New machine type") + " " + newNr.ToString();
        }

        public override long DBInsert()
        {
            // A null or empty name gets a default: the last key, read through a throwaway Machine
            // with Nr 0, plus one, so a last key of 7 gives 8. A name that is already set is kept
            // unchanged.
            if (string.IsNullOrEmpty(this.Name))
                this.Name = this.GetNewName(new Machine(this.WTDP, 0L).GetLastKey() + 1L);
            return base.DBInsert();
        }

        public override string ToString()
        {
            return string.Format("{3} instance: Nr={0}, Name='{1}', Rem='{2}'", this.Nr, this.Name, this.Rem, this.GetType().Name);
        }

        public override void FillDataFromWTDataSet(System.Data.DataRow dr)
        {
            // Reads only Name, Rem and the two flags; Nr is not set here.
            this.Name = WTDataProvider.GetFieldValueAsString(dr, "Name");
            this.Rem = WTDataProvider.GetFieldValueAsString(dr, "Rem");
            this.DisableToolLists = WTDataProvider.GetFieldValueAsBool(dr, "DisableToolLists");
            this.DisableTools = WTDataProvider.GetFieldValueAsBool(dr, "DisableTools");
        }
    }
}
