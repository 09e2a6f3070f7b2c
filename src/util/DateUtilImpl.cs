using System;
using JalvaTor.Framework.util;
using System.Globalization;
using log4net;

namespace JalvaTor.Grain.util
{
    /// <summary>
    /// Date-window checks; months are added with the invariant Gregorian calendar, so a short month
    /// clamps the day, e.g. 31 Aug minus 2 months gives 30 Jun.
    /// </summary>
    class DateUtilImpl : DateUtil
    {
        public enum DateComparisonResult
        {
            Earlier = -1, Later = 1, TheSame = 0
        }

        public DateUtilImpl()
        {
        }

        /// <summary>
        /// Сравнение <code>date1</code> с началом дня, отстоящего на 2 месяца назад от текущей даты.
        /// </summary>
        public static DateComparisonResult DateLessThan2Month(DateTime date1)
        {
            Calendar cal = CultureInfo.InvariantCulture.Calendar;
            DateTime specifiedDate = cal.AddMonths(DateTime.Now, -2);

            // The cast relies on CompareTo returning only -1, 0 or 1; Later means date1 is after
            // midnight starting the day two months back.
            return (DateComparisonResult)date1.CompareTo(BeginOfDay(specifiedDate));
        }

        /// <summary>
        /// Проверка, что date2 попадает от даты date1 до трёх месяцев.
        /// <code>DATE2 &gt;= DATE1 AND DATE2 &lt;= DATE1 + INTERVAL 3 MONTH</code>
        /// </summary>
        public static bool DateIn3MonthPeriod(DateTime date1, DateTime? date2)
        {
            Calendar cal = CultureInfo.InvariantCulture.Calendar;
            DateTime specifiedDate = cal.AddMonths(date1, 3);

            // A missing date2 is not in the period.
            if (!date2.HasValue)
            {
                return false;
            }
            DateTime date = (DateTime)date2;
            // date2 before date1 fails; equal times pass.
            if (date.CompareTo(date1) == -1)
            {
                return false;
            }

            // The upper bound is the end of the target day, so any time on that day still counts
            // as inside the period.
            return date.CompareTo(EndOfDay(specifiedDate)) != 1;
        }

        /// <summary>
        /// Проверка, что date2 попадает от даты date1 до 6 месяца.
        /// <code>DATE2 &gt;= DATE1 AND DATE2 &lt;= DATE1 + INTERVAL 6 MONTH</code>
        /// </summary>
        public static bool DateIn6MonthPeriod(DateTime date1, DateTime? date2)
        {
            Calendar cal = CultureInfo.InvariantCulture.Calendar;
            DateTime specifiedDate = cal.AddMonths(date1, 6);

            if (!date2.HasValue)
            {
                return false;
            }
            DateTime date = (DateTime)date2;
            if (date.CompareTo(date1) == -1)
            {
                return false;
            }

            return date.CompareTo(EndOfDay(specifiedDate)) != 1;
        }
    }
}
