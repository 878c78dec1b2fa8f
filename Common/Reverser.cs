using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace DordaRelCommon
{
    /// <summary>
    /// 排序比较器: compares two objects by one of their public properties (e.g. "PointTime"), in the given
    /// direction; for List&lt;T&gt;.Sort.
    /// </summary>
    public class Reverser<T> : IComparer<T>
    {
        private readonly PropertyInfo property;
        private readonly ReverserInfo.Direction direction;

        /// <summary>Ascending by the property name of type.</summary>
        public Reverser(Type type, string name)
            : this(type, name, ReverserInfo.Direction.Ascending)
        {
        }

        /// <summary>By the property name of type (the type of the objects sorted), in direction.</summary>
        public Reverser(Type type, string name, ReverserInfo.Direction direction)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property == null)
                throw new ArgumentException(string.Format("{0} has no public property {1}.", type.Name, name), "name");
            this.direction = direction;
        }

        /// <summary>
        /// Orders by the property's values (IComparable; null first); reversed for a descending direction.
        /// </summary>
        public int Compare(T x, T y)
        {
            object a = x == null ? null : property.GetValue(x, null);
            object b = y == null ? null : property.GetValue(y, null);
            int result = Comparer.Default.Compare(a, b);
            return direction == ReverserInfo.Direction.Descending ? -result : result;
        }
    }

    /// <summary>
    /// 排序信息: the sort directions of Reverser.
    /// </summary>
    public class ReverserInfo
    {
        /// <summary>
        /// 排序方向. The callers name the two directions in several ways; each name is the same value.
        /// </summary>
        public enum Direction
        {
            /// <summary>Smallest (earliest) first.</summary>
            Ascending = 0,
            ASC = Ascending,
            ascending = Ascending,
            Positive = Ascending,
            Forward = Ascending,

            /// <summary>Largest (latest) first.</summary>
            Descending = 1,
            decending = Descending,
            Negative = Descending,
            Backward = Descending,
        }
    }
}

namespace TempSenCommon
{
    /// <summary>
    /// The same comparer under the TempSenCommon name.
    /// </summary>
    public class Reverser<T> : DordaRelCommon.Reverser<T>
    {
        public Reverser(Type type, string name)
            : base(type, name)
        {
        }

        public Reverser(Type type, string name, DordaRelCommon.ReverserInfo.Direction direction)
            : base(type, name, direction)
        {
        }
    }

    /// <summary>
    /// The same sort directions under the TempSenCommon name.
    /// </summary>
    public class ReverserInfo : DordaRelCommon.ReverserInfo
    {
    }
}
