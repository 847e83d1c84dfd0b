/*
 * Returns the product groups a POS can sell at a given sale centre, mapped to DTOs in the order
 * the provider sorts them. It overrides Handle, runs inside its own transaction on the current
 * unit of work, and rolls that transaction back once the response is built.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue {
  public class GetProductGroupsForSaleHandler : AbstractMessageHandler<GetProductGroupsForSaleRequest> {
    private readonly IMapper<IProductGroup, ProductGroupForSaleDTO> mapper;
    private readonly ISaleableProductGroupProvider productGroupProvider;

    public GetProductGroupsForSaleHandler(IMapper<IProductGroup, ProductGroupForSaleDTO> mapper, ISaleableProductGroupProvider productGroupProvider) {
      this.mapper = mapper;
      this.productGroupProvider = productGroupProvider;
    }

    public override AbstractMessage Handle(GetProductGroupsForSaleRequest message) {
      using (var uow = UnitOfWork.Current.BeginTransaction()) {
        // The sender must carry a POS id, because .Value throws InvalidOperationException when
        // PosId is empty.
        var productGroups = productGroupProvider.GetSortedGroupsByPos(message.Sender.PosId.Value, message.SaleCenterId, true)
          .Select(p => mapper.Map(p));

        var response = new GetProductGroupsForSaleResponse();
        // ToArray forces the lazy Select at this point, inside the transaction and before
        // Rollback. Without it, mapping would be deferred until after the transaction ended.
        response.ProductGroups = productGroups.ToArray();

        uow.Rollback();
        return response;
      }
    }
  }
}
