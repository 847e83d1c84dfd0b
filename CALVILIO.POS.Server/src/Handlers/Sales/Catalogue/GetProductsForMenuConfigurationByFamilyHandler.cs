/*
 * Looks up a family by id, takes the base sale formats of its non-menu products, sorts them by
 * that family's display order and maps each one to a ProductForMenuConfigurationDTO for the
 * response. Data passes from the family repository to the sale format repository, then through the
 * display order service and the mapper, in that order.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue {
  public class GetProductsForMenuConfigurationByFamilyHandler : AutoCommitMessageHandler<GetProductsForMenuConfigurationByFamilyRequest> {
    private readonly IFamilyRepository familyRepository;
    private readonly ISaleFormatRepository saleFormatRepository;
    private readonly IMapper<SaleFormat, ProductForMenuConfigurationDTO> mapper;
    private readonly IDisplayOrderService displayService;

    public GetProductsForMenuConfigurationByFamilyHandler(IFamilyRepository familyRepository, ISaleFormatRepository saleFormatRepository, IMapper<SaleFormat, ProductForMenuConfigurationDTO> mapper,
      IDisplayOrderService displayService) {
      this.familyRepository = familyRepository;
      this.saleFormatRepository = saleFormatRepository;
      this.mapper = mapper;
      this.displayService = displayService;
    }

    protected override AbstractMessage Process(GetProductsForMenuConfigurationByFamilyRequest request) {
      // The family is used without a null check, so an unknown id fails later when its sale
      // formats are looked up or its Id is read.
      var family = familyRepository.FindById(request.FamilyId);

      // Same filter as the category handler: only base sale formats of products that are not
      // menus; the variable name says category even though the source is a family.
      var baseSaleFormatsFromCategory = saleFormatRepository.FindByFamily(family)
        .Where(x => !x.Product.IsMenu)
        .Where(x => x.IsBase);
      // The order follows the display settings of this family.
      var orderedSaleFormats = displayService.SortFamilySaleFormats(family.Id, baseSaleFormatsFromCategory);

      // ToArray forces the deferred Where filters and the Select to run here, each applied once.
      return new GetProductsForMenuConfigurationByFamilyResponse {
        Products = orderedSaleFormats.Select(mapper.Map).ToArray()
      };
    }
  }
}
