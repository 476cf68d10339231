/*
 * Extension methods the implant code calls on strings and values: Piece takes one delimited
 * piece (1-based, empty when missing) through the desktop's MFunctions.Piece, In tests
 * membership in a list, ToInt turns a bool into 1 or 0.
 */
using System.Linq;
using MSC.VC.Common;

namespace RenbeLia
{
    public static class StringExtensions
    {
        public static string Piece(this string s, string delimiter, int piece)
        {
            return MFunctions.Piece(s, delimiter, piece);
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
