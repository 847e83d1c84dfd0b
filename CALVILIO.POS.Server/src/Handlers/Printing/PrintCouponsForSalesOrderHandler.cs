/*
 * Reprints the coupons of a sales order on the coupon printer of the requesting terminal and
 * audits the reprint. GetById loads the order, and the reprint data factory derives the coupon
 * print data from it. Each item is printed through the coupon printing service, and a single audit
 * event describing all items follows.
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
    public class PrintCouponsForSalesOrderHandler : AutoCommitMessageHandler<PrintCouponsForSalesOrderRequest>
    {
        readonly ISalesOrderRepository salesOrderRepository;
        readonly IReprintCouponPrintDataFactory printDataFactory;
        readonly ICouponPrintingService printingService;
        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;

        public PrintCouponsForSalesOrderHandler(ISalesOrderRepository salesOrderRepository, IReprintCouponPrintDataFactory printDataFactory, ICouponPrintingService printingService, IPosRepository posRepository, IAuditEventDAO auditory)
        {
            this.salesOrderRepository = salesOrderRepository;
            this.printDataFactory = printDataFactory;
            this.printingService = printingService;
            this.posRepository = posRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(PrintCouponsForSalesOrderRequest request)
        {
            var order = salesOrderRepository.GetById(request.SalesOrderId);
            
            // An order with no coupons to reprint yields empty data; nothing prints, yet the audit
            // event is still registered.
            var printData = printDataFactory.CreateCouponsToReprintFrom(order);

            // Reading PosId.Value throws InvalidOperationException if the sender carries no
            // terminal id, before any coupon is printed.
            var pos = posRepository.FindById(request.Sender.PosId.Value);
            printData.Each(pd => printingService.PrintCoupon(pd, pos.CouponPrinter));
            
            // Reached only when all print calls have returned. Details describes the same
            // printData that was printed.
            auditory.Register(Event(Coupon_Print, request).Text(MSG_COUPONS_REPRINTED, Details(printData)));
            
            return new PrintCouponsForSalesOrderResponse();
        }
    }
}
