/*
 * Adapts a sales order to the document print model. The constructor stores the order, the major
 * groups and the card transaction text, then builds the printable lines and payments once through
 * the base class helpers. Most other members read the order live on every access. The show and
 * hide flags combine the template's Parameters with fixed answers for this document type, so
 * hidden prices also hide table companions, VAT detail and line prices. Printed forwards to the
 * order, and IsCopy reports a copy once the order's print count is above zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static CALVILIO.POS.Common.BarcodeEncoder;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Printing.Data
{
	public class SalesOrderPrintData : DocumentPrintData
	{
		private readonly SalesOrder order;
		private readonly DocumentLinePrintData[] lines;
		private readonly PaymentPrintData[] payments;
		private readonly MajorGroupInTicketPrintData[] majorGroups;
		private readonly string cardTransactionData;

		public SalesOrderPrintData(
			SalesOrder order,
			PrintTemplate printTemplate,
			bool isForTraining,
			MajorGroupInTicketPrintData[] majorGroups,
			Func<TicketLine, int> getLineOrder,
			Func<BuyerCustomer, string> getCustomerPhone,
			IEnumerable<SaleFormatPrintDetail> printDetails,
			string cardTransactionData,
			QRPrintData documentGlobalIdData)
			: base(printTemplate, isForTraining, getLineOrder, getCustomerPhone, printDetails, documentGlobalIdData)
		{
			this.order = order;
			this.majorGroups = majorGroups;
			this.cardTransactionData = cardTransactionData;

			// This runs after the base constructor, which is what makes Parameters usable here.
			// Lines get prices only when the template does not hide them. Because the lines are
			// cached, later edits to the ticket do not show in Lines, while Amount and
			// PendingAmount still read the current ticket.
			lines = CreateTicketLines(order.Ticket, !Parameters.HidePrices, order.CustomerDocumentNumber);
			// Payments are copied to an array here, while ChangeAmount and PaidAmount recompute
			// from the order's live payment collection on each read.
			payments = CreatePayments(order.Payments.ToArray(), order.Date);
		}

		#region DocumentPrintData overrides

		public override int Id { get { return order.Id; } }
		/// <summary>
		/// Standard orders print only the localized sales order caption; any other type adds a
		/// slash and the type's localized description in upper case.
		/// </summary>
		public override string DocumentType { get { return Localize.Text(LanguageCode, Res.Msg.MSG_SALES_ORDER_DESCRIPTION) + ((order.Type == SalesOrderType.Standard) ? string.Empty : "/" + order.Type.GetDescription(LanguageCode).ToUpper()); } }

		public override string PreparationNumber { get { return FormatPreparationNumber(order.Ticket); } }

		public override EntityType BarcodeIdType { get { return EntityType.SalesOrder; } }

		protected override string GetUserName() { return order.User.Name; }

		public override Address Address { get { return order.DeliveryAddress; } }
		public override SerialNumber SerialNumber { get { return order.SerialNumber; } }
		public override string PosName { get { return order.Pos.Name; } }
		public override BuyerCustomer Customer { get { return order.Customer; } }
		protected override DocumentLinePrintData[] GetLines() { return lines; }
		public override PaymentPrintData[] Payments { get { return payments; } }
		public override DateTime BusinessDay { get { return order.BusinessDay; } }
		public override int? TableCompanions { get { return order.TableCompanions; } }
		public override bool ApplySurcharge { get { return order.ApplySurcharge; } }
		public override bool ShowPriceList { get { return true; } }
		public override decimal TotalPrePaidAmount { get { return order.PrepaidAmount; } }
		public override bool ShowPendingAmount { get { return true; } }
		public override DateTime? DeliveryDate { get { return order.DeliveryDate; } }
		public override string CardTransactionData { get { return cardTransactionData; } }

		public override string LoyaltyInfoData { get { return string.Empty; } }

		public override DocumentExternalInfo DocumentExternalInfo { get { return order.ExternalInfo; } }

		public override MajorGroupInTicketPrintData[] MajorGroups { get { return majorGroups; } }

		public override PriceList PriceList { get { return order.Ticket.PriceList; } }

		public override decimal ChangeAmount { get { return GetLastPayments(order.Payments, order.Date).Sum(x => x.ChangeAmount); } }
		public override decimal PaidAmount { get { return GetLastPayments(order.Payments, order.Date).Sum(x => x.PaidAmount); } }
		public override AmountPrintData Amount { get { return new AmountPrintData(order.Ticket.Amount, Parameters.ShowVatCode); } }
		public override string Date { get { return FormatDateTime(order.Date); } }

		public override string LocationDescription
		{
			get
			{
				if (!ShowDocumentLocation)
					return "";

				// Example: sale center Terrace and location Table 4 give Terrace/Table 4, and an
				// empty string is returned whenever the location flag is off.
				return string.Format("{0}/{1}", order.Ticket.Location.SaleCenterName, order.Ticket.Location.SaleLocationName);
			}
		}

		/// <summary>
		/// Needs both the template flag and an assigned preparation number, so an order without one
		/// never shows the preparation id.
		/// </summary>
		public override bool ShowPreparationOrderId { get { return Parameters.ShowPreparationOrderId && order.Ticket.PreparationNumber.HasValue; } }
		public override bool ShowFreeLines { get { return Parameters.ShowFreeLines; } }
		public override string ShowFreeLinesText { get { return Parameters.ShowFreeLinesText; } }

		public override string FullSerialNumber
		{
			get
			{
				// Example: ticket 57, series A and number 12 print as 57/A-12 when ticket ids are
				// shown and as A-12 otherwise.
				return Parameters.ShowTicketId
					? $"{order.Ticket.Id}/{order.SerialNumber.SerieName}-{order.SerialNumber.Number}"
					: $"{order.SerialNumber.SerieName}-{order.SerialNumber.Number}";
			}
		}

		/// <summary>
		/// This is always false here, even though major groups are passed in and exposed through
		/// MajorGroups.
		/// </summary>
		public override bool ShowMajorGroups { get { return false; } }
		public override bool ShowTableCompanions { get { return Parameters.ShowTableCompanions && !Parameters.HidePrices; } }
		public override bool ShowTicketId { get { return Parameters.ShowTicketId; } }
		public override bool ShowDocumentLocation { get { return Parameters.ShowDocumentLocation; } }
		public override bool ShowTicketLineNotes { get { return Parameters.ShowTicketLineNotes; } }
		/// <summary>
		/// ShowTicketNotPaid stays false and HasBeenPaid below is always true, so the not-paid
		/// notice is never requested for a sales order, while PendingAmount still comes from the
		/// ticket.
		/// </summary>
		public override bool ShowTicketNotPaid { get { return false; } }
		public override bool ShowVatDetail { get { return Parameters.ShowVatDetail && !Parameters.HidePrices; } }
		public override string Notes { get { return order.Notes; } }
		public override bool HasBeenPaid { get { return true; } }
		public override bool ShowMenuLines { get { return Parameters.ShowMenuLines; } }
		public override bool ShowPriceInformation { get { return !Parameters.HidePrices; } }
		public override decimal PendingAmount { get { return order.Ticket.PendingAmount; } }
		public override DeliveryNoteSummaryLinePrintData[] DeliveryNotes { get { return new DeliveryNoteSummaryLinePrintData[0]; } }

		public override bool ShowSuggestedTip { get { return false; } }
		public override bool ShowFixedTip { get { return false; } }

		public override FixedTipPrintData FixedTip { get { return null; } }
		public override SuggestedTipPrintData[] SuggestedTips { get { return Array.Empty<SuggestedTipPrintData>(); } }

		public override void Printed()
		{
			// Forwards the print notification to the order; whether this raises PrintCount, and so
			// turns later prints into copies, is decided inside SalesOrder.
			order.Printed();
		}

		protected override bool IsCopy()
		{
			// A print count of zero means the first print; any recorded earlier print makes this
			// output a copy.
			return order.PrintCount > 0;
		}

		#endregion
    }
}
