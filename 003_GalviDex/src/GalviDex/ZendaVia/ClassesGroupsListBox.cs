/*
 * Shared base for the cascading list boxes. It binds an IWTDataBoundList that shows Name and keys
 * on Nr, reloads the list while keeping the selection, and selects an item by number. The typed
 * item access in DataSourceAsList and AddItem throws here, so each list type must override it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GalviDex.Base;
using GalviDex.ZendaVia.WTEntities;

namespace GalviDex.ZendaVia
{
	public class ClassesGroupsListBox : GalviDex.Controls.WTListBox
	{
		public ClassesGroupsListBox()
		{
		}

		public
		virtual
		void ApplyData(IWTDataBoundList cglist)
		{
			// Unbinding first means the member names are not applied to the old list. Load runs
			// before the list is bound again.
			DataSource = null;
			cglist.Load();
			DisplayMember = "Name";
			ValueMember = "Nr";
			DataSource = cglist;
		}

		public override void LoadData(int itemId)
		{
			// An itemId of 0 means the currently selected value is restored after the reload.
			if (itemId == 0)
				itemId = Convert.ToInt32(SelectedValue);

			((IWTDataBoundList)DataSource).Clear();

			ApplyData((IWTDataBoundList)DataSource);

			SelectedValue = itemId;
		}

		public
		virtual
		void SetSelectedItemByNr(int nr)
		{
			// No match leaves the selection as it is. If several items share the number, the first
			// one wins.
			var items = DataSourceAsList.Where(cb => cb.NrAsInt == nr);
			if (items.Count() > 0)
			{
				SelectedItem = items.First();
			}
		}

		public
		virtual
		IEnumerable<ClassBase> DataSourceAsList
		{
			get { throw new NotImplementedException(); }
		}

		public
		virtual
		void AddItem(ClassBase cb)
		{
			throw new NotImplementedException();
		}
	}
}
