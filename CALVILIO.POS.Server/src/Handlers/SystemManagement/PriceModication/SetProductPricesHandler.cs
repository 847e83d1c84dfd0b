/*
 * Saves the product prices sent in the request through the product price service and then records
 * an audit event saying product prices were modified, returning an empty response.
 */
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceModication
{
    public class SetProductPricesHandler : AutoCommitMessageHandler<SetProductPricesRequest>
    {
        private readonly IProductPriceService service;
        private readonly IAuditEventDAO auditory;

        public SetProductPricesHandler(IProductPriceService service, IAuditEventDAO auditory)
        {
            this.service = service;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SetProductPricesRequest request)
        {
            service.SetPrices(request.ProductPrices);
            // Because this follows SetPrices, an exception thrown while saving skips the audit
            // entry, so only saves that complete are recorded.
            auditory.Register(Audit.Event(AuditEventType.Product_ChangePrices, request).Text(Res.Msg.MSG_PRODUCT_PRICES_MODIFIED));                        
            return new SetProductPricesResponse();
        }
    }
}
