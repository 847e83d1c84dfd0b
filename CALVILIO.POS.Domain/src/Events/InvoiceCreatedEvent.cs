/*
 * Describes a just-created invoice to its handlers: the invoice, the originating point of sale,
 * and flags for printing the invoice, printing the gift copy and opening the cash drawer. It can
 * also carry the invoice that the new one was derived from. All values are fixed at construction.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    public class InvoiceCreatedEvent : DomainEvent
    {
        private readonly Invoice originalInvoice;
        private readonly Invoice invoice;
        private readonly bool printInvoice;
        private readonly bool openCashDrawer;
        private readonly bool printGift;
        private readonly PosBase originPos;

        public InvoiceCreatedEvent(PosBase originPos, Invoice invoice, bool printInvoice, bool printGift, bool openCashDrawer, Invoice originalInvoice)
        {
            // The precondition allows an original invoice only when the new invoice has the
            // standard type. A null original passes without reading invoice, while a non-null
            // original also requires invoice to be non-null.
            Check.Require(originalInvoice == null || (originalInvoice != null && invoice.Type.IsStandard()), "originalInvoice != null si y solo si invioice.Type = standard");
            this.invoice = invoice;
            this.printInvoice = printInvoice;
            this.openCashDrawer = openCashDrawer;
            this.originalInvoice = originalInvoice;
            this.printGift = printGift;
            this.originPos = originPos;
        }

        public bool PrintInvoice
        {
            get { return printInvoice; }
        }

        public bool PrintGift
        {
            get { return printGift; }
        }

        public bool OpenCashDrawer
        {
            get { return openCashDrawer; }
        }

        public PosBase OriginPos
        {
            get { return originPos; }
        }

        /// <summary>
        /// Read through the invoice on each access, so it reflects the invoice's current user and
        /// needs a non-null invoice.
        /// </summary>
        public User User
        {
            get { return invoice.User; }
        }

        public Invoice Invoice
        {
            get { return invoice; }
        }

        public Invoice OriginalInvoice
        {
            get { return originalInvoice; }
        }
    }
}
