using System;
using System.Globalization;
using System.Reflection;

namespace GalviDex.Base
{
    /// <summary>
    /// Reads and writes members by name, the way the data bound classes address their columns.
    /// </summary>
    public static class Reflection
    {
        private const BindingFlags AnyInstance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase;

        /// <summary>
        /// The property or field of that name (any case, brackets ignored), searched from the
        /// object's own class down to its bases; null when there is none.
        /// </summary>
        internal static MemberInfo FindMember(Type type, string name)
        {
            name = name.Trim('[', ']');
            for (Type t = type; t != null; t = t.BaseType)
            {
                MemberInfo member = (MemberInfo)t.GetProperty(name, AnyInstance | BindingFlags.DeclaredOnly) ?? t.GetField(name, AnyInstance | BindingFlags.DeclaredOnly);
                if (member != null)
                    return member;
            }
            return null;
        }

        public static object GetFieldOrPropertyValueByName(object obj, string name)
        {
            MemberInfo member = FindMember(obj.GetType(), name);
            if (member == null)
                throw new ArgumentException(string.Format("{0} has no field or property {1}", obj.GetType().Name, name), "name");
            return member is PropertyInfo ? ((PropertyInfo)member).GetValue(obj, null) : ((FieldInfo)member).GetValue(obj);
        }

        public static void SetFieldOrPropertyValueByName(object obj, string name, object value)
        {
            MemberInfo member = FindMember(obj.GetType(), name);
            if (member == null)
                throw new ArgumentException(string.Format("{0} has no field or property {1}", obj.GetType().Name, name), "name");
            if (member is PropertyInfo)
                ((PropertyInfo)member).SetValue(obj, ConvertTo(value, ((PropertyInfo)member).PropertyType), null);
            else
                ((FieldInfo)member).SetValue(obj, ConvertTo(value, ((FieldInfo)member).FieldType));
        }

        /// <summary>
        /// Converts a database value to a member's type: DBNull to null or the type's default,
        /// numbers to enums, and between the numeric types.
        /// </summary>
        internal static object ConvertTo(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value == DBNull.Value)
                return target == type && type.IsValueType ? Activator.CreateInstance(type) : null;
            if (target.IsInstanceOfType(value))
                return value;
            if (target.IsEnum)
                return Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
