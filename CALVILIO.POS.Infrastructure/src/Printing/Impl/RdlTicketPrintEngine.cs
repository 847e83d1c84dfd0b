/*
 * Turns an RdlPrintJob into a local report and either prints it or returns a preview of it. Both
 * paths go through CreatePrintDocument, which builds the report from the template's header, body
 * and footer, localizes it for the job's language, sets the parameters from CreateParameters, adds
 * two data sources and picks the paper size. CreateParameters flattens DocumentPrintData into
 * named string parameters, with fixed numbered slots for payments and taxes that the report layout
 * reads. When delivery notes exist and their details are not to be shown, the line source is left
 * empty and the delivery-note summary source is filled instead, and a flag parameter tells the
 * report which one to show.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Localization;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    public class RdlTicketPrintEngine : ITicketPrintEngine<RdlPrintJob>
    {
        /// <summary>
        /// Yields a per-call localizer for the job's language; it is disposed once the parameter
        /// list is built.
        /// </summary>
        private readonly ILocalizerFactory localizerFactory;
        /// <summary>
        /// Applied to the report definition itself, as opposed to the parameter texts translated
        /// through localizerFactory.
        /// </summary>
        private readonly IReportLocalizer reportLocalizer;

        public RdlTicketPrintEngine(ILocalizerFactory localizerFactory, IReportLocalizer reportLocalizer)
        {
            this.reportLocalizer = reportLocalizer;
            this.localizerFactory = localizerFactory;
        }

        /// <summary>
        /// Builds the document and hands it to the overridable Print(ReportPrintDocument).
        /// </summary>
        public virtual void Print(RdlPrintJob job)
        {
            var document = CreatePrintDocument(job);
            Print(document);
        }

        public PrintPreview GetPrintPreview(RdlPrintJob job)
        {
            // Runs before CreatePrintDocument because the parameters, including ExtraInformation,
            // are read from this same data object.
            job.Data.HideExtraInformation();
            var document = CreatePrintDocument(job);
            // Only an explicit Pdf preview type yields a PDF; every other type falls back to
            // base64 page images.
            if (job.PrintPreviewType == RdlPrintPreviewType.Pdf)
            {
                return new PdfPrintPreview(document.GetPreviewAsPdf());
            }

            return new RdlPrintPreview(document.GetPreviewAsBase64Images());
        }

        /// <summary>
        /// Overridable so a subclass can change how the built document is sent; the default starts
        /// background printing.
        /// </summary>
        protected virtual void Print(ReportPrintDocument document)
        {
            document.StartBackgroundPrinting();
        }

        private ReportPrintDocument CreatePrintDocument(RdlPrintJob job)
        {
            var report = new LocalReportBuilder(job.Template.Header.Content,
                                                job.Template.Body.Content,
                                                job.Template.Footer.Content)
                .LocalizeUsing(reportLocalizer, job.LanguageCode)
                .Build();

            // True only when details are hidden and at least one delivery note exists. For
            // example, details hidden with 2 notes gives an empty line source and 2 summary rows,
            // while details hidden with 0 notes still prints the full lines. CreateParameters
            // recomputes the same condition for ShowDeliveryNoteSummaryLines, so the two must stay
            // in step.
            var notPrintFullInvoice = !job.Data.ShowDeliveryNoteDetailsInInvoice && job.Data.DeliveryNotes.Length > 0;
            report.SetParameters(CreateParameters(job.Data, job.LanguageCode));
            // Document lines come first, followed by any card-transaction comment lines, each
            // wrapped in DocumentLineSource so all rows share one type.
            report.DataSources.Add(new ReportDataSource("DocumentLine", notPrintFullInvoice ? Enumerable.Empty<DocumentLineSource>() : job.Data.Lines.Select(x => new DocumentLineSource(x)).Concat(CreateCardTransactionData(job.Data.CardTransactionData).Select(x => new DocumentLineSource(x)))));
            // Gets an empty array in the full-invoice case so the report always finds the data
            // source it names.
            report.DataSources.Add(new ReportDataSource("DeliveryNoteSummaryLine", notPrintFullInvoice ? job.Data.DeliveryNotes : new DeliveryNoteSummaryLinePrintData[0]));

            // Every paper type other than A4 maps to A5.
            PaperKind paperKind = job.Template.Body.PaperType == RdlPaperType.A4 ? PaperKind.A4 : PaperKind.A5;
            return new ReportPrintDocument(job.PrinterName, report, paperKind);
        }

        /// <summary>
        /// Returns nothing for null or empty input. Otherwise it returns two blank comment lines as
        /// spacing, then one line with the text after removing each &lt;...&gt; tag and collapsing
        /// every run of CR/LF into a single CRLF. For example, "&lt;b&gt;OK&lt;/b&gt;\n\nAUTH 1"
        /// becomes "OK\r\nAUTH 1". The non-greedy pattern removes each tag separately, and since
        /// "." does not match a newline, a tag split across lines is left in place.
        /// </summary>
        public static IEnumerable<CommentLinePrintData> CreateCardTransactionData(string cardTransactionData)
        {
            if (string.IsNullOrEmpty(cardTransactionData))
            {
                return new CommentLinePrintData[0];
            }

            return new[]
            {
                new CommentLinePrintData(""),
                new CommentLinePrintData(""),
                new CommentLinePrintData(Regex.Replace(
                    Regex.Replace(cardTransactionData, "<.*?>", string.Empty), "[\r\n]+", "\r\n"))
            };
        }

        private IEnumerable<ReportParameter> CreateParameters(DocumentPrintData data, string language)
        {
            // Every Translate call happens inside this block, and the list is fully built before
            // it is returned, so disposing the localizer afterwards is fine.
            using (var localizer = localizerFactory.GetLocalizer(language))
            {
                var @params = new List<ReportParameter>();
                @params.Add(new ReportParameter("Currency", Currency.Symbol));
                @params.Add(new ReportParameter("FullSerialNumber", data.FullSerialNumber));
                @params.Add(new ReportParameter("Date", data.Date));
                @params.Add(new ReportParameter("Location", GetLocationDescription(data)));
                // A missing POS name prints as "---" rather than blank.
                @params.Add(new ReportParameter("PosName", data.PosName ?? "---"));
                @params.Add(new ReportParameter("UserName", data.UserName));
                // Without a customer, the name and CIF show the translated unassigned text, while
                // the address and phone fields below stay empty.
                @params.Add(new ReportParameter("CustomerFiscalName", 
                    data.HasCustomer ? GetFullName(data.Customer) : localizer.Translate(Res.Doc.RDL_UNASSIGNED_VALUE.Key)));
                @params.Add(new ReportParameter("CustomerCif", data.HasCustomer ? data.Customer.Cif : localizer.Translate(Res.Doc.RDL_UNASSIGNED_VALUE.Key)));
                @params.Add(new ReportParameter("CustomerStreet", data.HasCustomer ? data.Address.Street : ""));
                @params.Add(new ReportParameter("CustomerCity", data.HasCustomer ? data.Address.City : ""));
                @params.Add(new ReportParameter("CustomerRegion", data.HasCustomer ? data.Address.Region : ""));
                @params.Add(new ReportParameter("CustomerZipCode", data.HasCustomer ? data.Address.ZipCode : ""));
                @params.Add(new ReportParameter("CustomerPhone", data.HasCustomer ? data.CustomerPhone : ""));
                @params.Add(new ReportParameter("PaidAmount", data.PaidAmount.ToCurrencyAndSymbolString()));
                @params.Add(new ReportParameter("ChangeAmount", data.ChangeAmount.ToCurrencyAndSymbolString()));
                @params.Add(new ReportParameter("TotalGross", data.Amount.Gross.ToCurrencyAndSymbolString()));
                @params.Add(new ReportParameter("TotalTax", data.Amount.Tax.ToCurrencyAndSymbolString()));
                @params.Add(new ReportParameter("TotalSurcharge", data.Amount.Surcharge.ToCurrencyAndSymbolString()));
                @params.Add(new ReportParameter("TotalNet", data.Amount.Net.ToCurrencyAndSymbolString()));
                @params.Add(new ReportParameter("ExtraInformation", data.ExtraInformation));
                // Boolean flags are passed as their ToString form, "True" or "False".
                @params.Add(new ReportParameter("ShowFreeLines", data.ShowFreeLines.ToString()));
                @params.Add(new ReportParameter("ApplySurcharge", data.ApplySurcharge.ToString()));
                @params.Add(new ReportParameter("ShowTableCompanions", (data.ShowTableCompanions && data.HasTableCompanions).ToString()));
                @params.Add(new ReportParameter("AmountPerTableCompanion", data.AmountPerTableCompanion.ToCurrencyAndSymbolString()));
                @params.Add(new ReportParameter("TableCompanions", data.TableCompanions.ToString()));
                @params.Add(new ReportParameter("HasBeenPaid", data.HasBeenPaid.ToString()));
                @params.Add(new ReportParameter("RDL_TAX_AMOUNT", localizer.Translate(Res.Doc.RDL_TAX_AMOUNT.Key)));
                @params.Add(new ReportParameter("RDL_SURCHARGE_RATE_XS", localizer.Translate(Res.Doc.RDL_SURCHARGE_RATE_XS.Key)));
                @params.Add(new ReportParameter("RDL_DISCOUNT_S", localizer.Translate(Res.Doc.RDL_DISCOUNT_S.Key)));
                @params.Add(new ReportParameter("RDL_TOTAL", localizer.Translate(Res.Doc.RDL_TOTAL.Key)));
                @params.Add(new ReportParameter("RDL_SURCHARGE_S", localizer.Translate(Res.Doc.RDL_SURCHARGE_S.Key)));
                // A non-empty custom free-line text overrides the translated default label.
                @params.Add(new ReportParameter("RDL_FREE_LINE", string.IsNullOrEmpty(data.ShowFreeLinesText) ? localizer.Translate(Res.Doc.RDL_FREE_LINE.Key) : data.ShowFreeLinesText));
                @params.Add(new ReportParameter("RDL_TAX_RATE", localizer.Translate(Res.Doc.RDL_TAX_RATE.Key)));
                @params.Add(new ReportParameter("RDL_DISCOUNT_S", localizer.Translate(Res.Doc.RDL_DISCOUNT_S.Key)));
                @params.Add(new ReportParameter("HasCustomer", data.HasCustomer.ToString()));
                // With a delivery date, Notes becomes the translated delivery-date text passed
                // through F with the date and the notes. HasNotes below is then true even when the
                // notes themselves are empty.
                @params.Add(new ReportParameter("Notes", data.HasDeliveryDate ? localizer.Translate(Res.Doc.RDL_DELIVERY_DATE.Key).F(data.DeliveryDate.Value, data.Notes) : data.Notes));
                @params.Add(new ReportParameter("HasNotes", (data.HasNotes || data.HasDeliveryDate).ToString()));
                @params.Add(new ReportParameter("DocumentType", data.DocumentType));
                @params.Add(new ReportParameter("TrainingHeader", data.IsForTraining ? localizer.Translate(Res.Doc.RDL_INVALID_DOCUMENT.Key) : ""));
                @params.Add(new ReportParameter("IdTicketBAI", data.TicketBAIData.IdTicketBAI));
                @params.Add(new ReportParameter("QrTicketBAI", data.TicketBAIData.QRAsBase64));
                @params.Add(new ReportParameter("QrVerifactu", data.VerifactuData.QRAsBase64));
                @params.Add(new ReportParameter("VerifactuHeader", data.VerifactuData.VerifactuHeader));
                @params.Add(new ReportParameter("QrAutoInvoice", data.CreateInvoiceData.QRAsBase64));
                // Inverted, because the report parameter expresses hiding rather than showing.
                @params.Add(new ReportParameter("HidePrices", (!data.ShowPriceInformation).ToString()));
                @params.Add(new ReportParameter("ShowDocumentLocation", data.ShowDocumentLocation.ToString()));

                // Same condition as in CreatePrintDocument; it decides which section the report
                // shows.
                var notPrintFullInvoice = !data.ShowDeliveryNoteDetailsInInvoice && data.DeliveryNotes.Length > 0;
                @params.Add(new ReportParameter("ShowDeliveryNoteSummaryLines", notPrintFullInvoice.ToString()));

                // Starts with the translated label and the net total. When PendingAmount is above
                // zero, two spaces, the pending label and the pending amount are appended; at zero
                // or below only the total is shown.
                var totalAndPendingLine = string.Format("{0} {1}",
                                                        localizer.Translate(Res.Doc.RDL_TOTAL_AMOUNT_INCLUDING_TAXES.Key),
                                                        data.Amount.Net.ToCurrencyAndSymbolString());

                if (data.PendingAmount > 0)
                {
                    totalAndPendingLine += string.Format("  {0} {1}",
                                                         localizer.Translate(Res.Doc.RDL_TOTAL_PENDING_AMOUNT.Key),
                                                         data.PendingAmount.ToCurrencyAndSymbolString());
                }

                @params.Add(new ReportParameter("TotalAndPendingLine", totalAndPendingLine));
                
                // Payment and tax slots are appended last and always fill slots 0 to 4, even when
                // empty.
                AddPaymentsParameters(@params, data);
                AddTaxesParameters(@params, data);

                return @params;
            }
        }

        /// <summary>
        /// Returns "FiscalName (BusinessName)" when a business name exists, else the fiscal name
        /// alone; fiscal "A" with business "B" gives "A (B)".
        /// </summary>
        private string GetFullName(BuyerCustomer customer)
        {
            var result = new StringBuilder(customer.FiscalName);
            if (!string.IsNullOrEmpty(customer.BusinessName))
            {
                result.Append($" ({customer.BusinessName})");
            }

            return result.ToString();
        }

        /// <summary>
        /// Empty when the location is hidden. Otherwise it returns the location description,
        /// followed by " / " and the price-list name when ShowPriceList is set.
        /// </summary>
        private string GetLocationDescription(DocumentPrintData data)
        {
            if (!data.ShowDocumentLocation)
            {
                return string.Empty;
            }
            var description = data.LocationDescription;
            if (data.ShowPriceList)
            {
                description += string.Format(" / {0}", data.PriceList.Name);
            }

            return description;
        }

        /// <summary>
        /// Merges non-zero payments by description, keeping the order in which each description
        /// first appears. Each group sums Amount and TipAmount and concatenates the extra
        /// information. Only the summed Amount is printed, formatted with the "c" format of the
        /// current culture.
        /// </summary>
        private static void AddPaymentsParameters(ICollection<ReportParameter> @params, DocumentPrintData ticket)
        {
            var payments = ticket.NonZeroPayments.ToArray()
                .GroupBy(x => x.Description)
                .Select(group =>
                        new PaymentPrintData(group.Key,
                                             group.Sum(p => p.Amount),
                                             group.Sum(p => p.TipAmount),
                                             group.SelectMany(x => x.ExtraInformation).ToArray()))
                .ToArray();

            // With five or fewer groups, each takes its own slot and the rest of slots 0 to 4 are
            // blanked. With more, slots 0 to 3 take the first four groups and slot 4 holds the
            // rest. For example, 7 groups put groups 5 to 7 summed into Payment4Amount.
            if (payments.Length <= 5)
            {
                for (var i = 0; i < payments.Length; i++)
                {
                    AddPayment(@params, payments, i);
                }

                for (var i = payments.Length; i < 5; i++)
                {
                    @params.Add(new ReportParameter(string.Format("Payment{0}Method", i), ""));
                    @params.Add(new ReportParameter(string.Format("Payment{0}Amount", i), ""));
                }
            }
            else
            {
                for (var i = 0; i < 4; i++)
                {
                    AddPayment(@params, payments, i);
                }

                // This label comes from Localize.Text, not from the job-language localizer used in
                // CreateParameters.
                @params.Add(new ReportParameter("Payment4Method", Localize.Text(Res.Doc.RDL_OTHER_PAYMENTS)));
                @params.Add(new ReportParameter("Payment4Amount", payments.Skip(4).Sum(x => x.Amount).ToString("c")));
            }
        }

        private static void AddPayment(ICollection<ReportParameter> @params, PaymentPrintData[] payments, int index)
        {
            var payment = payments[index];
            // Produces "Description info1/info2". TrimEnd drops trailing slashes, and with no
            // extra information the text ends in a single space.
            var description = string.Format("{0} {1}", payment.Description, string.Join("/", payment.ExtraInformation).TrimEnd('/'));
            @params.Add(new ReportParameter(string.Format("Payment{0}Method", index), description));
            @params.Add(new ReportParameter(string.Format("Payment{0}Amount", index), payment.Amount.ToString("c")));
        }

        /// <summary>
        /// Writes seven parameters per non-zero tax at index i, with percentages given to three
        /// decimals plus "%", so 21 becomes "21.000%" with the culture's separator. Slots up to
        /// index 4 are then padded with empty strings. With more than five taxes, every one is
        /// written and no padding is added.
        /// </summary>
        private static void AddTaxesParameters(ICollection<ReportParameter> @params, DocumentPrintData ticket)
        {
            for (var i = 0; i < ticket.Amount.NonZeroTaxes.Count; i++)
            {
                @params.Add(new ReportParameter(string.Format("Vat{0}Percentage", i), ticket.Amount.NonZeroTaxes[i].VatPercentage.ToString("F3") + "%"));
                @params.Add(new ReportParameter(string.Format("Vat{0}Gross", i), ticket.Amount.NonZeroTaxes[i].Gross.ToCurrencyAndSymbolString()));
                @params.Add(new ReportParameter(string.Format("Vat{0}Tax", i), ticket.Amount.NonZeroTaxes[i].Tax.ToCurrencyAndSymbolString()));
                @params.Add(new ReportParameter(string.Format("Surcharge{0}Percentage", i), ticket.Amount.NonZeroTaxes[i].SurchargePercentage.ToString("F3") + "%"));
                @params.Add(new ReportParameter(string.Format("Surcharge{0}", i), ticket.Amount.NonZeroTaxes[i].Surcharge.ToCurrencyAndSymbolString()));
                @params.Add(new ReportParameter(string.Format("Vat{0}Net", i), ticket.Amount.NonZeroTaxes[i].Net.ToCurrencyAndSymbolString()));
                @params.Add(new ReportParameter(string.Format("Vat{0}Code", i), ticket.Amount.NonZeroTaxes[i].VatCode));
            }

            for (var i = ticket.Amount.NonZeroTaxes.Count; i < 5; i++)
            {
                @params.Add(new ReportParameter(string.Format("Vat{0}Percentage", i), ""));
                @params.Add(new ReportParameter(string.Format("Vat{0}Gross", i), ""));
                @params.Add(new ReportParameter(string.Format("Vat{0}Tax", i), ""));
                @params.Add(new ReportParameter(string.Format("Surcharge{0}Percentage", i), ""));
                @params.Add(new ReportParameter(string.Format("Surcharge{0}", i), ""));
                @params.Add(new ReportParameter(string.Format("Vat{0}Net", i), ""));
                @params.Add(new ReportParameter(string.Format("Vat{0}Code", i), ""));
            }
        }

        /// <summary>
        /// Wraps any DocumentLinePrintData, including the card-transaction comment lines, and
        /// forwards every overridden property to it. This gives each row of the DocumentLine source
        /// the same concrete type, whichever subclass it came from.
        /// </summary>
        private class DocumentLineSource : DocumentLinePrintData
        {
            private readonly DocumentLinePrintData line;
            
            public DocumentLineSource(DocumentLinePrintData line)
            {
                this.line = line;
            }

            public override bool IsComment => line.IsComment;

            public override string ProductDescription => line.ProductDescription;

            public override string[] Features => line.Features;

            public override string UnitPrice => line.UnitPrice;

            public override string UnitPriceNoSymbol => line.UnitPriceNoSymbol;

            public override decimal Quantity => line.Quantity;

            public override Domain.Ordering.SoldProduct Product => line.Product;

            public override string TotalAmount => line.TotalAmount;

            public override string TotalAmountNoSymbol => line.TotalAmountNoSymbol;

            public override IList<AddinPrintData> Addins => line.Addins;

            public override bool HasCashDiscount => line.HasCashDiscount;

            public override string CashDiscountDescription => line.CashDiscountDescription;

            public override string CashDiscountValue => line.CashDiscountValue;

            public override bool HasDiscountPercentage => line.HasDiscountPercentage;

            public override decimal DiscountPercentage => line.DiscountPercentage;

            public override decimal DiscountPercentageInCash => line.DiscountPercentageInCash;

            public override bool IsFree => line.IsFree;

            public override string AddinsDescription => line.AddinsDescription;

            public override string OfferOrDiscountCode => line.OfferOrDiscountCode;

            public override bool HasOfferOrDiscount => line.HasOfferOrDiscount;

            public override bool ShowVatCode => line.ShowVatCode;
        }
    }
}
