/*
 * Supplies a delivery note's data to the shared document printing base. The constructor stores the
 * note and the card data, then builds the lines and payments once; later reads reuse those arrays,
 * while most other members read the note or Parameters on each access. Lines come from the note's
 * ticket, with prices included unless Parameters hides them. If the note has a related delivery
 * note, a reference to it is appended after a blank line. Major groups, tips, delivery summaries
 * and the delivery date are switched off or left empty here.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Domain.Printing.Data
{
    public class DeliveryNotePrintData : DocumentPrintData
    {
        private readonly DeliveryNote note;
        private readonly DocumentLinePrintData[] lines;
        private readonly PaymentPrintData[] payments;
        private readonly string cardTransactionData;

        public DeliveryNotePrintData(DeliveryNote note, PrintTemplate printTemplate,
                                     bool isForTraining, Func<CALVILIO.POS.Domain.Ordering.TicketLine,int> getLineOrder,
                                     Func<BuyerCustomer, string> getCustomerPhone,
                                     IEnumerable<CALVILIO.POS.Domain.Catalogue.SaleFormatPrintDetail> printDetails,
                                     string cardTransactionData, QRPrintData documentGlobalIdData)
            : base(printTemplate, isForTraining, getLineOrder, getCustomerPhone, printDetails, documentGlobalIdData)
        {
            this.note                = note;
            this.cardTransactionData = cardTransactionData;
            // BuildLines reads note, so note must be assigned before this call.
            lines                    = BuildLines();
            // Built once here; HasBeenPaid and ShowPendingAmount both test this array, so a note
            // with no payments reports false for both.
            payments                 = CreatePayments(note.Payments.ToArray(), note.CreationDate);
        }

        private DocumentLinePrintData[] BuildLines()
        {
            var lineList = CreateTicketLines(note.Ticket, !Parameters.HidePrices, note.CustomerDocumentNumber).ToList();
            // Without a related note the list holds only the ticket lines; with one, a blank
            // separator line follows, then the reference lines built from the related note's
            // serial number, business day and creation date.
            if (note.RelatedDeliveryNote != null)
            {
                lineList.Add(CreateEmptyLine());
                lineList.AddRange(CreateReferencedDocument(note.RelatedDeliveryNote.SerialNumber, note.RelatedDeliveryNote.BusinessDay, note.RelatedDeliveryNote.CreationDate));
            }

            return lineList.ToArray();
        }

        public override int Id => note.Id;

        public override string DocumentType => Localize.Text(LanguageCode, Res.Msg.MSG_DELIVERY_NOTE_PRINT_DESCRIPTION);

        public override string PreparationNumber => FormatPreparationNumber(note.Ticket);

        public override BarcodeEncoder.EntityType BarcodeIdType => BarcodeEncoder.EntityType.DocumentNumber;

        public override Address Address => note.DeliveryAddress;

        protected override string GetUserName()
        {
            return note.User.Name;
        }

        public override SerialNumber SerialNumber => note.SerialNumber;

        public override string PosName => note.Pos.Name;

        public override BuyerCustomer Customer => note.Customer;

        public override bool HasBeenPaid => payments.Any();

        protected override DocumentLinePrintData[] GetLines()
        {
            return lines;
        }

        /// <summary>
        /// Builds a new wrapper over the note's amount on each read; whether VAT codes appear
        /// follows Parameters.ShowVatCode.
        /// </summary>
        public override AmountPrintData Amount => new AmountPrintData(note.Amount, Parameters.ShowVatCode);

        public override PaymentPrintData[] Payments => payments;

        public override DateTime BusinessDay => note.BusinessDay;

        public override int? TableCompanions => note.Ticket.TableCompanions;

        public override bool ApplySurcharge => note.ApplySurcharge;

        public override bool ShowPriceList => true;

        public override decimal TotalPrePaidAmount => note.Ticket.Payments.Amount;

        public override bool ShowPendingAmount => payments.Any();

        public override DateTime? DeliveryDate => null;

        public override string CardTransactionData => cardTransactionData;

        public override string LoyaltyInfoData => string.Empty;

        public override DocumentExternalInfo DocumentExternalInfo => note.ExternalInfo;

        public override MajorGroupInTicketPrintData[] MajorGroups => new MajorGroupInTicketPrintData[0];

        public override PriceList PriceList => note.Ticket.PriceList;


        /// <summary>
        /// With ShowTicketId on, ticket id 42, serie A and number 7 print as 42/A-7; otherwise they
        /// print as A-7.
        /// </summary>
        public override string FullSerialNumber => Parameters.ShowTicketId ? $"{note.Ticket.Id}/{note.SerialNumber.SerieName}-{note.SerialNumber.Number}"
                                                                           : $"{note.SerialNumber.SerieName}-{note.SerialNumber.Number}";

        /// <summary>
        /// Both this sum and PaidAmount use the payments GetLastPayments returns for the note and
        /// its creation date, not the payments array built in the constructor.
        /// </summary>
        public override decimal ChangeAmount => GetLastPayments(note.Payments, note.CreationDate).Sum(x => x.ChangeAmount);

        public override decimal PaidAmount => GetLastPayments(note.Payments, note.CreationDate).Sum(x => x.PaidAmount);

        /// <summary>
        /// Internal notes print only the business day, in the current culture's short date pattern;
        /// other notes print the creation date through FormatDateTime.
        /// </summary>
        public override string Date => note.IsInternal ? note.BusinessDay.ToString("d") : FormatDateTime(note.CreationDate);

        /// <summary>
        /// VAT detail, like table companions, is suppressed whenever prices are hidden, whatever
        /// its own setting.
        /// </summary>
        public override bool ShowVatDetail => Parameters.ShowVatDetail && !Parameters.HidePrices;

        /// <summary>
        /// Empty unless ShowDocumentLocation is on; otherwise it gives the sale centre name and the
        /// location name joined by a slash.
        /// </summary>
        public override string LocationDescription => ShowDocumentLocation ? $"{note.Ticket.Location.SaleCenterName}/{note.Ticket.Location.SaleLocationName}" : "";

        /// <summary>
        /// Needs both the setting and an actual preparation number on the ticket.
        /// </summary>
        public override bool ShowPreparationOrderId => Parameters.ShowPreparationOrderId && note.Ticket.PreparationNumber.HasValue;

        public override bool ShowFreeLines => Parameters.ShowFreeLines;
        public override string ShowFreeLinesText => Parameters.ShowFreeLinesText;

        public override bool ShowMajorGroups => false;

        public override bool ShowTableCompanions => Parameters.ShowTableCompanions && !Parameters.HidePrices;

        public override bool ShowTicketId => Parameters.ShowTicketId;

        public override bool ShowDocumentLocation => Parameters.ShowDocumentLocation;

        public override bool ShowTicketLineNotes => Parameters.ShowTicketLineNotes;

        public override bool ShowTicketNotPaid => false;

        public override string Notes => note.Notes;

        public override bool ShowMenuLines => Parameters.ShowMenuLines;

        public override bool ShowPriceInformation => !Parameters.HidePrices;

        public override decimal PendingAmount => note.Ticket.PendingAmount;

        public override DeliveryNoteSummaryLinePrintData[] DeliveryNotes => Array.Empty<DeliveryNoteSummaryLinePrintData>();

        public override bool ShowSuggestedTip => false;

        public override bool ShowFixedTip => false;

        public override FixedTipPrintData FixedTip => null;

        public override SuggestedTipPrintData[] SuggestedTips => Array.Empty<SuggestedTipPrintData>();

        public override void Printed()
        {
            note.Printed();
        }


        /// <summary>
        /// Any print count above zero on the note marks this print as a copy.
        /// </summary>
        protected override bool IsCopy()
        {
            return note.PrintCount > 0;
        }
    }
}
