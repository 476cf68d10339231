/*
 * Extension methods the implant code calls on strings and values: Piece takes one delimited
 * piece (1-based, empty when missing), In tests membership in a list, ToInt turns a bool into 1
 * or 0.
 */
using System;
using System.Linq;

namespace RenbeLia
{
    public static class StringExtensions
    {
        public static string Piece(this string s, string delimiter, int piece)
        {
            if (s == null || piece < 1)
                return string.Empty;
            string[] pieces = s.Split(new[] { delimiter }, StringSplitOptions.None);
            return piece <= pieces.Length ? pieces[piece - 1] : string.Empty;
        }

        public static bool In<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }

        public static int ToInt(this bool value)
        {
            return value ? 1 : 0;
        }
    }
}
