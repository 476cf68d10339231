/*
 * Unpacks bit fields from bytes: the shift-and-mask extractor is what the two-byte colour decoder
 * is built on. The two string methods render an int or a short as fixed-width binary text, highest
 * bit first.
 */
using System.Drawing;

namespace VELVOVO.EHRDisplay.Common
{
    /// <summary>
    /// Provides helper, binary converter methods for deconstructing number elements
    /// </summary>
    internal static class Utilities
    {
        /// <summary>
        /// Given an offset and length value, returns portion of bits
        /// </summary>
        internal static int GetBits(byte b, int offset, int count)
        {
            // >> binds tighter than &, so the byte is shifted first and then masked to its low
            // count bits; e.g. b=180 (10110100), offset 2, count 5 gives 101101 & 11111 = 01101 =
            // 13.
            return b >> offset & ((1 << count) - 1);
        }

        /// <summary>
        /// Given a planar configuration encoding of 2 bytes, extracts ARGB to build a Color structure
        /// </summary>
        internal static Color GetColorFrom2Bytes(byte one, byte two)
        {
            // Layout is 1 alpha, 5 red, 5 green, 5 blue bits: one holds alpha in bit 7, red in
            // bits 6-2 and the top two green bits in 1-0; two holds the low three green bits in
            // 7-5 and blue in 4-0. Each 5-bit channel is shifted left by 3, so it spans 0 to 248.
            var r = GetBits(one, 2, 5) << 3;
            var g = (GetBits(one, 0, 2) << 6) + (GetBits(two, 5, 3) << 3);
            var b = GetBits(two, 0, 5) << 3;
            // Alpha is either 0 or 255, never in between.
            var a = GetBits(one, 7, 1) * 255;
            return Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// Returns the int as a binary string number
        /// </summary>
        internal static string GetIntBinaryString(int n)
        {
            var b = new char[32];
            var pos = 31;

            for (var i = 0; i < 32; ++i)
            {
                // Bit i is written at index 31-i, so the most significant bit comes first; a
                // negative n has bit 31 set and starts with '1'.
                b[pos] = (n & (1 << i)) != 0 ? '1' : '0';
                pos--;
            }

            return new string(b);
        }

        /// <summary>
        /// Returns the short (Int16) as a binary string number 
        /// </summary>
        internal static string GetInt16BinaryString(short n)
        {
            var b = new char[16];
            var pos = 15;

            for (var i = 0; i < 16; ++i)
            {
                // n is widened to int but only bits 0-15 are tested, so a negative short gives its
                // 16-bit two's-complement pattern, e.g. -1 gives sixteen '1's.
                b[pos] = (n & (1 << i)) != 0 ? '1' : '0';
                pos--;
            }

            return new string(b);
        }
    }
}
