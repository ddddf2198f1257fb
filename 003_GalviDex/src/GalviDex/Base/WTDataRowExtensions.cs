/*
 * Lets code read a DataRow's fields as row.GetFieldValueAsInt("Name") instead of
 * WTDataProvider.GetFieldValueAsInt(row, "Name"). Each method passes the row and field name on
 * unchanged and returns the provider's result, so the conversions and the handling of DBNull or
 * absent columns are those of WTDataProvider.
 */
using System.Data;

namespace GalviDex.Base
{
    /// <summary>
    /// The WTDataProvider field readers as methods of the row.
    /// </summary>
    public static class WTDataRowExtensions
    {
        public static string GetFieldValueAsString(this DataRow dr, string fieldName)
        {
            return WTDataProvider.GetFieldValueAsString(dr, fieldName);
        }

        public static int GetFieldValueAsInt(this DataRow dr, string fieldName)
        {
            return WTDataProvider.GetFieldValueAsInt(dr, fieldName);
        }

        public static int? GetFieldValueAsNullableInt(this DataRow dr, string fieldName)
        {
            return WTDataProvider.GetFieldValueAsNullableInt(dr, fieldName);
        }

        public static bool GetFieldValueAsBool(this DataRow dr, string fieldName)
        {
            return WTDataProvider.GetFieldValueAsBool(dr, fieldName);
        }

        public static byte[] GetFieldValueAsByteArray(this DataRow dr, string fieldName)
        {
            return WTDataProvider.GetFieldValueAsByteArray(dr, fieldName);
        }
    }
}
