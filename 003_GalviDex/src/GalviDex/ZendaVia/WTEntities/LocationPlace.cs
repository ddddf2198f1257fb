using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// A place is one slot inside a location, marked by up to three coordinates, with an optional
    /// default tool and duplo number.
    /// </summary>
    [DBTable("LocationPlaces")]
    public class LocationPlace : WTEntity
    {
        #region Overrides
        [DBFieldLong(Autonumber = true)]
        public long ID
        {
            get
            {
                return Nr;
            }
            set
            {
                Nr = value;
            }
        }

        private long _LocationId;
        /// <summary>
        /// LocationId ties this place to its location; nothing here checks that the location
        /// exists.
        /// </summary>
        [DBFieldLong]
        /// <summary>
        /// gets or sets identity number of the location
        /// </summary>
        public long LocationId
        {
            get { return _LocationId; }
            set { _LocationId = value; }
        }

        private int _Dim1;
        [DBFieldInt]
        /// <summary>
        /// gets or sets first local value, used for example for x value in X-Z-coordinate model
        /// </summary>
        public int Dim1
        {
            get { return _Dim1; }
            set { _Dim1 = value; }
        }

        private int _Dim2;
        [DBFieldInt]
        /// <summary>
        /// gets or sets second local value, used for example for z value in X-Z-coordinate model
        /// </summary>
        public int Dim2
        {
            get { return _Dim2; }
            set { _Dim2 = value; }
        }

        private int _Dim3;
        /// <summary>
        /// Dim3 is only needed for three-dimensional models; two-dimensional ones use only Dim1 and
        /// Dim2.
        /// </summary>
        [DBFieldInt]
        /// <summary>
        /// gets or sets third local value, used for example for y value in X-Y-Z-coordinate model
        /// </summary>
        public int Dim3
        {
            get { return _Dim3; }
            set { _Dim3 = value; }
        }

        private string _Name;
        [DBFieldString]
        /// <summary>
        /// gets or sets name that describes this place
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private long _DefTool;
        /// <summary>
        /// DefTool and DefDuploNr are plain longs, so "no default" has to be shown by a value
        /// chosen by the callers, since null cannot be stored.
        /// </summary>
        [DBFieldLong]
        /// <summary>
        /// gets or sets the default tool for this place
        /// </summary>
        public long DefTool
        {
            get { return _DefTool; }
            set { _DefTool = value; }
        }

        private long _DefDuploNr;
        [DBFieldLong]
        /// <summary>
        /// gets or sets the default duplo no for this place
        /// </summary>
        public long DefDuploNr
        {
            get { return _DefDuploNr; }
            set { _DefDuploNr = value; }
        }

        public LocationPlace()
            : base()
        {
        } // end constructor

        /// <summary>
        /// The active number becomes the key Nr, which ID reads and writes.
        /// </summary>
        public LocationPlace(WTDataProvider _wtdp, long _activeNr)
            : base(_wtdp, _activeNr)
        {
        } // end constructor
        #endregion

        public override string ToString()
        {
            string result = string.Format(
                                          "{0} instance: Id={1}, LocationId='{2}', Name={3}, DefTool={4}, DefDuplo={5} ...",
                                          GetType().Name, 
                                          ID, 
                                          LocationId, 
                                          Name,
                                          DefTool,
                                          DefDuploNr
                                          );
            return result;
        } // end procedure ToString
    }
}
