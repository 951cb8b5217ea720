using System;

namespace SelneRex.Classi
{
    /// <summary>
    /// Date helpers; Blank is the "unset" date that RecordReader gives for a missing field.
    /// </summary>
    internal static class DataOra
    {
        public static readonly DateTime Blank = DateTime.MinValue;

        public static bool IsValorizzata(this DateTime date)
        {
            return date != Blank;
        }

        public static string ToShortDateTimeString(this DateTime date)
        {
            return date.IsValorizzata() ? date.ToShortDateString() + " " + date.ToShortTimeString() : "";
        }
    }
}
