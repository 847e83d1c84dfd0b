/*
 * Reprints the coupons belonging to an invoice on the requesting terminal's coupon printer, then
 * records one audit event. The invoice is loaded by id, and the reprint data factory turns it into
 * coupon print data. Every item is printed on the terminal's coupon printer, and the audit text
 * lists the same items through Details.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Server.Services.Audit;
using static CALVILIO.POS.Bus.Security.DTOs.AuditEventType;
using static CALVILIO.POS.Common.Localization.Res.Msg;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class PrintCouponsForInvoiceHandler : AutoCommitMessageHandler<PrintCouponsForInvoiceRequest>
    {
        readonly IInvoiceRepository invoiceRepository;
        readonly IReprintCouponPrintDataFactory printDataFactory;
        readonly ICouponPrintingService printingService;
        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;

        public PrintCouponsForInvoiceHandler(
            IReprintCouponPrintDataFactory printDataFactory,
            IInvoiceRepository invoiceRepository,
            ICouponPrintingService printingService,
            IPosRepository posRepository,
            IAuditEventDAO auditory)
        {
            this.printDataFactory = printDataFactory;
            this.invoiceRepository = invoiceRepository;
            this.printingService = printingService;
            this.posRepository = posRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(PrintCouponsForInvoiceRequest request)
        {
            var invoice = invoiceRepository.FindById(request.InvoiceId);

            // If the invoice yields no coupons to reprint, nothing is printed, but the reprint is
            // still audited.
            var printData = printDataFactory.CreateCouponsToReprintFrom(invoice);

            // The coupon printer comes from the sender's terminal; PosId.Value throws
            // InvalidOperationException when the sender has no terminal id.
            var pos = posRepository.FindById(request.Sender.PosId.Value);
            printData.Each(pd => printingService.PrintCoupon(pd, pos.CouponPrinter));

            // Registered only after every print call has returned; an exception from printing
            // skips it.
            auditory.Register(Event(Coupon_Print, request).Text(MSG_COUPONS_REPRINTED, Details(printData)));

            return new PrintCouponsForInvoiceResponse();
        }
    }
}
