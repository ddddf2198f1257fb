/*
 * Maps rows of the MatClasses table, keyed by Nr, onto an entity with three string columns
 * (Description, Quality, DMC). Each column is marked DBFieldString for the WTEntity base class to
 * map. The constructors only forward to the base, and GetInstance wraps the provider constructor.
 */
using System.Data.Common;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("MatClasses", KeyName = "Nr")]
    public class MatClass : WTEntity
    {
        private string _Description;
        private string _Quality;
        private string _DMC;

        [DBFieldString]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        [DBFieldString]
        public string Quality
        {
            get { return _Quality; }
            set { _Quality = value; }
        }

        [DBFieldString]
        public string DMC
        {
            get { return _DMC; }
            set { _DMC = value; }
        }

        public MatClass() : base() { }

        public MatClass(WTDataProvider _wtdp) : base(_wtdp) { }
        /// <summary>
        /// What _activeNr selects or loads is decided entirely by the WTEntity base constructor.
        /// </summary>
        public MatClass(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }

        public static MatClass GetInstance(WTDataProvider wtdp)
        {
            return new MatClass(wtdp);
        }

        public override string ToString()
        {
            // GetType().Name keeps subclasses reporting their own name, e.g. "MatClass instance:
            // Nr=5, DMC='A', Description='B', Quality='C'".
            return string.Format("{0} instance: Nr={1}, DMC='{2}', Description='{3}', Quality='{4}'",
                GetType().Name, Nr, DMC, Description, Quality);
        }
    }
}
