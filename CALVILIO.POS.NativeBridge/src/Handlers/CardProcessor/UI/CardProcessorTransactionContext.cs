/*
 * Immutable pair of the signed amount and the transaction metadata that TransactionHandler passes
 * to the card processor presenter as its context.
 */
using CALVILIO.POS.Infrastructure.CardProcessor;

namespace CALVILIO.POS.NativeBridge.Handlers.CardProcessor.UI
{
	public class CardProcessorTransactionContext
	{
		public CardProcessorTransactionContext(decimal amount, TransactionMetadata metadata)
		{
			Amount = amount;
			Metadata = metadata;
		}

		public decimal Amount { get; }

		public TransactionMetadata Metadata { get; }
	}
}
