using System;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Linq;
using GalviDex.Base;
using GalviDex.ZendaVia.WTEntities;
using System.Reflection;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// Translations rows. The key is made of Application, Object and Name together.
    /// </summary>
    [DBTable("Translations", KeyName = "Key")]
    public class WTLanguageEntryEntity : WTDataBoundWithNoAutoKey, IComparable
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public CompareLanguageEntriesBy CompareBy;

        /// <summary>
        /// Key is derived from the three fields and ignores any value set. For example
        /// "App"+"Form1"+"btnOk" gives "AppForm1btnOk".
        /// </summary>
        public string Key
        {
            get { return this.Application + this.Object + this.Name; }
            set { }
        }

        [DBFieldString]
        public string Application { get; set; }

        /// <summary>
        /// Object is bracketed because it is a reserved word, and it defaults to "".
        /// </summary>
        [DBFieldString("[Object]", DefaultValue = "")]
        public string Object { get; set; }
        
        [DBFieldString]
        public string Name { get; set; }

        [DBFieldString]
        public string Caption { get; set; }

        [DBFieldString]
        public string ToolTip { get; set; }

        [DBFieldInt]
        public int HelpContextId { get; set; }

        public WTLanguageEntryEntity()
            : base()
        {
        }

        public WTLanguageEntryEntity(WTDataProvider wtdp)
            : base(wtdp)
        {
        }

        public WTLanguageEntryEntity(DataRow dr)
            : base()
        {
            Application = WTDataProvider.GetFieldValueAsString(dr, "Application");
            Object = WTDataProvider.GetFieldValueAsString(dr, "Object");
            Name = WTDataProvider.GetFieldValueAsString(dr, "Name");
            Caption = WTDataProvider.GetFieldValueAsString(dr, "Caption");
            ToolTip = WTDataProvider.GetFieldValueAsString(dr, "ToolTip");
            HelpContextId = WTDataProvider.GetFieldValueAsInt(dr, "HelpContextId");
        }

        public override string GetTableName()
        {
            return "Translations";
        }

        protected override WTDataBoundMetaDescriptor GetDBMetaInstance(WTDataProvider wtdp)
        {
            return new WTLangEntryEntityMetaDescriptor(wtdp);
        }

        protected override void AssignValuesToSelectParameters()
        {
            AssignValuesToCommandParameters(SelectCommand);
        }

        public void Initialize(string _app, string _obj, string _name, string _caption, string _tooltip, int _helpcontextid)
        {
            Application = _app;
            Object = _obj;
            Name = _name;
            Caption = _caption;
            ToolTip = _tooltip;
            HelpContextId = _helpcontextid;
        }

        public override string ToString()
        {
            return string.Format("{0} instance: Key, Application, Object, Name, Caption, ToolTip, HelpContextId:\n" +
                "                           {1}, {2}, {3}, {4}, {5}, {6}, {7}",
                GetType().Name, Key, Application, Object, Name, Caption, ToolTip, HelpContextId);
        }
        
        /// <summary>
        /// With ACM off, the field is returned unchanged, including null.
        /// </summary>
        private string PreprocessField(string fld, bool ACM)
        {
            if (!ACM) return fld;
            return fld.Replace("\"", "\"\"");  // Access Compatibility Mode: this makes sure, that if the field contains symbol " (quote) then it is doubled, 
            // otherwise MS Access throws an error during import.
            // Another important detail: The field needs to be surrounded with " (quote) symbol else MS Access treats muliltiline Caption or ToolTip
            // as an attemot to import a new object item. This is why the 'format' value provided as parameter
            // must according to ACM include this symbol at the beginning and at the end of the format string.
        }

        /// <summary>
        /// Caption and ToolTip are replaced before Key and Name. Tokens are plain text
        /// replacements, so one token that is a prefix of another would be replaced early.
        /// </summary>
        public virtual string GetFormattedLine(string format, bool AccessCompatibilityMode)
        {
            format = format.Replace("%Caption", PreprocessField(Caption, AccessCompatibilityMode));
            format = format.Replace("%ToolTip", PreprocessField(ToolTip, AccessCompatibilityMode));
            format = format.Replace("%Key", PreprocessField(Key, AccessCompatibilityMode));
            format = format.Replace("%Application", PreprocessField(Application, AccessCompatibilityMode));
            format = format.Replace("%Object", PreprocessField(Object, AccessCompatibilityMode));
            format = format.Replace("%Name", PreprocessField(Name, AccessCompatibilityMode));
            format = format.Replace("%HelpContextID", HelpContextId.ToString());
            return format;
        }

        /// <summary>
        /// Reads lines from a text file and inserts records into Translations tab.
        /// Expected format for one line is:
        /// (Application, Object, Name, Caption, DBCaption) 
        /// </summary>
        public static void ImportEntriesFromStream(TextReader tr)
        {
            // i counts only non-empty lines, so the line number in the error log skips blank
            // lines.
            int i = 0;
            try
            {
                string line = null;
                while ((line = tr.ReadLine()) != null)
                {
                    if (line.Trim() == "")
                    {
                        log.Debug("Skipping an empty line");
                        continue;
                    }
                    log.Debug(string.Format("Processing({1}): {0}",line, i + 1));
                    ProcessLine(line);
                    i++;
                }
                log.Info(string.Format("Parsing of the file has been succesfully finished. {0} lines succesfully processed", i));
            }
            catch (Exception ex)
            {
                log.Error(string.Format("An error has occured. Stopping on processing of {0} line. Root cause:", i+1), ex);
                throw;
            }
            finally
            {
                // The reader is always closed, even after an error.
                tr.Close();
            }
        }

        private static WTLanguageEntryEntity ProcessLine(string line)
        {
            WTLanguageEntryEntity wtle = WTLanguageEntryFactory.GetWTLanguageEntryInstance();
            return GetInstanceFromLine(wtle, line, true);
        } //ProcessLine

        /// <summary>
        /// Returns one instance of WTLanguageEntryEntity from a line of text. If the record with this key already exists, then Caption and ToolTip
        /// are overridden from the database, otherwise the new record is inserted.
        /// Pass false as insertNewEntry in order to ensure that nothing gets inserted (read only)
        /// </summary>
        /// <param name="wtle"></param>
        /// <param name="line"></param>
        /// <param name="insertNewEntry"></param>
        /// <returns></returns>
        public static WTLanguageEntryEntity GetInstanceFromLine(WTLanguageEntryEntity wtle, string line, bool insertNewEntry)
        {
            // Commas and equals signs both split fields, and empty parts are dropped. A Caption
            // that contains a comma is therefore cut, and fewer than 4 parts throws.
            string l = line.Trim();
            string[] f = l.Split(new char[] { ',', '=' }, StringSplitOptions.RemoveEmptyEntries);
            wtle.Initialize(f[0].Trim(), f[1].Trim(), f[2].Trim(), f[3].Trim(), "", 0);
            try
            {
                // Fields Application, Object, Name are the key and fully identify the record, so it's sufficient to set them in order to
                // read the record.
                if (f.Length == 6)
                {
                    wtle.Key = f[5];
                    wtle.FillData(false);
                    wtle.Initialize(f[0].Trim(), f[1].Trim(), f[2].Trim(), wtle.Caption, wtle.ToolTip, wtle.HelpContextId);
                }
                else if (insertNewEntry)
                    wtle.DBInsert();
            }
            catch (WTRecordNotFoundException) // if the record is not found in DB, the given Caption and Tooltip are already set and the new record is inserted
            {
                log.Error(string.Format("Error! Source\n{0}\n          is not found!", line));
                if (insertNewEntry)
                    wtle.DBInsert();
            }
            return wtle;
        }

        /// <summary>
        /// Returns the first Key (concatenation of Application + Object + Name of the record from Translations DB table)
        /// </summary>
        /// <param name="wtdp">WTDataProvider instance</param>
        /// <param name="caption">DB or Gui caption of a record to look for</param>
        /// <returns>First Key field in the resultsing recordset (type string), or "" (empty string) if the recordset is empty</returns>
        public static string GetFirstKeyByCaption(WTDataProvider wtdp, string caption)
        {
            string ret = "";
            using (WTDataSet wtds = wtdp.OpenDataset(
                string.Format("SELECT DISTINCT Application+[Object]+Name AS Key, Application, [Object], Name, Caption, ToolTip, HelpContextId "
                + "FROM Translations WHERE Caption LIKE '{0}' ORDER BY Key;", (caption ?? "").Replace("'", "''"))))
            {
                ret = wtds.GetFieldValueAsString("Key");
            }
            return ret;
        }

        /// <summary>
        /// Implements IComparable.CompareTo for Sorting-Searching ops.
        /// </summary>
        public int CompareTo(object obj) // IComparable implementation for the purposes: 1. Sort - 2. Search
        {
            // Throws InvalidCastException for an object of another type.
            WTLanguageEntryEntity wtle2 = (WTLanguageEntryEntity)obj;
            if (CompareBy == CompareLanguageEntriesBy.Key)
                return Key.CompareTo(wtle2.Key);
            else
            {
                /* Bitwise composition to ensure search order: Key first, then... */
                return (Key.CompareTo(wtle2.Key) << 6) + (Application.CompareTo(wtle2.Application) << 5) +
                            (Object.CompareTo(wtle2.Object) << 4) + (Name.CompareTo(wtle2.Name) << 3) +
                            (Caption.CompareTo(wtle2.Caption) << 2) + (ToolTip.CompareTo(wtle2.ToolTip) << 1) +
                            HelpContextId.CompareTo(wtle2.HelpContextId);
            }
        }


    }
}
