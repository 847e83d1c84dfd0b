/*
 * Represents one cash movement into or out of a point of sale. The public constructor fixes every
 * value, and Register applies the amount to the POS and then raises a domain event.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Accounting
{
    public class CashTransaction : Entity<CashTransaction>
    {
        private readonly PosBase pos;
        private readonly User user;

        protected CashTransaction()
        {}

        public CashTransaction(DateTime businessDay, DateTime date, String provider, String description, Decimal amount, User user, PosBase master)
        {
            // Rejects a slave POS, because the movement must be tied to a master POS, which later
            // receives the amount in Register.
            CALVILIO.Common.DBC.Check.Ensure(!master.IsSlave,"Un movimiento de caja siempre va ligado a un TPV maestro");
            this.businessDay = businessDay;
            this.date = date;
            this.provider = provider;
            this.description = description;
            this.amount = amount;
            this.user = user;
            this.pos = master;
        }

        private readonly String provider;
        private readonly DateTime businessDay;
        private readonly DateTime date;
        private readonly Decimal amount;
        private readonly String description;

        public DateTime BusinessDay  => businessDay;


        public DateTime Date => date;


        public String Description => description;


        public String Provider => provider;


        public Decimal Amount => amount;


        public User User => user;


        public PosBase Pos => pos;


        /// <summary>
        /// A zero amount counts as an input, matching how BalanceReport.AddTransactions splits
        /// entries.
        /// </summary>
        public Boolean IsInput => Amount >= 0;

        public void Register()
        {
            // The amount is applied to the POS before the event is raised, so handlers run only
            // after the POS has been updated.
            pos.ApplyCashTransaction(this.amount);
            DomainEvents.Raise(new CashTransactionRegisteredEvent(this));                       
        }

        public override string ToString()
        {
            return String.Format("Movimiento de Caja/{0}: {1}", this.Id, this.Description);
        }
    }
}
