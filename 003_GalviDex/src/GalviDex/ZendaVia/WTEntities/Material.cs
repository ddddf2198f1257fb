/*
 * Extends MaterialBase with ten string columns, each marked DBFieldString so the inherited field
 * mapping reads and writes them. Nine of them use their property name as the column name, and User
 * is mapped to an explicit bracketed name. The constructors forward unchanged to MaterialBase, and
 * GetInstance is a factory over the provider constructor. ToString extends the base text with a
 * single extra column.
 */
using System.Data.Common;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    public class Material : MaterialBase
    {
        private string _DIN;
        private string _AFNOR;
        private string _BS;
        private string _UNI;
        private string _JIS;
        private string _SS;
        private string _GOST;
        private string _UNS;
        private string _USA;
        private string _User;

        [DBFieldString]
        public string DIN
        {
            get { return _DIN; }
            set { _DIN = value; }
        }

        [DBFieldString]
        public string AFNOR
        {
            get { return _AFNOR; }
            set { _AFNOR = value; }
        }

        [DBFieldString]
        public string BS
        {
            get { return _BS; }
            set { _BS = value; }
        }

        [DBFieldString]
        public string UNI
        {
            get { return _UNI; }
            set { _UNI = value; }
        }

        [DBFieldString]
        public string JIS
        {
            get { return _JIS; }
            set { _JIS = value; }
        }

        [DBFieldString]
        public string SS
        {
            get { return _SS; }
            set { _SS = value; }
        }

        [DBFieldString]
        public string GOST
        {
            get { return _GOST; }
            set { _GOST = value; }
        }

        [DBFieldString]
        public string UNS
        {
            get { return _UNS; }
            set { _UNS = value; }
        }

        [DBFieldString]
        public string USA
        {
            get { return _USA; }
            set { _USA = value; }
        }

        /// <summary>
        /// The bracketed column name lets a column called User appear in SQL, where USER is a
        /// reserved word; without it the generated statements would refer to the keyword instead.
        /// </summary>
        [DBFieldString(DBFieldName = "[User]")]
        public string User
        {
            get { return _User; }
            set { _User = value; }
        }

        public Material() : base() { }

        public Material(WTDataProvider _wtdp) : base(_wtdp) { }
        public Material(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }

        /// <summary>
        /// Gives the same result as new Material(wtdp), for callers that prefer a factory method.
        /// </summary>
        public static Material GetInstance(WTDataProvider wtdp)
        {
            return new Material(wtdp);
        }

        public override string ToString()
        {
            // Only AFNOR is appended to MaterialBase's text; the other nine columns added here do
            // not appear in the output.
            return base.ToString() + string.Format(", AFNOR='{0}'", AFNOR);
        }
    }
}
