/*
 * Returns the menu behind a sale format as a MenuForSaleDTO. It finds the sale format, takes its
 * product, casts that product to a menu and maps it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue {
  public class GetMenusForSaleHandler : AutoCommitMessageHandler<GetMenuForSaleRequest> {
    private readonly ISaleFormatRepository saleFormatRepository;
    private readonly IMapper<Domain.Catalogue.Menu, MenuForSaleDTO> mapper;

    public GetMenusForSaleHandler(ISaleFormatRepository saleFormatRepository, IMapper<Domain.Catalogue.Menu, MenuForSaleDTO> mapper) {
      this.saleFormatRepository = saleFormatRepository;
      this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetMenuForSaleRequest request) {
      // The explicit cast throws InvalidCastException when the sale format's product is not a
      // Menu. Callers must therefore pass the id of a sale format whose product is a menu.
      var menu = (Domain.Catalogue.Menu) saleFormatRepository.FindById(request.SaleFormatId).Product;
      return new GetMenuForSaleResponse {
        MenuForSale = mapper.Map(menu)
      };
    }
  }
}
