/*
 * Small conversions the implant forms share: enum parsing with a fallback, registry date text to
 * DateTime, XML indenting and splitting text into lines for list-valued remote calls.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace RenbeLia
{
    public static class Helpers
    {
        public static T ParseEnum<T>(string value, T defaultValue) where T : struct
        {
            T result;
            return Enum.TryParse(value, true, out result) ? result : defaultValue;
        }

        /// <summary>
        /// Registry dates come as "yyyy-MM-dd" (or with a time). Anything else, including empty,
        /// gives DateTime.MinValue.
        /// </summary>
        public static DateTime ParseDateTimeString(string value)
        {
            DateTime result;
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : DateTime.MinValue;
        }

        public static string FormatXml(string xml)
        {
            XDocument doc = XDocument.Parse(xml);
            return (doc.Declaration != null ? doc.Declaration + Environment.NewLine : "") + doc.ToString();
        }

        public static string[] SplitStringToArray(string text)
        {
            return text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        }
    }
}
