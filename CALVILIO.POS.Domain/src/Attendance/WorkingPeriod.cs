/*
 * Tracks one user's working period for a business day as a clock-in and an optional clock-out.
 * ClockIn builds the period with its entry clocking, hands it to an optional save callback, and
 * then raises the clocked-in event. ClockOut checks that the period is still open, that the
 * terminal is in the same workplace as the entry, and that the exit is not earlier than the entry,
 * then stores the exit and raises the clocked-out event. Update overwrites every field directly
 * and raises no event. Worked hours are derived from the two clockings.
 */
using System;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Attendance
{
    public class WorkingPeriod : Entity<WorkingPeriod>
    {
        private readonly Guid globalId;
        private DateTime businessDay;
        private User user;
        private Clocking @in;
        private Clocking @out;

        private WorkingPeriod()
        {
        }

        /// <summary>
        /// The business day must have no time part (midnight), and each new period gets a fresh
        /// GUID.
        /// </summary>
        private WorkingPeriod(DateTime businessDay, User user, PosBase pos, DateTime when)
        {
            Check.Require(businessDay == businessDay.Date, "La fecha de negocio debería estar truncada");
            Check.Require(user != null, "El usuario no puede ser nulo");
            Check.Require(pos != null, "El TPV no puede ser nulo");

            this.businessDay = businessDay;
            this.user = user;
            this.globalId = Guid.NewGuid();
            @in = new Clocking(pos, when);
        }

        /// <summary>
        /// The save callback, when given, runs before the clocked-in event is raised.
        /// </summary>
        public static WorkingPeriod ClockIn(DateTime businessDay, User user, PosBase pos, DateTime when, Action<WorkingPeriod> save = null)
        {
            var workingPeriod = new WorkingPeriod(businessDay, user, pos, when);

            if (save != null)
            {
                save(workingPeriod);
            }

            DomainEvents.Raise(new WorkingPeriodClockedInEvent(workingPeriod));

            return workingPeriod;
        }

        public void ClockOut(PosBase pos, DateTime when)
        {
            Check.Require(@in != null, "No se puede salir sin entrar");
            Check.Require(pos != null, "El TPV no puede ser nulo");
            // Workplaces are compared with static Equals, so an exit recorded on a different
            // terminal in the same workplace is accepted.
            Check.Require(Equals(pos.Workplace, @in.Pos.Workplace), "No se puede salir en un local distinto al que se entró");
            // A period can be closed only once. Update is the only way to replace an existing
            // exit.
            Check.Require(!Completed, "No se puede salir dos veces");

            AssertClockOutIsValid(when);

            @out = new Clocking(pos, when);

            DomainEvents.Raise(new WorkingPeriodClockedOutEvent(this));
        }

        /// <summary>
        /// Throws only when the exit is strictly earlier than the entry. Equal times pass and give
        /// zero worked hours.
        /// </summary>
        private void AssertClockOutIsValid(DateTime when)
        {
            if (@in.When > when)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CLOKING_IN_DATE_BIGGER_THAN_CLOCKIN_OUT_DATE, user.Name, @in.When, when));
            }
        }

        /// <summary>
        /// No workplace check and no events here. The entry is assigned before the exit is
        /// validated, so a new exit is checked against the new entry.
        /// </summary>
        public void Update(DateTime businessDay, User user, Clocking clockIn, Maybe<Clocking> clockOut)
        {
            Check.Require(businessDay == businessDay.Date, "La fecha de negocio debería estar truncada");
            Check.Require(user != null, "El usuario no puede ser nulo");
            Check.Require(clockIn != null, "El fichaje de entrada no puede ser nulo");

            this.businessDay = businessDay;
            this.user = user;
            @in = clockIn;

            clockOut.Match(() =>
            {
                // An empty exit reopens the period, so Completed becomes false and WorkedHours
                // null.
                @out = null;
            }, co =>
            {
                AssertClockOutIsValid(co.When);

                @out = co;
            });
        }

        public DateTime BusinessDay => businessDay;
        public User User => user;
        /// <summary>
        /// The workplace is that of the entry terminal.
        /// </summary>
        public Workplace Workplace => @in.Pos.Workplace;
        public Clocking In => @in;
        public Maybe<Clocking> Out => @out.ToMaybe();
        public bool Completed => @out != null;
        /// <summary>
        /// Returns null while open. For example, entry at 09:00 and exit at 17:30 gives 8.5; the
        /// double from TimeSpan is converted to decimal.
        /// </summary>
        public decimal? WorkedHours
        {
            get
            {
                if (!Completed)
                {
                    return null;
                }

                return (decimal?)(@out.When - @in.When).TotalHours;
            }
        }

        public override string ToString()
        {
            return $"Periodo de Trabajo/{Id}: {BusinessDay:dd/MM/yyyy} - {User.Name} @ {Workplace.Name}";
        }
    }
}
