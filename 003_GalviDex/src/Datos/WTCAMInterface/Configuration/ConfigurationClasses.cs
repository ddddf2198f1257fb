/*
 * Turns the members of an enum type into lists of key/value pairs. The two static methods walk the
 * enum the same way and differ only in the item type they return.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Datos.WTCAMInterface.Configuration
{
    public class EnumHelper
    {
        public int Key { get; set; }
        public string Value { get; set; }
        public static IEnumerable<ValueListItem> CreateDataSourceFromEnum(Type t)
        {
            List<ValueListItem> result = new List<ValueListItem>();
            // Enum.GetValues throws ArgumentException when t is not an enum type.
            Array values = Enum.GetValues(t);
            foreach (var item in values)
            {
                ValueListItem i = new ValueListItem();
                // This unboxing cast throws InvalidCastException unless the enum's underlying type
                // is int.
                i.Key = (int)item;
                // ToString yields the member name, so each Value is the name and each Key is its
                // number.
                i.Value = item.ToString();
                result.Add(i);
            }
            return result;
        }

        public static IEnumerable<EnumHelper> DataSourceFromEnum(Type t)
        {
            List<EnumHelper> result = new List<EnumHelper>();
            Array values = Enum.GetValues(t);
            foreach (var item in values)
            {
                EnumHelper i = new EnumHelper();
                i.Key = (int)item;
                i.Value = item.ToString();
                result.Add(i);
            }
            return result;
        }
    }
    public class ValueListItem
    {
        public int Key { get; set; }
        public string Value { get; set; }
    }
}
