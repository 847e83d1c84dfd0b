/*
 * Prints sales orders, invoices and delivery notes when their creation events ask for it, and
 * prints the invoice again after a payment change. Only the payment-change handler skips printing
 * for the integration-services profile. Print failures are raised as PrinterFailedEvent.
 */
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Factories;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
	public class PrintTicketListener : IDomainEventListener<InvoiceCreatedEvent>, IDomainEventListener<DeliveryNoteCreatedEvent>, IDomainEventListener<InvoicePaymentChangedEvent>, IDomainEventListener<SalesOrderCreatedEvent>
	{
		private readonly IPrintJobBatchFactory jobFactory;

		public PrintTicketListener(IPrintJobBatchFactory jobFactory)
		{
			this.jobFactory = jobFactory;
		}

		public void Notify(SalesOrderCreatedEvent args)
		{
			HandlePrintException(() =>
			{
				if (args.PrintOrder)
				{
					jobFactory.Create(args.OriginPos, args.SalesOrder, null).Print();
				}
			});
		}

		public void Notify(InvoiceCreatedEvent args)
		{
			HandlePrintException(()=>
			{
				if (args.PrintInvoice)
				{
					jobFactory.Create(args.OriginPos, args.Invoice, false).Print();
				}
			});
		}

		public void Notify(DeliveryNoteCreatedEvent args)
		{
			HandlePrintException(()=>
			{
				if (args.PrintDeliveryNote)
				{
					jobFactory.Create(args.OriginPos, args.DeliveryNote, null).Print();
				}
			});
		}

		public void Notify(InvoicePaymentChangedEvent args)
		{
			// The print flag is checked first; the profile check then runs inside the overload
			// that takes the profile.
			if (args.PrintInvoice)
			{
				HandlePrintException(args.Profile, () => jobFactory.Create(args.OriginPos, args.Invoice, true).Print());
			}
		}

		/// <summary>
		/// Only a PrintException is caught and turned into a PrinterFailedEvent with its message;
		/// other exceptions propagate to the caller.
		/// </summary>
		private static void HandlePrintException(System.Action action)
		{
			try
			{
				action();
			}
			catch (PrintException ex)
			{
				DomainEvents.Raise(new PrinterFailedEvent(ex.Message));
			}
		}

		/// <summary>
		/// Adds the integration-services skip on top of the plain handler.
		/// </summary>
		private static void HandlePrintException(DomainEventProfile profile, System.Action action)
		{
			if (profile == DomainEventProfile.IntegrationServices)
			{
				return;
			}

			HandlePrintException(action);
		}
	}
}
