/*
 * Records one clock event: the POS terminal where it happened and the moment. Instances are
 * immutable, and two clockings at the same terminal and instant compare equal and hash alike.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Attendance
{
    public class Clocking
    {
        private readonly PosBase pos;
        private readonly DateTime when;

        /// <summary>
        /// Leaves both fields at their defaults.
        /// </summary>
        [UsedImplicitly]
        private Clocking()
        {
        }

        public Clocking(PosBase pos, DateTime when)
        {
            // Every clocking built through this constructor has a terminal, so Equals and
            // GetHashCode can call into pos directly.
            Check.Require(pos != null, "El TPV no puede ser nulo");

            this.pos = pos;
            this.when = when;
        }

        public PosBase Pos => pos;

        public DateTime When => when;

        protected bool Equals(Clocking other)
        {
            // Terminal equality is delegated to PosBase. DateTime equality compares ticks only, so
            // two times that differ only in Kind match.
            return pos.Equals(other.pos) && when.Equals(other.when);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((Clocking)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (pos.GetHashCode() * 397) ^ when.GetHashCode();
            }
        }
    }
}
