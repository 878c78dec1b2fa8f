using System;
using System.Collections.Generic;
using System.Drawing;

namespace TempCentre.DeviceManage
{
    /// <summary>
    /// Small helpers the program calls as extension methods.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// The largest item: isLess(a, b) tells whether a is smaller than b, e.g.
        /// list.MaxOne((c, d) =&gt; c.PointTemp &lt; d.PointTemp). Of equal items the first one; default for
        /// an empty list.
        /// </summary>
        public static T MaxOne<T>(this IEnumerable<T> source, Func<T, T, bool> isLess)
        {
            return Best(source, isLess);
        }

        /// <summary>
        /// The smallest item: isGreater(a, b) tells whether a is larger than b, e.g.
        /// list.MinOne((c, d) =&gt; c.PointTemp &gt; d.PointTemp). Of equal items the first one; default for
        /// an empty list.
        /// </summary>
        public static T MinOne<T>(this IEnumerable<T> source, Func<T, T, bool> isGreater)
        {
            return Best(source, isGreater);
        }

        /// <summary>The first item, replaced by each later one that replace(kept, later) prefers.</summary>
        private static T Best<T>(IEnumerable<T> source, Func<T, T, bool> replace)
        {
            T best = default(T);
            bool first = true;
            foreach (T item in source)
            {
                if (first || replace(best, item))
                    best = item;
                first = false;
            }
            return best;
        }

        public static PointF ToPointF(this Point point)
        {
            return new PointF(point.X, point.Y);
        }

        public static SizeF ToSizeF(this Size size)
        {
            return new SizeF(size.Width, size.Height);
        }

        /// <summary>
        /// A duration in its non-zero units, e.g. 90061 s "1d1h1m1s", 3600 s "1h"; zero "0s".
        /// </summary>
        public static string GetTimeSpanFormat(this TimeSpan timeSpan)
        {
            string result = "";
            if (timeSpan.Days != 0)
                result = timeSpan.Days + "d";
            if (timeSpan.Hours != 0)
                result = result + timeSpan.Hours + "h";
            if (timeSpan.Minutes != 0)
                result = result + timeSpan.Minutes + "m";
            if (timeSpan.Seconds != 0)
                result = result + timeSpan.Seconds + "s";
            if (timeSpan.TotalSeconds == 0)
                result = "0s";
            return result;
        }
    }
}
