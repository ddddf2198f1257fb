/*
 * Provides two lists of NCObjectFile records. NCObjectFiles holds the files of one NC folder,
 * selected by NCFolderNr and ordered by key, and can delete them all. NCOFMultiUse holds the
 * records whose computed full path is a given file: it loads candidates with a provider query and
 * then filters them in memory.
 */
#region Using directives
using System;
using System.Data.Common;

using GalviDex.Base;
#endregion

namespace GalviDex.ZendaVia.WTEntities {
	/// <summary>
	/// Represents a list of NCObjectFile
	/// </summary>
	public class NCObjectFiles: ForeignEntitiesList<NCObjectFile> {
		#region Constructors
        public NCObjectFiles(WTDataProvider wtdp, long NCFolderNr)
			: base(wtdp, (int) NCFolderNr) { }
		#endregion

		protected override string GetQuery() {
			WTEntity inst = this.GetItemInstance();
			return string.Format("SELECT {1}, {2} FROM {0} WHERE (NCFolderNr={3}) ORDER BY {4};", inst.TableName, inst.DBMeta.GetFieldsAsString("", false, false), inst.GetKeyName(), this.ParentId, inst.KeyName);
		}

		/// <summary>
		/// After the base removal, every NCObjectsFiles row with this folder number is also deleted
		/// directly in the database.
		/// </summary>
		public override void DBRemoveAll() {
			base.DBRemoveAll();
			this.WTDP.ExecuteNonQuery("DELETE FROM NCObjectsFiles WHERE NCFolderNr=@NCFolderNr;", new string[] { "NCFolderNr" }, new object[] { this.ParentId });
		}
	}


	///-----------------------------------------------------------------------
	/// <summary>
	/// Represents the list of NCObjectFile instances that refer to the same file
	/// </summary>
	public class NCOFMultiUse : EntitiesList<NCObjectFile> {
		public NCOFMultiUse(WTDataProvider wtdp, string FullFileName):base(wtdp) {
			_fullFileName = FullFileName;
		} // eof constructor

		protected override string GetQuery() {
			return this.WTDP.GetQuery.S_NCOFMultiUse(_fullFileName);
		} // eof GetQuery

		/// <summary>
		/// Keeps only records whose computed FullFilePath equals the requested path, compared
		/// without regard to case.
		/// </summary>
		public override void Load() {
			base.Load();
			this.RemoveAll(f => !f.FullFilePath.Equals(_fullFileName, StringComparison.OrdinalIgnoreCase));
		}

		string _fullFileName;
	} // eof NCOFMultiUse

}
