/*
 * Lists the saleable menus from the product repository, each mapped to a MenuConfigurationDTO, in
 * the order the repository yields them.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue {
  public class GetMenusToConfigureHandler : AutoCommitMessageHandler<GetMenusToConfigureRequest> {
    private readonly IProductRepository productRepository;
    private readonly IMapper<Domain.Catalogue.Menu, MenuConfigurationDTO> mapper;

    public GetMenusToConfigureHandler(IProductRepository productRepository, IMapper<Domain.Catalogue.Menu, MenuConfigurationDTO> mapper) {
      this.productRepository = productRepository;
      this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetMenusToConfigureRequest request) {
      // ToArray materialises the mapped sequence before the response leaves the handler. If the
      // repository returns no menus, the response carries an empty array.
      return new GetMenusToConfigureResponse {
        Menus = productRepository.FindSaleableMenus().Select(x => mapper.Map(x)).ToArray()
      };
    }
  }
}
