/*
 * Reprints the coupons tied to a delivery note on the coupon printer of the requesting terminal,
 * then audits the reprint. The note is loaded by id, and the reprint data factory derives the
 * coupon print data from it. Each item goes to the printing service in turn. Afterwards one audit
 * event summarising all items is registered.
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
    public class PrintCouponsForDeliveryNoteHandler : AutoCommitMessageHandler<PrintCouponsForDeliveryNoteRequest>
    {
        readonly IDeliveryNoteRepository deliveryNoteRepository;
        readonly IReprintCouponPrintDataFactory printDataFactory;
        readonly ICouponPrintingService printingService;
        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;

        public PrintCouponsForDeliveryNoteHandler(IDeliveryNoteRepository deliveryNoteRepository, IReprintCouponPrintDataFactory printDataFactory, ICouponPrintingService printingService, IPosRepository posRepository, IAuditEventDAO auditory)
        {
            this.deliveryNoteRepository = deliveryNoteRepository;
            this.printDataFactory = printDataFactory;
            this.printingService = printingService;
            this.posRepository = posRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(PrintCouponsForDeliveryNoteRequest request)
        {
            var deliveryNote = deliveryNoteRepository.FindById(request.DeliveryNoteId);

            // An empty result prints nothing, but the audit event below is still registered.
            var printData = printDataFactory.CreateCouponsToReprintFrom(deliveryNote);

            var pos = posRepository.FindById(request.Sender.PosId.Value);
            // An exception thrown while printing leaves the audit registration below undone.
            printData.Each(pd => printingService.PrintCoupon(pd, pos.CouponPrinter));

            // Details builds the event text from the same printData sequence that was sent to the
            // printer.
            auditory.Register(Event(Coupon_Print, request).Text(MSG_COUPONS_REPRINTED, Details(printData)));

            return new PrintCouponsForDeliveryNoteResponse();
        }
    }
}
