/*
 * Gives the first and last moment of a day and reads dates in two fixed layouts.
 */
using System;
using System.Globalization;

namespace JalvaTor.Framework.util
{
    public class DateUtil
    {
        public static DateTime BeginOfDay(DateTime date)
        {
            return date.Date;
        }

        public static DateTime EndOfDay(DateTime date)
        {
            // For 5 March 14:00 this gives 5 March 23:59:59.9999999.
            return date.Date.AddDays(1).AddTicks(-1);
        }

        /// <summary>
        /// Reads a date written as dd.MM.yyyy, or as yyyy-MM-dd.
        /// </summary>
        public static DateTime GetDateFromString(string text)
        {
            // Any other layout throws FormatException.
            return DateTime.ParseExact(text.Trim(), new[] { "dd.MM.yyyy", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }
    }
}
