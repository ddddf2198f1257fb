/*
 * Typed list boxes for classes and for first-level class groups. Each one shows its bound list as
 * ClassBase items for SetSelectedItemByNr and adds items to that list. Both expect ApplyData to
 * have bound the matching list type first. Otherwise the "as" cast gives null and Select throws
 * ArgumentNullException.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using GalviDex.Base;
using GalviDex.Controls;
using GalviDex.ZendaVia.WTEntities;

namespace GalviDex.ZendaVia
{
	public class ClassesListBox : ClassesGroupsListBox
	{
		public ClassesListBox() : base()
		{
		}

		public
		override
		IEnumerable<ClassBase> DataSourceAsList
		{
			get
			{
				// The Select projection is lazy, so the list is only read when the caller
				// enumerates it.
				var cl = (DataSource as ClassesList);
				return cl.Select(Cl => Cl as ClassBase);
			}
		}

		public
		override
		void AddItem(ClassBase cb)
		{
			(DataSource as ClassesList).Add(cb as Class);
		}
	}

	public class ClassGroups1ListBox : ClassesGroupsListBox
	{
		public ClassGroups1ListBox()
		{
		}

		public
		override
		System.Collections.Generic.IEnumerable<GalviDex.ZendaVia.WTEntities.ClassBase> DataSourceAsList
		{
			get
			{
				var cl = (DataSource as ClassGroups1List);
				return cl.Select(Cl => Cl as ClassBase);
			}
		}

		public
		override
		void AddItem(ClassBase cb)
		{
			(DataSource as ClassGroups1List).Add(cb as ClassGroup1);
		}
	}
}
