/*
 * Passes the requested product prices to the price service in one call, writes an audit event with
 * the generic prices-modified text, and replies with an empty response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductPrice
{
    /// <summary>
    /// The price service does all the work on the prices; this handler only adds the audit record
    /// and the reply.
    /// </summary>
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

            // Written only after SetPrices returns, so nothing is audited if it throws. One entry
            // covers the whole request.
            auditory.Register(Audit.Event(AuditEventType.Product_ChangePrices, request)
                .Text(Msg.MSG_PRODUCT_PRICES_MODIFIED));
            
            // The response has no fields, so the caller learns the update succeeded only by
            // getting this reply instead of an error.
            return new SetProductPricesResponse
            {
            };
        }
    }
}
