/*
 * Bundles what closing the business day needs: the user, per-payment-method counted balances with
 * at least one cash entry, a required verification code and an optional report preview. Forced and
 * WithIncident modify the same instance and return it, so they can be chained after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class CloseDayParams
    {
        /// <summary>
        /// user is not checked and may be null; balance.Any enumerates the sequence here, so a
        /// deferred query passed in runs again whenever Balance is enumerated later.
        /// </summary>
        public CloseDayParams(User user, IEnumerable<PaymentMethodBalance> balance, string verificationCode, string balanceReportPreview)
        {
            CALVILIO.Common.DBC.Check.Require(!String.IsNullOrEmpty(verificationCode), "No se puede cerrer el día sin indicar un código de verificación");
            CALVILIO.Common.DBC.Check.Require(balance != null && balance.Any(x=>x.IsCash),"No se puede cerrar el día sin incluir al menos el arqueo de efectivo");

            this.User = user;
            this.Balance = balance;
            this.BalanceReportPreview = balanceReportPreview;
            this.Incident = "";
            this.IsForced = false;
            this.VerificationCode = verificationCode;
        }

        public User User { get; private set; }
        public string BalanceReportPreview { get; set; }
        public string Incident { get; private set; }
        public bool IsForced { get; private set; }
        public string VerificationCode { get; private set; }
        public IEnumerable<PaymentMethodBalance> Balance { get; private set; }

        public CloseDayParams Forced()
        {
            this.IsForced = true;
            return this;
        }

        /// <summary>
        /// A null incident is stored as an empty string, so Incident is never null; the constructor
        /// also starts it empty.
        /// </summary>
        public CloseDayParams WithIncident(string incident)
        {
            this.Incident = incident ?? String.Empty;
            return this;
        }

        protected bool Equals(CloseDayParams other)
        {
            // Balance is compared with the sequence object's own Equals, not element by element,
            // so two separate collections with equal entries match only if that type's Equals says
            // so.
            return Equals(this.User, other.User) && string.Equals(this.BalanceReportPreview, other.BalanceReportPreview) && string.Equals(this.Incident, other.Incident) && this.IsForced.Equals(other.IsForced) && string.Equals(this.VerificationCode, other.VerificationCode) && Equals(this.Balance, other.Balance);
        }

        public override bool Equals(object obj)
        {
            if (null == obj)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((CloseDayParams)obj);
        }

        public override int GetHashCode()
        {
            // The hash covers the same six values; because Forced, WithIncident and the public
            // BalanceReportPreview setter change its inputs, an instance's hash changes after
            // those calls.
            return (((((this.User != null ? this.User.GetHashCode() : 0) * 397 ^ (this.BalanceReportPreview != null ? this.BalanceReportPreview.GetHashCode() : 0)) * 397 ^ (this.Incident != null ? this.Incident.GetHashCode() : 0)) * 397 ^ this.IsForced.GetHashCode()) * 397 ^ (this.VerificationCode != null ? this.VerificationCode.GetHashCode() : 0)) * 397 ^ (this.Balance != null ? this.Balance.GetHashCode() : 0);
        }
    }
}
