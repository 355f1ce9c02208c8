/*
 * Provides string helpers; the config beans use CollectionToString to print their lists inside
 * their ToString output.
 */
using System.Text;
using System.Collections.Generic;
using System.Reflection;

namespace Luban
{
    public static class StringUtil
    {
        public static string ToStr(object o)
        {
            return ToStr(o, new StringBuilder());
        }

        /// <summary>
        /// Uses reflection over the public fields, then the public properties, of o's runtime type,
        /// appending "Name = value," for each. It returns the whole builder, including any text the
        /// builder already held, and a null o throws NullReferenceException.
        /// </summary>
        public static string ToStr(object o, StringBuilder sb)
        {
            var tp = o.GetType();
            foreach (var f in tp.GetFields())
            {
                sb.Append(string.Format("{0} = {1},", f.Name, f.GetValue(o)));
            }
            foreach (var p in tp.GetProperties())
            {
                sb.Append(string.Format("{0} = {1},", p.Name, p.GetValue(o)));
            }
            return sb.ToString();
        }

        public static string ArrayToString<T>(T[] arr)
        {
            return "[" + string.Join(",", arr) + "]";
        }

        public static string CollectionToString<T>(IEnumerable<T> arr)
        {
            return "[" + string.Join(",", arr) + "]";
        }

        /// <summary>
        /// Prints a dictionary as {k:v,k:v,} with a trailing comma, e.g. {1:a,2:b,}; an empty
        /// dictionary gives {}. The 123 only sets the builder's initial capacity.
        /// </summary>
        public static string CollectionToString<TK, TV>(IDictionary<TK, TV> dic)
        {
            StringBuilder sb = new StringBuilder(123);
            sb.Append('{');
            foreach (KeyValuePair<TK, TV> kv in dic)
            {
                sb.Append(kv.Key).Append(':');
                sb.Append(kv.Value).Append(',');
            }
            sb.Append('}');
            return sb.ToString();
        }
    }
}
