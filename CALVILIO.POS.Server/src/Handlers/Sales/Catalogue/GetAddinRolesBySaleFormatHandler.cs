/*
 * Returns the add-in roles of one sale format as DTOs. It finds the sale format, asks it for its
 * add-in roles and maps each role through the injected mapper. It overrides Handle directly, opens
 * its own transaction on the current unit of work, and rolls that transaction back after the read.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue {

  public class GetAddinRolesBySaleFormatHandler : AbstractMessageHandler<GetAddinRolesBySaleFormatRequest> {
    private readonly ISaleFormatRepository repository;
    private readonly IMapper<Domain.Catalogue.AddinRole, AddinRoleDTO> mapper;

    public GetAddinRolesBySaleFormatHandler(ISaleFormatRepository repository, IMapper<Domain.Catalogue.AddinRole, AddinRoleDTO> mapper) {
      this.repository = repository;
      this.mapper = mapper;
    }

    public override CALVILIO.POS.Bus.Common.Messages.AbstractMessage Handle(GetAddinRolesBySaleFormatRequest message) {
      using (var trans = UnitOfWork.Current.BeginTransaction()) {
        // ToArray runs the lazy Select here, inside the transaction and before Rollback. As a
        // result, every role is mapped while the transaction is still open.
        var result = new GetAddinRolesBySaleFormatResponse {
          Roles = repository.FindById(message.SaleFormatId).GetAddinRoles().Select(mapper.Map).ToArray()
        };
        trans.Rollback();
        return result;
      }
    }
  }
}
