/*
 * Holds the version pair stored in a table keyed by MainVersion (WTData by default, LanriNor for
 * the subclass) and builds the SQL commands that read and write it. SetVer or the catalog methods
 * fill the two numbers, and the update command carries them as positional parameters.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
	/// <summary>
	/// WTData class based on table WTData.
	/// </summary>
	[DBTable("WTData", KeyName = "MainVersion")]  
	public class WTData : WTDataBound, IUpdatableFromCat
	{

		#region Ctors and public members and overrides
		public WTData(WTDataProvider wtdp) : base(wtdp) { }

		[DBFieldInt]
		public int MainVersion { get; set; }

		[DBFieldInt]
		public int Version { get; set; }

		/// <summary>
		/// Gets Data SELECT SQL statement
		/// </summary>
		public override DbCommand SelectCommand
		{
			get {
				return this.WTDP.GetCommand(string.Format("SELECT MainVersion, Version FROM {0};", this.TableName));
			}
		}

		/// <summary>
		/// Gets Data UPDATE SQL statement
		/// </summary>
		protected override System.Data.Common.DbCommand UpdateCommand
		{
			get
			{
				// There is no WHERE clause, so every row of the table receives the two positional
				// values.
				return this.WTDP.GetCommand(string.Format("UPDATE {0} SET MainVersion=?, Version=?;", this.TableName));
			}

		}

		public void SetVer (int mainVer, int ver)
		{
			this.MainVersion = mainVer;
			this.Version = ver;
		}

		private Single VersionAsSingle
		{
			get
			{
				var ver = this.MainVersion;
				// Joins the two numbers with the current culture's currency decimal separator and
				// parses the text as a Single, e.g. MainVersion 3 and Version 12 give "3.12" and
				// so 3.12.
				return Convert.ToSingle(String.Concat(ver.ToString(), CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, this.Version.ToString()));
			}
		}

		public override string ToString()
		{
			return String.Format("{0}: v{1}.{2}", this.GetType().Name, this.MainVersion, this.Version);
		}

		#region IUpdatableByWTDataBound

		protected override void AssignValuesToSelectParameters()
		{
			// to je ok jinak by se musel explicitně dodat parametr
		}

		/// <summary>
		/// keyvalue plays no part; each call yields a fresh, unfilled WTData on wtdp.
		/// </summary>
		public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
		{
			return new WTData(wtdp);
		}

		public void FillDataFromCatalog(DataRow dr)
		{
			this.ReplaceDataFromCatalog(dr);
		}

		public void ReplaceDataFromCatalog(DataRow dr)
		{
			// Both columns are read from the catalog row; FillDataFromCatalog ends up here as
			// well.
			this.Version = WTDataProvider.GetFieldValueAsInt(dr, "Version");
			this.MainVersion = WTDataProvider.GetFieldValueAsInt(dr, "MainVersion");
		}
		#endregion IUpdatableByWTDataBound

		#endregion

	}

	/// <summary>
	/// LanriNorWTData class based on table LanriNor.
	/// </summary>
	[DBTable("LanriNor", KeyName = "MainVersion")]
	public class LanriNorWTData : WTData
	{
		/// <summary>
		/// Inherits every member; only its DBTable attribute, which names LanriNor, sets it apart.
		/// </summary>
		public LanriNorWTData(WTDataProvider wtdp) : base(wtdp) { }
	}

}
