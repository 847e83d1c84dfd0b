using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.System;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    /// Define un horario para un uso determinado (por ejemplo para una carta, para una promoción, para una limitación horaria, ...).
    /// <para>Tiene los siguientes comportamientos.
    /// <list type="bullet">
    /// <item>Se indica una fecha y hora de validez de los datos. Si solo se especifica la fecha de inicio el fin se considera indefinido. Si solo se especifica la fecha de fin el inicio se considera indefinido.</item>
    /// <item>Se indica la hora de comienzo y finalización. Si no se especifica una hora de fin se considera sólo válida a la hora de inicio. Si no se especifica hora de inicio se considera válida todo el día<./item>
    /// <item>Se indica en qué días de la semana hay que aplicar la carta (valor por defecto todos los días de la semana).</item>
    /// </list>
    /// </para>
    /// </summary>
    /// <example>
    /// Ejemplo de uso <code>
    /// var schedule = new Schedule();
    /// var now = DateTime.Now;
    /// Assert.IsTrue(schedule.IsActiveOn(now));
    /// schedule.ValidEveryYearBetween(now.AddDays(1), now.AddDays(2));
    /// Assert.IsFalse(schedule.IsActiveOn(now));
    /// </code>
    /// </example>
    public class Schedule
    {
        /// <summary>
        /// Año de incio y fin cuando se debe interpretar una validez que aplica todos los años por mucho campo con año.
        /// </summary>
        public const int VALID_ALWAYS_YEAR_MARKER = 2000;

        private DateTime fromDate;
        private DateTime toDate;
        private DateTime startTime;
        private DateTime endTime;
        /// <summary>
        /// Always holds all seven DayOfWeek keys from the constructor, so lookups by day never
        /// miss.
        /// </summary>
        private readonly IDictionary<DayOfWeek, bool> days;

        public static Schedule Always()
        {
            return new Schedule();
        }

        /// <summary>
        /// Crea el schedule válido para cualquier momento.
        /// </summary>
        public Schedule()
        {
            // The marker year on both ends means every year from 1 Jan to 31 Dec, and
            // IsValidForAllDates tests exactly these two values.
            FromDate = new DateTime(VALID_ALWAYS_YEAR_MARKER, 1, 1);
            ToDate = new DateTime(VALID_ALWAYS_YEAR_MARKER, 12, 31);

            // Times live on 1900-01-01, so comparing the DateTime values compares only hour and
            // minute.
            StartTime = new DateTime(1900, 1, 1, 0, 0, 0);
            EndTime = new DateTime(1900, 1, 1, 23, 59, 0);
            days = new Dictionary<DayOfWeek, bool>
            {
                { DayOfWeek.Monday, true },
                { DayOfWeek.Tuesday, true },
                { DayOfWeek.Wednesday, true },
                { DayOfWeek.Thursday, true },
                { DayOfWeek.Friday, true },
                { DayOfWeek.Saturday, true },
                { DayOfWeek.Sunday, true }
            };
        }

        /// <summary>
        /// Declara que el schedule es válido todos los días de la semana.
        /// </summary>
        /// <returns></returns>
        public Schedule ValidOnAllWeekDays()
        {
            // Iterates a snapshot of the keys so the loop does not enumerate the dictionary it
            // writes to.
            foreach (DayOfWeek d in days.Keys.ToArray())
            {
                days[d] = true;
            }

            return this;
        }

        /// <summary>
        /// Declara que el schedule es válido los días que se indican.
        /// </summary>
        /// <param name="newDays">Días en los que se debe considerar vaĺido el schedule: deben ser parte de la enumeración <see cref="DayOfWeek"/> </param>
        /// <returns></returns>
        public Schedule ValidOnWeekDays(params DayOfWeek[] newDays)
        {
            foreach (DayOfWeek d in days.Keys.ToArray())
            {
                // Days not listed become false, and a call with no days leaves no active day.
                days[d] = Array.IndexOf(newDays, d) != -1;
            }

            return this;
        }

        /// <summary>
        /// Declara que el schedule es válido para cada año entre la fecha de inicio y la fecha indicada.
        /// </summary>
        public Schedule ValidEveryYearBetween(DateTime fromDate, DateTime toDate)
        {
            // Only month and day are kept. The marker year is a leap year, so 29 Feb is accepted.
            // A from date later than the to date wraps across New Year, e.g. 1 Dec to 31 Jan.
            FromDate = new DateTime(VALID_ALWAYS_YEAR_MARKER, fromDate.Month, fromDate.Day);
            ToDate = new DateTime(VALID_ALWAYS_YEAR_MARKER, toDate.Month, toDate.Day);

            return this;
        }

        /// <summary>
        /// Declara que el schedule es válido en la fecha y año indicado (de forma exacta).
        /// </summary>
        public Schedule ValidBetweenExactDates(DateTime fromDate, DateTime toDate)
        {
            FromDate = fromDate;
            ToDate = toDate;

            return this;
        }

        /// <summary>
        /// Declara que el schedule es válido entre la hora de inicio y fin indicadas.
        /// </summary>
        public Schedule SetTimeInterval(DateTime startTime, DateTime endTime)
        {
            StartTime = startTime;
            EndTime = endTime;
            return this;
        }

        /// <summary>
        /// Determina si dos schedules se solapan.
        /// </summary>
        /// <remarks>
        /// No está soportado que ambos schedules hayan sido configurados para todas las fechas posibles porque lleva a una complejidad enorme en el cálculo.
        /// </remarks>
        public bool OverlapsWith(Schedule other)
        {
            // Overlap compares only weekdays and times and ignores dates, so both schedules must
            // cover every date.
            Check.Require(IsValidForAllDates(this) && IsValidForAllDates(other), "No se pueden calcular solapamientos si hay limitaciones de fecha porque depende de si el año es bisiesto o no");
            IEnumerable<OffsetInterval> intervals = CreateOffsetIntervals();
            IEnumerable<OffsetInterval> otherIntervals = other.CreateOffsetIntervals();
            // False when either schedule has no active day.
            return intervals.Any(x => otherIntervals.Any(y => y.OverlapsWith(x)));
        }

        private bool IsValidForAllDates(Schedule schedule)
        {
            return schedule.FromDate == new DateTime(VALID_ALWAYS_YEAR_MARKER, 1, 1)
                && schedule.ToDate == new DateTime(VALID_ALWAYS_YEAR_MARKER, 12, 31);
        }

        private IEnumerable<OffsetInterval> CreateOffsetIntervals()
        {
            return Days.Where(x => x.Value).Select(x => OffsetInterval.Create(x.Key, startTime.TimeOfDay, endTime.TimeOfDay)).ToArray();
        }

        /// <summary>
        /// Determina si el schedule está vigente en el momento actual.
        /// </summary>
        /// <param name="checkMode">Indica cómo deben interpretarse los bordes de los intervalos.</param>
        public bool IsActive(CheckMode checkMode = CheckMode.LeftClosedInterval)
        {
            return IsActiveOn(SystemTime.Now(), checkMode);
        }

        private bool CheckEnd(CheckMode mode, TimeSpan span)
        {
            // LeftClosedInterval excludes the end minute, so with the default 00:00 to 23:59 the
            // minute 23:59 itself is inactive. ClosedInverval includes it.
            return mode == CheckMode.LeftClosedInterval ? span < endTime.TimeOfDay : span <= endTime.TimeOfDay;
        }

        /// <summary>
        /// Determinar si el schedule está activo en el momento indicado.
        /// </summary>
        public bool IsActiveOn(DateTime now,  CheckMode checkMode = CheckMode.LeftClosedInterval)
        {
            DateTime dateToTest = now.Date;
            // In an overnight window (start after end), a time before the end belongs to the
            // window opened the day before, so date and weekday are checked on the previous day.
            // E.g. with 22:00 to 02:00, Saturday 01:00 is tested as Friday.
            if (startTime > endTime && CheckEnd(checkMode, now.TimeOfDay))
            {
                dateToTest = dateToTest.AddDays(-1);
            }
            return IsValidTime(now.TimeOfDay, checkMode) && IsValidDate(dateToTest) && IsValidDayOfWeek(dateToTest);
        }

        private bool IsValidDayOfWeek(DateTime now)
        {
            return days[now.DayOfWeek];
        }

        private bool IsValidDate(DateTime now)
        {
            DateTime normalizedDate = now;
            // Normalization to the marker year happens only when both ends carry it; otherwise the
            // exact date is compared.
            if(FromDate.Year == VALID_ALWAYS_YEAR_MARKER)
            {
                if(ToDate.Year == VALID_ALWAYS_YEAR_MARKER)
                {
                    normalizedDate = new DateTime(VALID_ALWAYS_YEAR_MARKER, now.Month, now.Day);
                }
            }

            if (fromDate <= toDate)
            {
                return fromDate <= normalizedDate && normalizedDate <= toDate;
            }

            // From after to means the range wraps over the year end, so a date passes if it is on
            // or after from, or on or before to.
            return normalizedDate >= fromDate || normalizedDate <= toDate;
        }

        private bool IsValidTime(TimeSpan time, CheckMode mode)
        {
            if (startTime.TimeOfDay <= endTime.TimeOfDay)
            {
                return startTime.TimeOfDay <= time && CheckEnd(mode, time);
            }
            
            // Overnight range: the time is valid after the start or before the end, on either side
            // of midnight.
            return time >= startTime.TimeOfDay || CheckEnd(mode, time);
        }

        /// <summary>
        /// Intervalo horario.
        /// </summary>
        public class OffsetInterval
        {
            /// <summary>
            /// Offsets are minutes from Sunday 00:00, from 0 to 10079, and an interval is
            /// half-open: [Start, End).
            /// </summary>
            private const int MINUTES_PER_DAY = 1440;
            private const int MINUTES_PER_WEEK = 10080;

            public int Start { get; private set; }

            public int End { get; private set; }

            private OffsetInterval(int start, int end)
            {
                Start = start;
                End = end;
            }

            public static OffsetInterval Create(DayOfWeek day, TimeSpan start, TimeSpan end)
            {
                int s = ToOffset(day, start);
                int e = ToOffset(day, end);

                // An end before the start means the window crosses midnight, so the end moves to
                // the next day and wraps past Saturday to Sunday. E.g. Saturday 22:00 to 02:00
                // gives Start 9960 and End (8760 + 1440) % 10080 = 120.
                if (e < s)
                {
                    e = (e + MINUTES_PER_DAY) % MINUTES_PER_WEEK;
                }

                return new OffsetInterval(s, e);
            }

            public static int ToOffset(DayOfWeek day, TimeSpan time)
            {
                // Sunday is 0 in DayOfWeek, so Monday 08:30 gives 1 * 1440 + 510 = 1950. Seconds
                // are truncated.
                return ((int)day - (int)DayOfWeek.Sunday) * MINUTES_PER_DAY + (int)(time.TotalMinutes);
            }

            public bool OverlapsWith(OffsetInterval other)
            {
                // End is exclusive, so End - 1 is the last minute covered, and intervals that only
                // touch do not overlap.
                return Contains(other.Start) || Contains(other.End - 1) || other.Contains(Start) || other.Contains(End - 1);
            }

            public bool Contains(int offset)
            {
                // Start equal to End gives an empty interval that contains no offset.
                if (Start <= End)
                {
                    return Start <= offset && offset < End;
                }

                // Start after End means the interval wraps past the end of the week.
                return offset >= Start || offset < End;
            }
        }

        /// <summary>
        /// Indica como deben interpretarse los bordes de las fechas y horas en el sistema.
        /// </summary>
        public enum CheckMode
        {
            /// <summary>
            /// El intervalo de la izquierda es cerrado y el de la derecha abierto. Derecha siempre excluye la propia dara, izquierda - depende.
            /// </summary>
            LeftClosedInterval,

            /// <summary>
            /// Ambos iintervalos son cerrados. Derecha y izquierda siempre incluyen la fecha. Equivalente a &lt;= y &gt;=
            /// </summary>
            ClosedInverval
        }

        #region Overridden propertied

        public DateTime StartTime
        {
            get { return startTime; }
            // Keeps only hour and minute; seconds and the date part are dropped.
            set { startTime = new DateTime(1900, 1, 1, value.Hour, value.Minute, 0); }
        }

        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = new DateTime(1900, 1, 1, value.Hour, value.Minute, 0); }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            // The time of day is discarded, so dates compare as whole days.
            set { fromDate = value.Date; }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value.Date; }
        }

        public IDictionary<DayOfWeek, bool> Days
        {
            get { return days; }
        }

        public bool Monday
        {
            get { return days[DayOfWeek.Monday]; }
            set { days[DayOfWeek.Monday] = value; }
        }

        public bool Tuesday
        {
            get { return days[DayOfWeek.Tuesday]; }
            set { days[DayOfWeek.Tuesday] = value; }
        }

        public bool Wednesday
        {
            get { return days[DayOfWeek.Wednesday]; }
            set { days[DayOfWeek.Wednesday] = value; }
        }

        public bool Thursday
        {
            get { return days[DayOfWeek.Thursday]; }
            set { days[DayOfWeek.Thursday] = value; }
        }

        public bool Friday
        {
            get { return days[DayOfWeek.Friday]; }
            set { days[DayOfWeek.Friday] = value; }
        }

        public bool Saturday
        {
            get { return days[DayOfWeek.Saturday]; }
            set { days[DayOfWeek.Saturday] = value; }
        }

        public bool Sunday
        {
            get { return days[DayOfWeek.Sunday]; }
            set { days[DayOfWeek.Sunday] = value; }
        }

        #endregion

        #region Equality implementations
        protected bool Equals(Schedule other)
        {
            return fromDate.Equals(other.fromDate) && toDate.Equals(other.toDate) && startTime.Equals(other.startTime) && endTime.Equals(other.endTime)
            && Monday.Equals(other.Monday) && Tuesday.Equals(other.Tuesday) && Wednesday.Equals(other.Wednesday) && Thursday.Equals(other.Thursday)
            && Friday.Equals(other.Friday) && Saturday.Equals(other.Saturday) && Sunday.Equals(other.Sunday);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so a subclass never equals a base Schedule.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((Schedule) obj);
        }

        public override int GetHashCode()
        {
            // Overflow in the multiplications wraps instead of throwing.
            unchecked
            {
                int hashCode = fromDate.GetHashCode();
                hashCode = (hashCode*397) ^ toDate.GetHashCode();
                hashCode = (hashCode*397) ^ startTime.GetHashCode();
                hashCode = (hashCode*397) ^ endTime.GetHashCode();
                hashCode = (hashCode*397) ^ Monday.GetHashCode();
                hashCode = (hashCode*397) ^ Tuesday.GetHashCode();
                hashCode = (hashCode*397) ^ Wednesday.GetHashCode();
                hashCode = (hashCode*397) ^ Thursday.GetHashCode();
                hashCode = (hashCode*397) ^ Friday.GetHashCode();
                hashCode = (hashCode*397) ^ Saturday.GetHashCode();
                hashCode = (hashCode*397) ^ Sunday.GetHashCode();
                return hashCode;
            }
        }
        #endregion
    }
}
