/*
 * Prints a sample coupon from a template that is still being edited, without keeping any stored
 * changes. The edited template DTO is mapped to a domain template and wrapped in sample coupon
 * data. That data is sent to the named printer inside a transaction that is then rolled back.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Printing
{ 
    public class PrintCouponSampleWebPrintResultHandler : AbstractMessageHandler<PrintCouponSampleRequest>
    {
        private readonly ICouponPrintingService service;
        private readonly IMapper<CouponPrintTemplateForEditionDTO, CouponPrintTemplate> mapper;

        public PrintCouponSampleWebPrintResultHandler(ICouponPrintingService service, IMapper<CouponPrintTemplateForEditionDTO, CouponPrintTemplate> mapper)
        {
            this.service = service;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(PrintCouponSampleRequest message)
        {
            // Handle is overridden to open its own transaction, so the rollback below discards
            // whatever the mapping or printing wrote in the unit of work.
            using (var transaction = UnitOfWork.Current.BeginTransaction())
            {
                var data = CouponPrintData.CreateSample(mapper.Map(message.Template));
                service.PrintCoupon(data, message.PrinterName);
                transaction.Rollback();
                return new PrintEscPosSampleResponse();
            }
        }
    }
}
