/*
 * Records the close-out of a master point of sale for one business day. It stores who opened and
 * closed it and when, an incident text, a report preview, a verification code and one balance per
 * payment method. The cash figures it exposes are read through the first cash balance in the set.
 * HasIncident is true when any method's expected and counted end amounts differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Accounting
{
    public class PosCloseOut : Entity<PosCloseOut>
    {
        /// <summary>
        /// Leaves every property unset, including Balances, so HasIncident and the cash properties
        /// need Balances assigned before they are read.
        /// </summary>
        public PosCloseOut()
        {
        }

        public PosCloseOut(PosBase pos, DateTime businessDay, User openerUser, DateTime openDate, User closerUser, DateTime closeDate, string incident, string balanceReportPreview, string verificationCode, IEnumerable<PaymentMethodBalance> balances)
        {
            // Only non-slave points of sale are accepted. Because pos is dereferenced here, a null
            // pos also fails at this line.
            Check.Require(!pos.IsSlave, "Los cierres sólo pueden realizarse en puntos de venta maestros");
            Pos = pos;
            BusinessDay = businessDay;
            OpenerUser = openerUser;
            OpenDate = openDate;
            CloserUser = closerUser;
            CloseDate = closeDate;
            Incident = incident;
            BalanceReportPreview = balanceReportPreview;
            VerificationCode = verificationCode;
            // The balances are copied into a new set, so balances that are equal by value (same
            // method and amounts) collapse into one entry.
            Balances = new HashSet<PaymentMethodBalance>(balances);
        }

        public PosBase Pos { get; internal set; }
        public DateTime BusinessDay { get; internal set; }
        public User OpenerUser { get; internal set; }
        public DateTime OpenDate { get; internal set; }
        public User CloserUser { get; internal set; }
        public DateTime CloseDate { get; internal set; }
        public string Incident { get; internal set; }
        public string BalanceReportPreview { get; internal set; }
        public string VerificationCode { get; internal set; }
        public ISet<PaymentMethodBalance> Balances { get; internal set; }

        private PaymentMethodBalance CashBalance
        {
            get
            {
                // Takes the first balance whose method is cash. If several cash balances exist,
                // which one comes first depends on HashSet order, which is not defined. The assert
                // then requires that at least one cash balance exists.
                PaymentMethodBalance cashBalance = Balances.FirstOrDefault(x => x.IsCash);
                Check.Assert(cashBalance != null, "No existe ningún arqueo de efectivo en este cierre de caja");
                return cashBalance;
            }
        }

        public bool HasIncident
        {
            // Counts discrepancies on every method, not only cash.
            get { return Balances.Any(x => x.HasIncident); }
        }

        public decimal CashInitialAmount
        {
            get { return CashBalance.InitialAmount; }
        }

        public decimal CashExpectedEndAmount
        {
            get { return CashBalance.ExpectedEndAmount; }
        }

        public decimal CashActualEndAmount
        {
            get { return CashBalance.ActualEndAmount; }
        }

        /// <summary>
        /// Counted minus expected for the cash balance. For example, expected 200 and counted 190
        /// gives -10.
        /// </summary>
        public decimal CashDiscrepancyAmount
        {
            get { return CashBalance.DiscrepancyAmount; }
        }

        public override string ToString()
        {
            return String.Format("Cierre de Caja/{0}: TPV {1}, Fecha de Negocio {2:dd/MM/yyyy}", Id, Pos.Name, BusinessDay);
        }
    }
}
