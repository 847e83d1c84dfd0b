/*
 * Prints a gift receipt covering all item lines of an invoice when the invoice is created or its
 * payment changes, if the event asks for it.
 */
using System.Linq;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Factories;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
	public class PrintGiftListener : IDomainEventListener<InvoiceCreatedEvent>, IDomainEventListener<InvoicePaymentChangedEvent>
	{
		private readonly IPrintJobBatchFactory batchFactory;

		public PrintGiftListener(IPrintJobBatchFactory batchFactory)
		{
			this.batchFactory = batchFactory;
		}

		public void Notify(InvoiceCreatedEvent args)
		{
			HandlePrintException(args.Profile, () =>
			{
				if (args.PrintGift)
				{
					batchFactory.CreateForGift(args.OriginPos, args.Invoice, args.Invoice.GetItemsLines().ToArray()).Print();
				}
			});
		}

		public void Notify(InvoicePaymentChangedEvent args)
		{
			HandlePrintException(args.Profile, () =>
			{
				if (args.PrintGift)
				{
					batchFactory.CreateForGift(args.OriginPos, args.Invoice, args.Invoice.GetItemsLines().ToArray()).Print();
				}
			});
		}

		/// <summary>
		/// Integration services never print. Only a PrintException is turned into a
		/// PrinterFailedEvent carrying its message; any other exception propagates.
		/// </summary>
		private static void HandlePrintException(DomainEventProfile profile, System.Action action)
		{
			if (profile == DomainEventProfile.IntegrationServices)
			{
				return;
			}

			try
			{
				action();
			}
			catch (PrintException ex)
			{
				DomainEvents.Raise(new PrinterFailedEvent(ex.Message));
			}
		}
	}
}
