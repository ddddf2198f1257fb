/*
 * Maps rows of the NCObjectTypes table onto an entity whose setters store a value and raise a
 * property-changed notification only when the value differs. Enum-typed properties cast to and
 * from the stored integer fields. A static image list caches one 16x16 icon per row. It is filled
 * from the default data provider on first read, unless it was set or loaded before. Inserting can
 * fill an empty caption from a localized text plus the new number, which needs a second write once
 * the key is known. Two list classes load these entities: one sorted by caption, and one limited
 * to types a given user reaches through role links.
 */
using System;
using System.Collections.Generic;
using GalviDex.Base;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Data;
using System.Data.Common;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// Encapsulates one database entry for a network object category. This class implements all functionality for setting and 
    /// getting values of a network object category. 
    /// </summary>
    [DBTable("NCObjectTypes", KeyName = "Nr")]
    public class NCObjectTypeBase : WTEntity
    {
        [DBFieldLong("Nr", Selectable = true, Copyable = false, Autonumber = true)]
        public override long Nr { get => base.Nr; set => base.Nr = value; }

        private string _Caption;
        private string _Descript;
        private int _ServerAppTypeAsInt;
        private string _ServerAppName;
        private int _InternalServerTypeAsInt;
        private string _FileExtension;
        private int _FileNameTypeAsInt;
        private bool _FileNameTypeFixed;
        private int _FileNameLengthMax;
        private bool _FileNameLengthFixed;
        private int _FileFormatAsInt;
        private bool _EnableRCTool;
        private byte[] _FileIcon;

        [DBFieldString]
        public string Caption
        {
            get
            {
                return _Caption;
            }

            set
            {
                // String setters compare by value, so assigning an equal text raises no
                // notification, while replacing null with "" counts as a change.
                if (value != _Caption)
                {
                    _Caption = value;
                    OnPropertyChanged("Caption");
                }
            }
        }

        [DBFieldString]
        public string Descript
        {
            get
            {
                return _Descript;
            }

            set
            {
                if (value != _Descript)
                {
                    _Descript = value;
                    OnPropertyChanged("Descript");
                }
            }
        }

        /// <summary>
        /// External application type to which the NC files are passed.
        /// </summary>
        /// <remarks>
        /// Database field "ServerAppType"
        /// </remarks>
        [DBFieldInt(DBFieldName="ServerAppType", DefaultValue = (int)SERVER_APP_TYPE.Internal)]
        public int ServerAppTypeAsInt
        {
            get
            {
                return _ServerAppTypeAsInt;
            }

            set
            {
                if (value != _ServerAppTypeAsInt)
                {
                    _ServerAppTypeAsInt = value;
                    OnPropertyChanged("ServerAppTypeAsInt");
                }
            }
        }

        /// <summary>
        /// Typed access to ServerAppTypeAsInt
        /// </summary>
        public SERVER_APP_TYPE ServerAppType
        {
            get
            {
                // The cast is unchecked: a stored integer with no matching SERVER_APP_TYPE member
                // comes back as that raw number instead of throwing.
                return (SERVER_APP_TYPE)ServerAppTypeAsInt;
            }

            set
            {
                // Writing goes through ServerAppTypeAsInt, so listeners see the change under the
                // name "ServerAppTypeAsInt", not "ServerAppType".
                ServerAppTypeAsInt = (int)value;
            }
        }

        [DBFieldString]
        public string ServerAppName
        {
            get
            {
                return _ServerAppName;
            }

            set
            {
                if (value != _ServerAppName)
                {
                    _ServerAppName = value;
                    OnPropertyChanged("ServerAppName");
                }
            }
        }

        /// <summary>
        /// Internal server type describes how the corresponding NC code files can be handled internally
        /// </summary>
        [DBFieldInt(DBFieldName = "InternalServerType", DefaultValue = (int)INTERNAL_SERVER_TYPE.NC_CODE)]
        public int InternalServerTypeAsInt
        {
            get
            {
                return _InternalServerTypeAsInt;
            }

            set
            {
                if (value != _InternalServerTypeAsInt)
                {
                    _InternalServerTypeAsInt = value;
                    OnPropertyChanged("InternalServerTypeAsInt");
                }
            }
        }

        public INTERNAL_SERVER_TYPE InternalServerType
        {
            get
            {
                return (INTERNAL_SERVER_TYPE)InternalServerTypeAsInt;
            }

            set
            {
                InternalServerTypeAsInt = (int)value;
            }
        }

        [DBFieldString]
        public string FileExtension
        {
            get
            {
                return _FileExtension;
            }

            set
            {
                if (value != _FileExtension)
                {
                    _FileExtension = value;
                    OnPropertyChanged("FileExtension");
                }
            }
        }

        [DBFieldInt(DBFieldName = "FileNameType", DefaultValue = (int)FILENAME_TYPE.NCFName)]
        public int FileNameTypeAsInt
        {
            get
            {
                return _FileNameTypeAsInt;
            }

            set
            {
                if (value != _FileNameTypeAsInt)
                {
                    _FileNameTypeAsInt = value;
                    OnPropertyChanged("FileNameTypeAsInt");
                }
            }
        }

        public FILENAME_TYPE FileNameType
        {
            get
            {
                return (FILENAME_TYPE)FileNameTypeAsInt;
            }

            set
            {
                FileNameTypeAsInt = (int)value;
            }
        }

        [DBFieldBool]
        public bool FileNameTypeFixed
        {
            get
            {
                return _FileNameTypeFixed;
            }

            set
            {
                if (value != _FileNameTypeFixed)
                {
                    _FileNameTypeFixed = value;
                    OnPropertyChanged("FileNameTypeFixed");
                }
            }
        }

        [DBFieldInt]
        public int FileNameLengthMax
        {
            get
            {
                return _FileNameLengthMax;
            }

            set
            {
                if (value != _FileNameLengthMax)
                {
                    _FileNameLengthMax = value;
                    OnPropertyChanged("FileNameLengthMax");
                }
            }
        }

        [DBFieldBool]
        public bool FileNameLengthFixed
        {
            get
            {
                return _FileNameLengthFixed;
            }

            set
            {
                if (value != _FileNameLengthFixed)
                {
                    _FileNameLengthFixed = value;
                    OnPropertyChanged("FileNameLengthFixed");
                }
            }
        }

        [DBFieldInt(DBFieldName = "FileFormat", DefaultValue = (int)FILE_FORMAT.Windows)]
        public int FileFormatAsInt
        {
            get
            {
                return _FileFormatAsInt;
            }

            set
            {
                if (value != _FileFormatAsInt)
                {
                    _FileFormatAsInt = value;
                    OnPropertyChanged("FileFormatAsInt");
                }
            }
        }

        public FILE_FORMAT FileFormat
        {
            get
            {
                return (FILE_FORMAT)FileFormatAsInt;
            }

            set
            {
                FileFormatAsInt = (int)value;
            }
        }

        [DBFieldBool]
        public bool EnableRCTool
        {
            get
            {
                return _EnableRCTool;
            }

            set
            {
                if (value != _EnableRCTool)
                {
                    _EnableRCTool = value;
                    OnPropertyChanged("EnableRCTool");
                }
            }
        }

        [DBFieldBLOB()]
        public byte[] FileIcon
        {
            get
            {
                return _FileIcon;
            }

            set
            {
                // Array comparison is by reference. A new array with the same bytes still raises a
                // notification, and editing the current array in place raises none.
                if (value != _FileIcon)
                {
                    _FileIcon = value;
                    OnPropertyChanged("FileIcon");
                }
            }
        }

        private static ImageList _NCOTIcons;
        public static ImageList NCOTIcons
        {
            get
            {
                // Reading the list while it is null triggers a full load from the default
                // provider. If that load throws partway, the partly filled list assigned at the
                // start of LoadOTIcons stays cached and is returned by later reads.
                if (_NCOTIcons == null)
                    LoadOTIcons(WTDataProvider.GetDefaultInstance());
                return _NCOTIcons;
            }

            set
            {
                _NCOTIcons = value;
            }
        }

        public static void LoadOTIcons(WTDataProvider wtdp)
        {
            // One converter instance is configured for bitmaps once and reused for every row by
            // replacing its binary data each pass.
            WTComp bmp = new WTComp();
            bmp.setConfigForBitmaps();

            // The cached list is replaced before any row is read, so each call rebuilds all icons
            // from scratch.
            NCOTIcons = new ImageList();
            //Load all object type icons as 16x16 images
            DataTable dt = wtdp.OpenDataTable("SELECT Nr, FileIcon FROM NCObjectTypes ORDER BY Nr");
            // Rows come ordered by Nr, so images are added in ascending key order.
            foreach (DataRow dr in dt.Rows)
            {
                bmp.set_bin_data(WTDataProvider.GetFieldValueAsByteArray(dr, "FileIcon"));
                // Each stored icon is converted to a 16x16 PNG before it is decoded into an Image;
                // the list gets a copy that does not need the stream.
                using (MemoryStream strm = new MemoryStream(bmp.get_png(16, 16, 100)))
                using (Image png = Bitmap.FromStream(strm))
                {
                    Image img = new Bitmap(png);
                    // The image key is "NCOT" followed by the row number, e.g. row Nr 12 gets key
                    // "NCOT12".
                    NCOTIcons.Images.Add("NCOT"+WTDataProvider.GetFieldValueAsInt(dr, "Nr").ToString(), img);
                }
            }
        }

        public NCObjectTypeBase()
            : base()
        {
            //nothing to do so far
        }

        public NCObjectTypeBase(WTDataProvider wtdp, long nr)
            : base(wtdp, nr)
        {
            //nothing to do so far
        }

        /// <summary>
        /// add a new DB entry, set autonumber for all autonumber fieds and return it
        /// </summary>
        public long DBInsert(bool generateCaptionIfEmpty = false)
        {
            // The base insert runs first so that Nr already holds the new autonumber when the
            // default caption is built.
            base.DBInsert();
            //generate standard caption in case of empty value 
            if (generateCaptionIfEmpty)
            {
                // A null caption is treated like an empty one.
                string s = this.Caption ?? "";
                if (s.Length == 0)
                {
                    // For example, with new Nr 42 and no caption, the caption becomes message 33
                    // of the "NC" language set followed by "42", and DBUpdate writes it as a
                    // second statement. With the flag false, an empty caption is stored as it is.
                    Caption = WTLanguage.GetInstance("NC", false).GetMsg(33) + this.Nr;
                    DBUpdate();
                }
            }
            // The value returned by the base insert is not used; the key is read back from Nr.
            return Nr;
        }

        public bool HasNCObjectFilesAttached
        {
            get
            {
                // TOP 1 lets the check stop at the first NCObjectsFiles row that references this
                // type, without loading all attached rows.
                return WTDP.OpenDataTable("SELECT TOP 1 * FROM NCObjectsFiles WHERE NCObjectTypeNr = {0}", Nr).Rows.Count > 0;
            }
        }

        public void RemoveAttachedNCObjectFiles()
        {
            // Deletes every NCObjectsFiles row referencing this type, passing Nr as the
            // @ObjectTypeNr parameter. The type row itself is not touched.
            WTDP.ExecuteNonQuery("DELETE FROM NCObjectsFiles WHERE NCObjectTypeNr=@ObjectTypeNr;", new string[] { "ObjectTypeNr" }, new object[] { Nr });
        } 
    }



    /// <summary>
    /// List of all network objects
    /// </summary>
    public class NCObjectTypesList : WTDataBoundList<NCObjectTypeBase>
    {
        public NCObjectTypesList(WTDataProvider wtdp)
            : base(wtdp)
        {
        }

        public override void DefaultSort()
        {
            SortByCaption();
        }

        public void SortByCaption()
        {
            Sort(delegate (NCObjectTypeBase e1, NCObjectTypeBase e2)
            {
                // Null captions are compared as "", so they sort before non-empty captions.
                // String.CompareTo uses the current culture's ordering.
                return (e1.Caption ?? "").CompareTo(e2.Caption ?? "");
            }
            );
        }
    }


    /// <summary>
    /// List of all network object types assigned to current user via NC roles
    /// </summary>
    public class NCObjectTypesByUser : ForeignEntitiesList<NCObjectTypeBase>
    {
			/// <summary>
		/// List of all network object types assigned to current user via NC roles
		/// </summary>
		/// <param name="wtdp">WT database provider</param>
		/// <param name="UserId">WT user ID of current user</param>
        public NCObjectTypesByUser(WTDataProvider wtdp, long UserId)
			: base(wtdp, (int)UserId)
		{
		}

		/// <summary>
		/// ParentId holds the user id given to the constructor, narrowed to int. The table name,
		/// field list and key name come from a sample item, so the query follows the entity's
		/// database metadata.
		/// </summary>
		protected override string GetQuery()
		{
            WTEntity sample = this.GetItemInstance();
			// The inner select gathers the type numbers linked to any role of the user through
			// NCRoleObjectTypes and AppUserRoleLinks. DISTINCT keeps a type reachable through two
			// roles from appearing twice. The outer join then returns the full type rows ordered
			// by Nr.
			return string.Format(
                "SELECT {1} FROM {0} INNER JOIN "
                //sub select starts here
                + "(SELECT DISTINCT {2} AS NCOTNR "
                + "FROM ({0} INNER JOIN NCRoleObjectTypes ON NCRoleObjectTypes.NCObjectTypeNr = NCObjectTypes.Nr) INNER JOIN AppUserRoleLinks "
                + "ON AppUserRoleLinks.UserRoleId = NCRoleObjectTypes.UserRoleId WHERE AppUserRoleLinks.AppUserId = {3}"
                //sub select ends here
                + ") AS UNCOT ON {0}.{2} = UNCOT.NCOTNR ORDER BY NCObjectTypes.Nr",
                sample.TableName, sample.DBMeta.GetFieldsAsString(), sample.KeyName, ParentId
            );            
		}
    }
}
