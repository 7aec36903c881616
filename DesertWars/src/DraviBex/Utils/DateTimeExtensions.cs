using System;

namespace DraviBex.Utils
{
    public static class DateTimeExtensions
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        /// <summary>Whole seconds from 1970-01-01 to the given time, read as it stands.</summary>
        public static long TotalSeconds(this DateTime time)
        {
            return (long) (time - Epoch).TotalSeconds;
        }
    }
}
