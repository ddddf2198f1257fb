/*
 * Binds the list box to a ClassGroups2List data source, exposing its items as ClassBase and adding
 * new items to it as ClassGroup2.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using GalviDex.ZendaVia.WTEntities;

namespace GalviDex.ZendaVia
{
    public class ClassGroups2ListBox : ClassesGroupsListBox
    {
        public override IEnumerable<ClassBase> DataSourceAsList
        {
            get
            {
                var dsg = (this.DataSource as ClassGroups2List);
                // Each element is cast to ClassBase so callers of the base list box see one common
                // item type.
                return dsg.Select(cb => cb as ClassBase);
            }
        }
         
        public override void AddItem(ClassBase cb)
        {
            (this.DataSource as ClassGroups2List).Add(cb as ClassGroup2);
        }

        
    }
}
