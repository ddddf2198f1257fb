using System;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    public class WorkstationsList : WTDataBoundList<Workstation>
	{
		#region Constructors
		public WorkstationsList(WTDataProvider wtdp) : base(wtdp) { }
		#endregion

		/// <summary>
		/// Provede řazení položek z WorkstationsList podle jména
		/// </summary>
		public override void DefaultSort()
		{
			this.SortByName();
		}
		/// <summary>
		/// Provede řazení položek z WorkstationsList podle jména
		/// </summary>
		public void SortByName()
		{
			// The comparison delegate is created once and shared by all lists.
			if (comp_WsByName == null)
				comp_WsByName = WorkstationsList.CompareByName;
			base.Sort(comp_WsByName);
		}
		/// <summary>
		/// Null names sort as empty strings, so they come first. CompareTo uses the current
		/// culture.
		/// </summary>
		private static int CompareByName(Workstation e1, Workstation e2) { return (e1.Name ?? "").CompareTo(e2.Name ?? ""); }
		private static Comparison<Workstation> comp_WsByName;
	}
}
