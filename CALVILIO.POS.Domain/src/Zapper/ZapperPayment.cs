/*
 * Records one payment item that Zapper reported: its ids, paid amount, tip, Zapper discount,
 * customer name and vouchers, all fixed at construction. Only Sent has a public setter, so it is
 * the one value that changes afterwards.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Zapper
{
    /// <summary>
    /// A successful payment item that Zapper reported for an operation. Sent tells whether it has
    /// already been reported to the control server.
    /// </summary>
    public class ZapperPayment : Entity<ZapperPayment>
    {
        /// <summary>
        /// Backing list for Vouchers; the constructor fills it once and nothing in this class
        /// changes it later.
        /// </summary>
        private readonly IList<ZapperVoucher> vouchers = new List<ZapperVoucher>();

        /// <summary>
        /// Leaves every value at its default, with an empty Guid and no vouchers; only derived
        /// types can call it.
        /// </summary>
        protected ZapperPayment()
        {
        }

        public ZapperPayment(string zapperId, string paymentId, decimal invoicePaid, decimal tip, decimal zapperDiscount,
            string customerFullName, IEnumerable<ZapperVoucher> vouchers)
        {
            // Each instance gets a fresh Guid, so two payments with the same Zapper ids still have
            // distinct Guids.
            Guid = Guid.NewGuid();
            ZapperId = zapperId;
            PaymentId = paymentId;
            InvoicePaidAmount = invoicePaid;
            TipAmount = tip;
            ZapperDiscountAmount = zapperDiscount;
            CustomerFullName = customerFullName;
            // Local time at which this object was built, not a time supplied by Zapper.
            CreationDate = DateTime.Now;
            // The vouchers are copied into this instance's own list, so later changes to the
            // passed collection do not show here. A null collection throws NullReferenceException.
            foreach (var voucher in vouchers)
            {
                this.vouchers.Add(voucher);
            }
        }

        public virtual Guid Guid { get; protected set; }
        public virtual string ZapperId { get; protected set; }
        public virtual string PaymentId { get; protected set; }
        public virtual decimal InvoicePaidAmount { get; protected set; }
        public virtual decimal TipAmount { get; protected set; }
        public virtual decimal ZapperDiscountAmount { get; protected set; }
        public virtual string CustomerFullName { get; protected set; }
        public virtual DateTime CreationDate { get; protected set; }
        public virtual bool Sent { get; set; }
        public virtual IEnumerable<ZapperVoucher> Vouchers => vouchers;
    }
}
