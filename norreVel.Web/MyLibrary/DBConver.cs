using System;

namespace MyLibrary
{
    public static class DBConver
    {
        /// <summary>The value as a short; 0 when it is empty or no number.</summary>
        public static short ToShort(object pValue)
        {
            short.TryParse(Convert.ToString(pValue), out short value);
            return value;
        }

        /// <summary>A Western date as Taiwanese-calendar text, 2024/6/15 as 113/6/15; empty for none.</summary>
        public static string ToRocDate(DateTime? pDate)
        {
            return pDate == null ? "" : (pDate.Value.Year - 1911) + "/" + pDate.Value.Month + "/" + pDate.Value.Day;
        }
    }
}
