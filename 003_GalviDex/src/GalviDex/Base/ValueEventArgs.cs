using System;
using System.Collections.Generic;
using System.Linq;

namespace GalviDex.Base
{
    /// <summary>
    /// Event data that is one value.
    /// </summary>
    public class ValueEventArgs<T> : EventArgs
    {
        public T Value { get; private set; }

        public ValueEventArgs(T value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// The value a search or selection dialog gives back.
    /// </summary>
    public class SearchValueEventArgs<T> : ValueEventArgs<T>
    {
        public SearchValueEventArgs(T value) : base(value)
        {
        }
    }

    /// <summary>
    /// A value as an object with a Value property, so lists of plain values (positions, say) can
    /// be bound to list controls.
    /// </summary>
    public class TypeWrapper<T>
    {
        public T Value { get; set; }

        public TypeWrapper(T value)
        {
            Value = value;
        }

        public static List<TypeWrapper<T>> WrapList(IEnumerable<T> values)
        {
            return values.Select(v => new TypeWrapper<T>(v)).ToList();
        }

        public override string ToString()
        {
            return Convert.ToString(Value);
        }
    }
}
