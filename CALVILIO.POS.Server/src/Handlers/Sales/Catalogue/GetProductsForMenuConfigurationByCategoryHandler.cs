/*
 * Lists the base sale formats of one category, excluding formats whose product is a menu, for menu
 * configuration. The category is loaded and its sale formats are filtered. The display order
 * service then sorts them for that category id, and each is mapped to a
 * ProductForMenuConfigurationDTO.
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
  public class GetProductsForMenuConfigurationByCategoryHandler : AutoCommitMessageHandler<GetProductsForMenuConfigurationByCategoryRequest> {
    private readonly ICategoryRepository categoryRepository;
    private readonly ISaleFormatRepository saleFormatRepository;
    private readonly IMapper<SaleFormat, ProductForMenuConfigurationDTO> mapper;
    private readonly IDisplayOrderService displayService;

    public GetProductsForMenuConfigurationByCategoryHandler(ICategoryRepository categoryRepository, ISaleFormatRepository saleFormatRepository,
      IMapper<SaleFormat, ProductForMenuConfigurationDTO> mapper, IDisplayOrderService displayService) {
      this.categoryRepository = categoryRepository;
      this.saleFormatRepository = saleFormatRepository;
      this.mapper = mapper;
      this.displayService = displayService;
    }

    protected override AbstractMessage Process(GetProductsForMenuConfigurationByCategoryRequest request) {
      var category = categoryRepository.FindById(request.CategoryId);

      // Two filters apply: the product must not be a menu, and the format must be base. Example:
      // of a menu's base format, a drink's base format and a drink's non-base format, only the
      // drink's base format remains.
      var baseSaleFormatsFromCategory = saleFormatRepository.FindByCategory(category)
        .Where(x => !x.Product.IsMenu)
        .Where(x => x.IsBase);
      // The sort takes the category id rather than the category object, so the order comes from
      // the display settings stored for that category.
      var orderedSaleFormats = displayService.SortCategorySaleFormats(category.Id, baseSaleFormatsFromCategory);

      return new GetProductsForMenuConfigurationByCategoryResponse {
        Products = orderedSaleFormats.Select(mapper.Map).ToArray()
      };
    }
  }
}
