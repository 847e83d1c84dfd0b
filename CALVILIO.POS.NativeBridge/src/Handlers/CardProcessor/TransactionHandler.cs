/*
 * Serves a bridge HTTP request for a card payment or refund. The request fields are packed into a
 * TransactionMetadata and a CardProcessorTransactionContext and handed to the card processor
 * presenter. The presenter's Result is then flattened into a Response.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.NativeBridge.Handlers.CardProcessor.UI;
using CALVILIO.POS.Infrastructure.CardProcessor;

namespace CALVILIO.POS.NativeBridge.Handlers.CardProcessor
{
	[UIHandler(true)]
	public class TransactionHandler : BridgeHttpHandler<TransactionHandler.Request, TransactionHandler.Response>
	{
		private readonly ICardProcessorTransactionPresenter cardProcessorPresenter;

		public TransactionHandler(ICardProcessorTransactionPresenter cardProcessorPresenter)
		{
			this.cardProcessorPresenter = cardProcessorPresenter;
		}

		protected override Response ProcessRequest(Request request)
		{
			TransactionMetadata metadata = new TransactionMetadata(request.TransactionType, request.PosReference
				, request.UserReference, request.RelatedTransactionXmlDetails);

			Result<CardTransactionDTO> result = cardProcessorPresenter
				.Run(new CardProcessorTransactionContext(request.Amount, metadata));

			// When the result is not completed, Ok is false, TransactionId and XmlDetails are
			// empty strings, and TransactionType is PinpadTransactionType.Unknown; Value is read
			// only on completion.
			return new Response
			{
				Ok = result.IsCompleted,
				TransactionId = result.IsCompleted ? result.Value.TransactionId : "",
				XmlDetails = result.IsCompleted ? result.Value.XmlDetails : "",
				TransactionType = result.IsCompleted ? (int)result.Value.TransactionType : (int)PinpadTransactionType.Unknown
			};
		}

		public class Request
		{
			/// <summary>
			/// The sign selects the operation in the presenter: a positive amount is a sale, a
			/// negative one a refund, and zero completes without touching the pinpad.
			/// </summary>
			public decimal Amount { get; set; }

			public string PosReference { get; set; }

			public string UserReference { get; set; }

			public string TransactionType { get; set; }

			public string RelatedTransactionXmlDetails { get; set; }
		}

		public class Response
		{
			public bool Ok { get; set; }

			public string TransactionId { get; set; }

			public string XmlDetails { get; set; }

			public int TransactionType { get; set; }
		}
	}
}
