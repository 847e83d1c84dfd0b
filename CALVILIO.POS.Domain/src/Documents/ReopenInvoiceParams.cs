/*
 * A fluent builder that gathers what reopening an invoice needs and turns it into
 * CreateRefundParams for a refund of the original invoice. The constructor takes the pos, user,
 * business day and serie origin. It fills every optional collaborator with a no-op delegate or a
 * Null object, so callers set only the ones they need. The exception is the ticket factory, which
 * has no default. Each setter rejects null and returns the same instance for chaining.
 */
using System;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Services.Impl;

namespace CALVILIO.POS.Domain.Documents
{
	public class ReopenInvoiceParams
	{
		private readonly PosBase pos;
		private readonly User user;
		private readonly DateTime businessDay;

		private Action<Invoice> saveInvoice;
		private Action<Invoice> submitLoyaltyInfo;
		private Action<Invoice> submitToDocumenExternalInfoService;
		/// <summary>
		/// Left null unless CreateNewTicketUsing is called, so CreateNewTicket can return null. It
		/// is also not passed on to the refund parameters.
		/// </summary>
		private Func<Ticket> createTicket;
		private ICostPriceProvider costPriceProvider;
		private Func<Invoice, TicketBAIData> createTicketBAIData;
		private Func<Invoice, VerifactuData> createVerifactuData;
		private readonly SerieOrigin serieOrigin;

		/// <summary>
		/// Only pos and user are checked; businessDay and serieOrigin are stored as given.
		/// </summary>
		public ReopenInvoiceParams(SerieOrigin serieOrigin, PosBase pos, User user, DateTime businessDay)
		{
			Check.Require(pos != null, "El TPV no puede ser nulo");
			Check.Require(user != null, "El usuario no puede ser nulo");
			this.pos = pos;
			this.user = user;
			this.businessDay = businessDay;
			this.serieOrigin = serieOrigin;
			// These defaults let CreateRefundParams run even if no setter was called: saving,
			// loyalty and external submission do nothing, and TicketBAI and Verifactu data come
			// back as their Null values.
			this.costPriceProvider = CostPriceProvider.Null;
			this.saveInvoice = invoice => { };
			this.submitLoyaltyInfo = x => { };
			this.createTicketBAIData = x => TicketBAIData.Null;
			this.createVerifactuData = x => VerifactuData.Null;
			this.submitToDocumenExternalInfoService = x => { };
		}

		public PosBase Pos
		{
			get { return pos; }
		}

		public User User
		{
			get { return user; }
		}

		public Func<Ticket> CreateNewTicket
		{
			get { return this.createTicket; }
		}

		/// <summary>
		/// The delegate set here becomes the refund's SaveUsing callback in CreateRefundParams.
		/// </summary>
		public ReopenInvoiceParams SaveRefundUsing(Action<Invoice> saveInvoice)
		{
			Check.Require(saveInvoice != null, "El delegado para guardar la factura no puede ser nulo");
			this.saveInvoice = saveInvoice;
			return this;
		}

		public ReopenInvoiceParams SubmitLoyaltyInfoUsing(Action<Invoice> submitLoyaltyInfo)
		{
			Check.Require(submitLoyaltyInfo != null, "El delegado para enviar la información de fidelización no puede ser nulo");
			this.submitLoyaltyInfo = submitLoyaltyInfo;
			return this;
		}
		
		public ReopenInvoiceParams SubmitToDocumenExternalInfoServiceUsing(Action<Invoice> submitToDocumenExternalInfoService)
		{
			Check.Require(submitToDocumenExternalInfoService != null, "El delegado para enviar a servicios externos no puede ser nulo");
			this.submitToDocumenExternalInfoService = submitToDocumenExternalInfoService;
			return this;
		}

		public ReopenInvoiceParams CalculateCostPricesWith(ICostPriceProvider costPriceProvider)
		{
			Check.Require(costPriceProvider != null, "El proveedor de precios de coste no puede ser nulo");
			this.costPriceProvider = costPriceProvider;
			return this;
		}

		public ReopenInvoiceParams CreateNewTicketUsing(Func<Ticket> createTicket)
		{
			Check.Require(createTicket != null, "El delegado para crear el ticket no puede ser nulo");
			this.createTicket = createTicket;
			return this;
		}

		public ReopenInvoiceParams CreateTicketBaiDataUsing(Func<Invoice, TicketBAIData> createTicketBAIData)
		{
			Check.Require(createTicketBAIData != null, "El delegado para crear los datos de TicketBAI no puede ser nulo");
			this.createTicketBAIData = createTicketBAIData;
			return this;
		}

		public ReopenInvoiceParams CreateVerifactuDataUsing(Func<Invoice, VerifactuData> createVerifactuData)
		{
			Check.Require(createVerifactuData != null, "El delegado para crear los datos de Verifactu no puede ser nulo");
			this.createVerifactuData = createVerifactuData;
			return this;
		}

		/// <summary>
		/// Requires that no closing payment carries a card transaction other than
		/// CardTransaction.Null, and that the invoice content type is DeliveryNotes. A failure on
		/// either stops the method before any refund data is built.
		/// </summary>
		public CreateRefundParams CreateRefundParams(Invoice originalInvoice)
		{
			Check.Require(originalInvoice != null, "La factura original no puede ser nula");
			Check.Require(originalInvoice.ClosingPayments.All(x => object.Equals(x.CardTransaction, CardTransaction.Null)), "No se pueden reabrir facturas cuyos pagos finales incluyen pagos con tarjeta y pasarela.");
			Check.Require(originalInvoice.ContentType == InvoiceContentType.DeliveryNotes, "No se pueden reabrir facturas de varios albaranes. Además, si se hiciera, habría que pasar al CreateRefundParams la función para enviar albaranes a un sistema externo");

			// Each closing payment becomes a negative collect amount with the same pos, method and
			// extra information. For example, paid 50, change 7.5 and tip 2 gives amount -42.5 and
			// tip -2. The Select is lazy, so ClosingPayments is read only when the result is
			// enumerated.
			var refundAmounts = originalInvoice.ClosingPayments.Select(x => new CollectAmount(x.Pos, x.Method, -(x.PaidAmount - x.ChangeAmount), -x.TipAmount, x.ExtraInformation, null));
			// The refund serie depends on whether the original invoice type is basic and whether
			// the user is a trainee.
			var refundSerie = this.pos.GetSerieProvider(serieOrigin).GetRefundSerie(originalInvoice.Type.IsBasic(), this.user.IsTrainee);
			// The refund links to the original invoice and is marked as coming from a reopen. It
			// keeps prepayments, skips printing and reuses the original customer as buyer.
			return new CreateRefundParams(refundSerie.DocumentType, refundSerie.GenerateSerialNumber, this.pos, this.user, this.businessDay, refundAmounts)
				.RelatesTo(originalInvoice)
				.SaveUsing(saveInvoice)
				.SubmitLoyaltyInfoUsing(submitLoyaltyInfo)
				.SubmitToDocumenExternalInfoServiceUsing(submitToDocumenExternalInfoService)
				.CalculateCostPricesWith(costPriceProvider)
				.CreateTicketBAIDataUsing(this.createTicketBAIData)
				.CreateVerifactuDataUsing(this.createVerifactuData)
				.SetRefundSource(RefundSource.Reopen)
				.SetKeepPrepayments(true)
				.RequestPrint(false)
				.SetBuyerCustomer(originalInvoice.Customer);
		}
	}
}
