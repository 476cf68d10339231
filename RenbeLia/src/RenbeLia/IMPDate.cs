/*
 * An imprecise date: a year, a year and month, or a full date. It parses the text the server and
 * the date popup give ("MAR 15, 2019", "03/15/2019", "MAR 2019", "03/2019", "2019"), displays
 * itself as MM/dd/yyyy, MM/yyyy or yyyy, and converts to a FileMan date whose month and day are
 * 00 when unknown. MinValue (no date) displays as empty; two dates are equal when their parts are.
 */
using System;
using System.Globalization;

namespace RenbeLia
{
    public class IMPDate
    {
        public static readonly IMPDate MinValue = new IMPDate();

        public int Year { get; private set; }
        public int Month { get; private set; }
        public int Day { get; private set; }

        public IMPDate() { }

        public IMPDate(int year, int month = 0, int day = 0)
        {
            Year = year;
            Month = month;
            Day = month == 0 ? 0 : day;
        }

        public bool Imprecise => Month == 0 || Day == 0;

        /// <summary>
        /// The first day the date can mean (January for a year alone, day 1 for a month).
        /// </summary>
        public DateTime DateTime => Year == 0 ? DateTime.MinValue : new DateTime(Year, Math.Max(Month, 1), Math.Max(Day, 1));

        public string Display => Year == 0 ? string.Empty
                                : Month == 0 ? Year.ToString("0000")
                                : Day == 0 ? Month.ToString("00") + "/" + Year.ToString("0000")
                                : Month.ToString("00") + "/" + Day.ToString("00") + "/" + Year.ToString("0000");

        public long ToFMDate()
        {
            return Year == 0 ? 0 : (Year - 1700) * 10000L + Month * 100 + Day;
        }

        /// <summary>
        /// Empty or unreadable text gives MinValue.
        /// </summary>
        public static IMPDate ToIMPDate(string text)
        {
            text = (text ?? string.Empty).Trim();
            DateTime d;
            CultureInfo ci = CultureInfo.InvariantCulture;
            if (DateTime.TryParseExact(text, new[] { "MM/dd/yyyy", "M/d/yyyy", "MMM d, yyyy", "MMM dd, yyyy", "MMM d,yyyy" }, ci, DateTimeStyles.AllowWhiteSpaces, out d))
                return new IMPDate(d.Year, d.Month, d.Day);
            if (DateTime.TryParseExact(text, new[] { "MM/yyyy", "M/yyyy", "MMM yyyy" }, ci, DateTimeStyles.AllowWhiteSpaces, out d))
                return new IMPDate(d.Year, d.Month);
            int year;
            if (text.Length == 4 && int.TryParse(text, out year) && year > 0)
                return new IMPDate(year);
            if (DateTime.TryParse(text, ci, DateTimeStyles.None, out d))
                return new IMPDate(d.Year, d.Month, d.Day);
            return MinValue;
        }

        public override bool Equals(object obj)
        {
            IMPDate other = obj as IMPDate;
            return other != null && other.Year == Year && other.Month == Month && other.Day == Day;
        }

        public override int GetHashCode()
        {
            return Year * 10000 + Month * 100 + Day;
        }

        public static bool operator ==(IMPDate a, IMPDate b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(IMPDate a, IMPDate b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return Display;
        }
    }
}
