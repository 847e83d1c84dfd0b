/*
 * Returns one price proposal per requested product and unit pair. All pairs share the request's
 * warehouse, supplier and date.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;


namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class GetPriceProposalHandler : AutoCommitMessageHandler<GetPriceProposalRequest>
    {
        private readonly IPurchaseInfoService service;

        public GetPriceProposalHandler(IPurchaseInfoService service)
        {
            this.service = service;
        }
        
        protected override AbstractMessage Process(GetPriceProposalRequest request)
        {
            // The proposals come back in the same order as request.ProductsUnit, one per pair, so
            // callers can match them by position.
            return new GetPriceProposalResponse
            {
                Info = request.ProductsUnit.Select(p =>
                    service.GetPriceProposal(p.ProductId, p.UnitId, request.WarehouseId, request.SupplierId, request.Date)).ToArray()
            };
        }
    }
}
