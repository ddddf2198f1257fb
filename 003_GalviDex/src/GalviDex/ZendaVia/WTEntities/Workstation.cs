/*
 * Maps a computer to a row of the Workstations table, keyed by an autonumber WorkstationId, with a
 * name and a comment. GetCurrentWorkstation resolves this machine's name from local settings and
 * looks it up through GetWorkstationByName, inserting a row when none matches. The resolved name
 * is cached in a static field, and GetNewInstance builds unsaved entries named from a prefix and a
 * counter.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
	[DBTable("Workstations", KeyName = "WorkstationId")]
	public class Workstation : WTDataBoundWithNumNoAutoKey
	{
		#region Private fields
		private string _Name;
		private string _Comment;
		private static string _CurrentWorkstationName;
		#endregion

		#region Public fields, constants, enums, delegates, properties and indexers
		public const string	NewGenericNamePrefix = "PC-";

		/// <summary>
		/// Automatic DB field
		/// </summary>
		[DBFieldInt(Autonumber = true)]
		public Int32 WorkstationId { get; set; }

		/// <summary>
		/// Workstation name
		/// </summary>
		[DBFieldString]
		public string Name
		{
			get { return _Name; }
			set
			{
				// Notifies only on a real change; string != compares by value, so assigning the
				// same text raises nothing.
				if (value != _Name)
				{
					_Name = value;
					OnPropertyChanged("Name");
				}
			}
		}

		/// <summary>
		/// Comment
		/// </summary>
		[DBFieldString]
		public string Comment
		{
			get { return _Comment; }
			set
			{
				if (value != _Comment)
				{
					_Comment = value;
					OnPropertyChanged("Comment");
				}
			}
		}
		#endregion

		#region Property overload
		public override WTDataProvider WTDP
		{
			get
			{
				// Every read returns the default provider, whatever was passed to the constructor
				// or assigned; the setter still stores into the base.
				return WTDataProvider.GetDefaultInstance();
			}
			set { base.WTDP = value; }
		} 
		#endregion

		#region Overridden methods
		public override string ToString()
		{
			return String.Format("{0} instance: " + "WorkstationId={1}" + "( Name='{2}', Comment='{3}')",
				this.GetType().Name,
				this.WorkstationId,
				this.Name,
				this.Comment);
		}
		#endregion

		#region Constructors
		public Workstation() {}

		public Workstation(WTDataProvider _wtdp, Int32 wsId) : base(_wtdp) { this.WorkstationId = wsId; }
		#endregion
		
		#region Static methods

		/// <summary>
		/// Sample Workstation for set names with custom prefixes for new items
		/// </summary>
		/// <param name="sourceWorkstation"></param>
		/// <param name="generateNewName"></param>
		/// <returns></returns>
		public static Workstation GetNewInstance(Workstation sourceWorkstation=null, bool generateNewName=true)
		{
			var r = new Workstation();
            // The counter is formatted to at least three digits: a last index of 7 yields "PC-008"
            // and one of 1234 yields "PC-1235". Only Comment is copied from the source.
            if (generateNewName)
                r.Name = string.Format("{0}{1:000}", NewGenericNamePrefix, GetLastGenericWSIndex() + 1);
            if (sourceWorkstation != null)
                r.Comment = sourceWorkstation.Comment;
			return r;
		}
           
		/// <summary>
		/// Get Workstation from local database by PC Name (uppercase)
		/// </summary>
		/// <param name="wtdp"></param>
		/// <param name="workstationName"></param>
		/// <returns></returns>
		public static Workstation GetWorkstationByName(WTDataProvider wtdp, string workstationName)
		{
			Workstation workstation;
			// A null name becomes empty, and each quote is doubled so it stays inside the SQL
			// literal, e.g. A'B becomes A''B.
			var escapedName = (workstationName ?? "").Replace("'", "''");
			using (var wtds = wtdp.OpenDataset("SELECT WorkstationId, [Name], Comment FROM Workstations WHERE [Name] = '" + escapedName + "'"))
			{
				if (wtds.IsEmpty())
					workstation= null;
				else
				{
					workstation = new Workstation(wtdp, wtds.GetFieldValueAsInt("WorkstationId"));
					workstation.FillDataFromWTDataSet(wtds);
				}

			}
			return workstation;
		}

		/// <summary>
		/// Get current Workstation where the application is started
		/// </summary>
		/// <returns></returns>
		public static Workstation GetCurrentWorkstation(WTDataProvider wtdp = null)
		{
			wtdp = wtdp ?? WTDataProvider.GetDefaultInstance();
			var workstation = GetWorkstationByName(wtdp, CurrentWorkstationName);
			// An id of 0 also counts as not found; the new entry takes the cached current name
			// before DBInsert.
			if (workstation == null || workstation.WorkstationId == 0)
			{
				workstation = new Workstation(wtdp, 0) {Name = CurrentWorkstationName};
				workstation.DBInsert();
			}
			return workstation;
		}

		/// <summary>
		/// Name of the current workstation (computer)
		/// </summary>
		public static string CurrentWorkstationName
		{
			// Computed on first read and then kept, so later changes to local settings are not
			// seen.
			get { return _CurrentWorkstationName ?? (_CurrentWorkstationName = GetCurrentWorkstationName()); }
		}

		public static string GetCurrentWorkstationName()
		{
			var csWorkstationName = LocalSettings.GetInstance().WorkstationName.Trim().ToUpper();
			// The setting is trimmed and upper-cased before these tests, so "%wtusername%" also
			// selects the user name. An empty setting falls back to the machine name as the system
			// reports it.
			if (csWorkstationName.Length == 0)
				csWorkstationName = SystemInformation.ComputerName;
			else if (csWorkstationName == "%WTUSERNAME%")
				csWorkstationName = ZendaViaApplication.appUser.Name.Trim().ToUpper();
			return csWorkstationName;
		}

		public static int GetLastGenericWSIndex()
		{
			var index = 0;
			// Uses the shared provider from WTDataBound rather than one passed in. With no rows
			// the index stays 0, so the first generic name is PC-001.
			DataTable dt = WTDataBound.GetWTDataProvider().OpenDataTable(WTDataBound.GetWTDataProvider().GetQuery.S_LastGenericWSIndex(NewGenericNamePrefix));
			if (dt.Rows.Count > 0)
				index = WTDataProvider.GetFieldValueAsInt(dt.Rows[0], "WSCounter");
			return index;
		}
        #endregion
    }
}
