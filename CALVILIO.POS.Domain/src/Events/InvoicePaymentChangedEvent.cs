/*
 * Signals that an invoice's payments changed, carrying the invoice, the closing payments it had
 * before the change, and the creation parameters.
 */
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
	public class InvoicePaymentChangedEvent : DomainEvent
	{
		private readonly Invoice invoice;
		private readonly CreateInvoiceParams @params;
		private readonly DocumentPayment[] originalClosingPayments;

		public InvoicePaymentChangedEvent(Invoice invoice, DocumentPayment[] originalClosingPayments, CreateInvoiceParams @params)
		{
			this.invoice = invoice;
			this.@params = @params;
			this.originalClosingPayments = originalClosingPayments;
		}

		/// <summary>
		/// This property and the two print flags are read from the parameters on each access, so
		/// the parameters must be non-null when they are read.
		/// </summary>
		public PosBase OriginPos
		{
			get { return @params.OriginPos; }
		}

		public Invoice Invoice
		{
			get { return invoice; }
		}

		public bool PrintInvoice
		{
			get { return @params.ShouldBePrinted; }
		}

		public bool PrintGift
		{
			get { return @params.ShouldGiftBePrinted; }
		}

		public DocumentPayment[] OriginalClosingPayments
		{
			get { return originalClosingPayments; }
		}
	}
}
