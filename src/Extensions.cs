using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ContentExplorer
{
    public static class Extensions
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> collection)
        {
            return collection == null || !collection.Any();
        }

        /// <summary>
        /// Upper-cases the first character; null stays null.
        /// </summary>
        public static string FirstToUpper(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            return char.ToUpper(value[0]) + value.Substring(1);
        }

        /// <summary>
        /// Splits at each delimiter and keeps every delimiter found as a part of its own, e.g.
        /// "a/FenveLioRD/Module/b" split at "FenveLioRD/Module/" gives ["a/", "FenveLioRD/Module/", "b"].
        /// Empty parts are left out.
        /// </summary>
        public static string[] SplitKeepDelimiter(this string value, string[] delimiters)
        {
            string pattern = "(" + string.Join("|", delimiters.Select(Regex.Escape)) + ")";
            return Regex.Split(value, pattern).Where(x => x.Length > 0).ToArray();
        }

        public static IEnumerable<TValue> GetMultiple<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, params TKey[] keys)
        {
            return keys.Select(x => dictionary[x]);
        }

        public static bool IsAllItemsSame<T, TKey>(this IEnumerable<T> items, Func<T, TKey> selector)
        {
            return items.Select(selector).Distinct().Count() <= 1;
        }

        public static bool HasSameItemsWith<T, TKey>(this IEnumerable<T> items, IEnumerable<T> other, Func<T, TKey> keySelector)
        {
            return new HashSet<TKey>(items.Select(keySelector)).SetEquals(other.Select(keySelector));
        }
    }
}

namespace System.Runtime.CompilerServices
{
    internal static class IsExternalInit
    {
    }
}
