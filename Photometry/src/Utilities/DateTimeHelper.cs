/*
 * Converts between DateTime/TimeSpan values and plain numbers: frequencies, sample counts, OLE
 * Automation day counts, and seconds, milliseconds or microseconds. Every conversion works through
 * TimeSpan ticks of 100 ns using the three divisor fields. Inputs that must be non-negative are
 * checked as !(x >= 0), which also rejects NaN.
 */
using System;

namespace Photometry.Utilities
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// These fields give ticks per unit: 10,000,000 per second, 10,000 per millisecond and 10
        /// per microsecond. They are public and writable, so every method below depends on them
        /// keeping these values.
        /// </summary>
        public static double hundrednspersecond = TimeSpan.TicksPerSecond;
        public static double hundrednspermillisecond = TimeSpan.TicksPerMillisecond;
        public static double hundrednspermicrosecond = TimeSpan.TicksPerSecond / 1000000d;

        /// <summary>
        /// Day zero for the OA conversions below, which count fractional days from this point.
        /// </summary>
        public static readonly DateTime oaEpoch = new DateTime(1899, 12, 30);

        /// <summary>
        /// Berechnet die durchschnittliche Frequenz, die zwischen Timestamp1 und Timestamp2 aufgetreten ist.
        /// </summary>
        /// <returns>Mittlere Frequenz</returns>
        public static double ToFrequency(DateTime timeStamp1, DateTime timeStamp2)
        {
            // The order of the two timestamps does not matter. The result is one over the seconds
            // between them, so timestamps 0.5 s apart give 2.0. Equal timestamps make the decimal
            // division throw DivideByZeroException.
            DateTime earlier =new DateTime(Math.Min(timeStamp1.Ticks, timeStamp2.Ticks));

            decimal diff = Convert.ToDecimal((new DateTime(Math.Max(timeStamp1.Ticks, timeStamp2.Ticks)) - earlier).TotalSecondsPrecise());

            return Convert.ToDouble(decimal.One / diff);
        }

        public static double ToFrequency(this TimeSpan diff)
        {
            decimal timediff = Convert.ToDecimal(diff.TotalSecondsPrecise());
            return Convert.ToDouble(decimal.One / timediff);
        }

        /// <summary>
        /// Returns the duration of count samples at sampleRate per second. For example, 100 samples
        /// at 1000 give 1,000,000 ticks, or 0.1 s. The cast truncates any fraction of a tick.
        /// </summary>
        public static TimeSpan ToCycleTime(int count, double sampleRate)
        {
            return new TimeSpan((long)((hundrednspersecond * count) / sampleRate));
        }

        public static DateTime FromOADatePrecise(double d)
        {
            if (!(d >= 0))
            {
                throw new ArgumentOutOfRangeException();
            }
            // Rounds d days to the nearest tick. Convert.ToInt64 throws OverflowException if the
            // product exceeds the range of long.
            return oaEpoch + TimeSpan.FromTicks(Convert.ToInt64(d * TimeSpan.TicksPerDay));
        }
        public static double ToOADatePrecise(this DateTime dt)
        {
            if (dt < oaEpoch)
            {
                throw new ArgumentOutOfRangeException();
            }
            return Convert.ToDouble((dt - oaEpoch).Ticks) / TimeSpan.TicksPerDay;
        }

        public static TimeSpan FromOATimeSpanPrecise(double d)
        {
            if (!(d >= 0))
            {
                throw new ArgumentOutOfRangeException();
            }
            return TimeSpan.FromTicks(Convert.ToInt64(d * TimeSpan.TicksPerDay));
        }

        public static double ToOATimeSpanPrecise(this TimeSpan dt)
        {
            return Convert.ToDouble(dt.Ticks) / TimeSpan.TicksPerDay;
        }


        /// <summary>
        /// Chooses a unit by size. Under 1 ms it prints microseconds from ticks / 10 with two
        /// decimals, so 5 ticks give 0.50µs. Under 1 s it prints milliseconds with three decimals,
        /// and otherwise seconds with three. The current culture sets the decimal separator.
        /// </summary>
        public static string ToTimeSpanString(this TimeSpan dt)
        {
            string func = "";
            if (dt.TotalSeconds < 1)
            {
                if (dt.TotalMilliseconds < 1)
                {
                    func = (dt.Ticks / 10d).ToString("f2") + "µs";
                }
                else
                {
                    func = dt.TotalMilliseconds.ToString("f3") + "ms";
                }
            }
            else
            {
                func = dt.TotalSeconds.ToString("f3") + "s";
            }
            return func;
        }

        public static double TotalSecondsPrecise(this TimeSpan dt)
        {
            return dt.Ticks / hundrednspersecond;
        }
        public static double TotalMilliSeconds(this TimeSpan dt)
        {
            return (dt.Ticks / hundrednspermillisecond);
        }
        public static double TotalMicroSeconds(this TimeSpan dt)
        {
            return (dt.Ticks / hundrednspermicrosecond);
        }

        /// <summary>
        /// Konvertiert eine Frequenz in eine Dauer.
        /// </summary>
        /// <param name="frequency">Frequenz in 1/s</param>
        /// <returns>Dauer</returns>
        public static TimeSpan FromFrequency(decimal frequency)
        {
            return FromFrequency((double)frequency);
        }

        /// <summary>
        /// Konvertiert eine Frequenz in eine Dauer.
        /// </summary>
        /// <param name="frequency">Frequenz in 1/s</param>
        /// <returns>Dauer</returns>
        public static TimeSpan FromFrequency(double frequency)
        {
            // A zero frequency gives an infinite quotient, which Convert.ToInt64 rejects with
            // OverflowException. For example, 50 gives 200,000 ticks, or 20 ms.
            if (!(frequency >= 0))
            {
                throw new ArgumentOutOfRangeException();
            }
            return TimeSpan.FromTicks(Convert.ToInt64(hundrednspersecond / frequency));
        }

        public static double ToMicroSeconds(this long ticks)
        {
            return ticks / hundrednspermicrosecond;
        }

        public static DateTime MeanDate(DateTime time1, DateTime time2)
        {
            // Averages the two tick counts and truncates any half tick. The result has Kind
            // Unspecified whatever the Kind of the inputs.
            return new DateTime((time1.Ticks + time2.Ticks) / 2);
        }

        public static TimeSpan FromMicroSeconds(this double µs_duration)
        {
            if (!(µs_duration >= 0))
            {
                throw new ArgumentOutOfRangeException();
            }
            return TimeSpan.FromTicks(Convert.ToInt64(µs_duration * hundrednspermicrosecond));
        }

        public static TimeSpan FromMilliSeconds(this double milliseconds_duration)
        {
            if (!(milliseconds_duration >= 0))
            {
                throw new ArgumentOutOfRangeException();
            }
            return TimeSpan.FromTicks(Convert.ToInt64(milliseconds_duration * hundrednspermillisecond));
        }


        public static TimeSpan FromSeconds(this double seconds_duration)
        {
            if (!(seconds_duration >= 0))
            {
                throw new ArgumentOutOfRangeException();
            }
            return TimeSpan.FromTicks(Convert.ToInt64(seconds_duration * hundrednspersecond));
        }

        /// <summary>
        /// Math.Round's default rounds midpoints to the even neighbour before the cast to int.
        /// </summary>
        public static int ToMilliSeconds(this double seconds)
        {
            return (int)(Math.Round(seconds * 1000, 0));
        }

        public static int ToMicroSeconds(this double seconds)
        {
            return (int)(Math.Round(seconds * 1000 * 1000, 0));
        }
    }
}
