/*
 * Prints a refund voucher using a template that the factory builds for the given point of sale.
 */
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public class RefundVoucherPrintingService : PrintingServiceBase, IRefundVoucherPrintingService
    {
        private readonly IRefundVoucherTemplateFactory factory;
        public RefundVoucherPrintingService(IDocumentBuilder documentBuilder, IEscPosPrinter printer, IRefundVoucherTemplateFactory factory) : base(documentBuilder, printer)
        {
            this.factory = factory;
        }

        public virtual void Print(PosBase pos, RefundVoucher refundVoucher)
        {
            var printTemplate = factory.Create(pos);
            // The language comes from the created template, the target printer comes from the
            // point of sale's basic invoice options, and the voucher is passed as an unnamed data
            // source.
            PrintFromTemplateContent(printTemplate.BuildContent(), printTemplate.LanguageCode, pos.BasicInvoiceOptions.PrinterName, new DocumentDataSource(refundVoucher));
        }
    }
}
