/*
 * Imports sales orders and, when an order asks for it, charges its card payment on a pinpad before
 * saving the order. For each order SaveItem calls ProcessPayments, which picks at most one payment
 * whose method and POS use an enabled card processor. ProcessPayment then runs the charge on a
 * pool thread and blocks until a callback reports the outcome, and the resulting card transaction
 * is stored on the payment before the order is saved. If anything in SaveItem fails after a charge
 * went through, CancelPayments refunds it, retrying while the terminal reports busy. After saving,
 * each series' last number is raised to cover the imported orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using log4net;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.CardProcessor;
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen;
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
	public class SalesOrderImporter<TDocument> : DocumentImporter<TDocument, SalesOrderModel>
	{
		public SalesOrderImporter(
			ILog logger,
			IDocumentValidator<TDocument> validator, 
			IModelReader<TDocument> reader,
			ICustomerRepository customerRepository,
			ITicketFactory ticketFactory,
			ISaleFormatRepository saleFormatRepository,
			IWarehouseRepository warehouseRepository,
			IObjectPersister<ServerSettings> settingsStore,
			IDiscardTicketNotifications discardedTickets,
			ILotRepository lotRepository,
			IProductRepository productRepository,
			ISalesOrderService salesOrderService,
			IMapper<Address, AddressDTO> addressMapper, 
			IMessageFactory messageFactory,
			ICreateDocumentParamsFactory paramsFactory,
			IInvoiceService invoiceService,
			IDeliveryNoteService deliveryNoteService,
			IPurchaseOrderService purchaseOrderService,
			IIncomingDeliveryNoteService incomingDeliveryNoteService,
			IPurchaseInvoiceService purchaseInvoiceService,
			ICountryNameConverter countryNameConverter, 
			ISupplierRepository supplierRepository
			):
			base(
			logger,
			validator,
			reader,
			customerRepository,
			ticketFactory,
			saleFormatRepository,
			warehouseRepository,
			settingsStore,
			discardedTickets,
			lotRepository,
			productRepository,
			salesOrderService,
			addressMapper,
			messageFactory,
			paramsFactory,
			invoiceService,
			deliveryNoteService,
			purchaseOrderService,
			incomingDeliveryNoteService,
			purchaseInvoiceService,
			countryNameConverter,
			supplierRepository
			)
		{
		}

		protected override string ElementName
		{
			get { return "SalesOrders"; }
		}
		
		protected override ImportResult AfterSaveItems(IEnumerable<SalesOrderModel> items, GlobalData global)
		{
			// Raises each series' LastNumber to the highest imported number in that series, never
			// lowers it; e.g. orders numbered 7, 12 and 9 in one series at 10 leave LastNumber at 12.
			items
				.GroupBy(x => x.Serie)
				.Each(group =>
					{
						// Single requires exactly one series with the group's name in the global
						// data and throws otherwise; each series is saved and flushed as soon as
						// it is updated.
						var s = global.Series.Single(x => x.Name == group.Key);
						s.LastNumber = Math.Max(s.LastNumber, group.Max(i => i.Number));
						UnitOfWork.CurrentSession.SaveOrUpdate(s);
						UnitOfWork.CurrentSession.Flush();
					});

			return ImportResult.Valid();
		}

		protected override Func<SalesOrderModel, object> SortExpression
		{
			get { return x => x.Ticket.Date; }
		}

		protected override void SaveItem(SalesOrderModel model, GlobalData global)
		{
			// Declared outside the try so the catch can see whether a charge went through. It
			// stays null when ProcessPayments itself throws, for instance on more than one card
			// payment, and then nothing is refunded.
			PaymentProcessingResult processingPaymentsResult = null;
			try
			{
				processingPaymentsResult = this.ProcessPayments(global, model);
				// A failed charge carries no transaction, so the exception thrown here reaches the
				// catch, skips the refund and is rethrown unchanged.
				if(!processingPaymentsResult.OK)
				{
					throw new InvalidOperationException($"No se ha podido completar el proceso de los pagos del pedido '{model.Serie}-{model.Number}': {processingPaymentsResult.ErrorMessage}");
				}

				this.SaveSalesOrder(model, global, model.AutoPrint, null);
				this.FlushAndEvictAllDocuments();
			}
			catch (Exception ex)
			{
				// Refunds only a charge that this import made: not after a failed or unrequested
				// charge, even when the order came with a card transaction made elsewhere.
				var cancelPaymentsResult = processingPaymentsResult?.Transaction != null ? this.CancelPayments(global, model) : PaymentProcessingResult.Success();
				// When the refund fails, the new exception keeps the original failure as its inner
				// exception; when the refund succeeds or is not needed, the original exception is
				// rethrown as is.
				if(!cancelPaymentsResult.OK)
				{
					throw new InvalidOperationException($"No se han podido devolver los pagos del pedido '{model.Serie}-{model.Number}': {cancelPaymentsResult.ErrorMessage}", ex);
				}
				
				throw;
			}
		}

		protected override string FormatErrorMessage(SalesOrderModel item)
		{
			return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_SALES_ORDER, item.Serie, item.Number);
		}

		private PaymentProcessingResult ProcessPayments(GlobalData global, SalesOrderModel model)
		{
			// The flag must be both present in the document and true; an absent flag means no card
			// charge at all.
			var shouldProcessPayments = model.ProcessPayments.IsPresent && model.ProcessPayments.Value;
			if (!shouldProcessPayments)
			{
				return PaymentProcessingResult.Success();
			}
			
			var validPayments = GetPaymentsToProcess(global, model);
			if (validPayments.Length == 0)
			{
				return PaymentProcessingResult.Success();
			}

			// Only one card payment per order is handled, and two or more raise an error before
			// any charge is attempted. Payments whose method does not use the card processor never
			// count toward this limit.
			if (validPayments.Length > 1)
			{
				throw new ArgumentException(Localize.Text(Res.Msg.MSG_SALES_ORDER_WITH_MORE_THAN_ONE_PAYMENT_TO_PROCESS, model.Serie, model.Number));
			}

			var validPayment = validPayments.Single();
			var processingPaymentResult = ProcessPayment(global, model, validPayment, "PaySalesOrder");
			// Storing the transaction on the payment model is what CancelPayments later searches
			// for, and its XmlDetails are sent with the refund.
			if (processingPaymentResult.OK && processingPaymentResult.Transaction != null)
			{
				validPayment.CardTransaction = XOptionalNullable<CardTransactionModel>.Found(
					"CardTransaction",
					new CardTransactionModel
					{
						TransactionId = processingPaymentResult.Transaction.TransactionId,
						TransactionType = processingPaymentResult.Transaction.TransactionType,
						XmlDetails = processingPaymentResult.Transaction.XmlDetails
					});
			}
			return processingPaymentResult;
		}

		private PaymentProcessingResult CancelPayments(GlobalData global, SalesOrderModel model)
		{
			// SingleOrDefault throws if more than one payment carries a card transaction; if none
			// does, nothing was charged and nothing is refunded.
			var validPayment = model.Ticket.Payments.SingleOrDefault(x => x.CardTransaction.IsPresent);
			if (validPayment == null)
			{
				return PaymentProcessingResult.Success();
			}

			// Retries every five seconds, with no limit on attempts, for as long as the result's
			// message contains "Error: Busy". A success carries an empty message, so it ends the
			// loop at once.
			while (true)
			{
				var result = this.ProcessPayment(global, model, validPayment, "RefundSalesOrder");
				if (!result.ErrorMessage.Contains("Error: Busy"))
				{
					return result;
				}
				System.Threading.Thread.Sleep(TimeSpan.FromSeconds(5));
			}
		}

		private PaymentProcessingResult ProcessPayment(GlobalData global, SalesOrderModel model, PaymentInDocumentModel payment, string transactionType)
		{
			// Only the two transaction types used by this class are accepted.
			Check.Require(transactionType.IsIn("PaySalesOrder", "RefundSalesOrder"), 
				"El tipo de transacción debe " + transactionType + " no es válido.");
			
			var paymentPos = this.GetPos(payment.PosId, global, Localize.Text(Res.Msg.MSG_SALES_ORDER_WITH_INVALID_POS_IN_PAYMENT, payment.PosId, model.Serie, model.Number));
			var modelPrintUser = this.GetUser(model.User.Id, global, Localize.Text(Res.Msg.MSG_SALES_ORDER_WITH_INVALID_USER, model.User.Id, model.Serie, model.Number));

			// Card processor settings come from the settings file of the payment's POS, so each
			// payment is processed with its own POS's configuration.
			var settings = new CardProcessorSettingsStore(new SystemEnvironment());
			settings.Initialize(paymentPos.CardProcessor.SettingsFile.Content);

			var pinpad = new AgoraPayAdyenPinpad(settings, LogManager.GetLogger(typeof(AgoraPayAdyenPinpad)), new AdyenMessageFactory(new SystemEnvironment()));
			// The pinpad reports through callbacks; this event lets the calling thread wait for
			// the first of the success, failure or exception paths to signal.
			var completed = new System.Threading.AutoResetEvent(false);

			bool ok = false;
			var msg = string.Empty;
			CardTransactionDTO transaction = null;

			System.Threading.ThreadPool.QueueUserWorkItem(_ =>
			{
				try
				{
					var xmlDetails = payment.CardTransaction.IsPresent
						? payment.CardTransaction.Value.XmlDetails
						: string.Empty;

					// Requests the payment amount plus the tip, so a 20.00 payment with a 2.50 tip
					// asks for 22.50. The metadata names the POS and the user as Id-Name and, for
					// a refund, carries the XML details of the earlier charge. Retries are
					// declined, the request is never cancelled and progress reports are ignored.
					var request = new TransactionRequest(payment.Amount + payment.TipAmount, new TransactionMetadata(transactionType, $"{paymentPos.Id}-{paymentPos.Name}", $"{modelPrintUser.Id}-{modelPrintUser.Name}", xmlDetails))
						.AskToRetryWith(x => false)
						.IsCancelledWhen(() => false)
						.ReportWith(x => { })
						.OnTransactionFailure(failure =>
							{
								ok = false;
								msg = failure;
								completed.Set();
							})
						.OnTransactionSuccess(dto =>
							{
								transaction = dto;
								ok = true;
								completed.Set();
							});
					
					if (transactionType == "PaySalesOrder")
					{
						pinpad.ProcessSale(request);
					}
					else
					{
						pinpad.ProcessRefund(request);
					}
				}
				catch (Exception e)
				{
					// An exception from the pinpad call is logged and turned into a failure result
					// carrying its message, and it still signals the waiting thread.
					this.logger.Error($"No se ha podido procesar la operación {transactionType} para el pedido {model.Serie}-{model.Number}.", e);
					ok = false;
					msg = e.Message;
					completed.Set();
				}
			});

			// Blocks with no timeout; ok, msg and transaction are read only after a signal.
			completed.WaitOne();
			return !ok ? PaymentProcessingResult.Failure(msg) : PaymentProcessingResult.Success(transaction);
		}

		private PaymentInDocumentModel[] GetPaymentsToProcess(GlobalData global, SalesOrderModel model)
		{
			// The && short-circuits, so POS lookups run only for payments whose method uses a card
			// processor. A payment qualifies only if that POS's processor is enabled and its
			// settings file is an AgoraPay one.
			return model.Ticket.Payments.Where(p => 
				this.GetPaymentMethod(p.MethodId, global, Localize.Text(Res.Msg.MSG_SALES_ORDER_WITH_INVALID_PAYMENT_METHOD, p.MethodId, model.Serie, model.Number)).UseCardProcessor &&
				this.GetPos(p.PosId, global, Localize.Text(Res.Msg.MSG_SALES_ORDER_WITH_INVALID_POS_IN_PAYMENT, p.PosId, model.Serie, model.Number)).CardProcessor.Enabled &&
				this.GetPos(p.PosId, global, Localize.Text(Res.Msg.MSG_SALES_ORDER_WITH_INVALID_POS_IN_PAYMENT, p.PosId, model.Serie, model.Number)).CardProcessor.SettingsFile.IsAgoraPay()
				).ToArray();
		}

		/// <summary>
		/// Success always has an empty ErrorMessage, which CancelPayments relies on when it
		/// searches the message. Failure never has a transaction, which stops SaveItem from
		/// refunding a charge that did not happen.
		/// </summary>
		private class PaymentProcessingResult
		{
			public static PaymentProcessingResult Success(CardTransactionDTO transaction = null)
			{
				return new PaymentProcessingResult
				{
					OK = true,
					ErrorMessage = string.Empty,
					Transaction = transaction
				};
			}

			public static PaymentProcessingResult Failure(string error)
			{
				return new PaymentProcessingResult
				{
					OK = false,
					ErrorMessage = error,
					Transaction = null
				};
			}

			public bool OK { get; private set; }

			public string ErrorMessage { get; private set; }

			public CardTransactionDTO Transaction { get; private set; }
		}
	}
}
