using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Zapper
{
    /// <summary>
    /// A request to pay a ticket through Zapper: the QR code shown for the ticket's net amount and
    /// the payments received for it, found by the POS reference.
    /// </summary>
    public class ZapperOperation : Entity<ZapperOperation>
    {
        private readonly IList<ZapperPayment> payments = new List<ZapperPayment>();

        protected ZapperOperation()
        {
        }

        public ZapperOperation(Pos pos, Ticket ticket, string merchantId, string siteId, string posReference, string qrCode)
        {
            Check.Require(pos != null, "El TPV no puede ser nulo");
            Check.Require(ticket != null, "El ticket no puede ser nulo");
            Check.Require(!string.IsNullOrEmpty(posReference), "La referencia no puede ser nula o vacía");

            Pos = pos;
            Ticket = ticket;
            MerchantId = merchantId;
            SiteId = siteId;
            PosReference = posReference;
            QrCode = qrCode;
            CreationDate = DateTime.Now;
            InvoiceAmount = ticket.Amount.Net;
        }

        public virtual Pos Pos { get; protected set; }
        public virtual Ticket Ticket { get; protected set; }
        public virtual string MerchantId { get; protected set; }
        public virtual string SiteId { get; protected set; }
        public virtual string PosReference { get; protected set; }
        public virtual string QrCode { get; protected set; }
        public virtual DateTime CreationDate { get; protected set; }
        public virtual decimal InvoiceAmount { get; protected set; }

        public virtual IEnumerable<ZapperPayment> Payments => payments;

        /// <summary>
        /// Adds the payments not yet attached (by payment id), so asking the status again does not
        /// add the same payment twice.
        /// </summary>
        public virtual void AddPayments(IEnumerable<ZapperPayment> newPayments)
        {
            foreach (var payment in newPayments.Where(x => payments.All(p => p.PaymentId != x.PaymentId)))
            {
                payments.Add(payment);
            }
        }

        public virtual void SendAllPayments()
        {
            foreach (var payment in payments)
            {
                payment.Sent = true;
            }
        }
    }
}
