/*
 * Returns the display order of one category's contents, which mixes products and subcategories in
 * a single list. It loads the category, takes the main saleable products from the category's sale
 * formats and adds the category's child categories. It passes the combined list to the
 * display-order service for sorting and maps each sorted entry to a SortableProductDTO. Products
 * and categories travel together as IWithIdentity, so the final projection checks each entry's
 * runtime type to choose a mapper.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder
{
    public class GetCategoryProductsDisplayOrderHandler : AutoCommitMessageHandler<GetCategoryProductsDisplayOrderRequest>
    {
        private readonly ICategoryRepository categoryRepository;
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly IDisplayOrderService displayOrderService;
        private readonly IMapper<ProductBase, SortableProductDTO> productMapper;
        private readonly IMapper<Category, SortableProductDTO> categoryMapper;

        public GetCategoryProductsDisplayOrderHandler(IDisplayOrderService displayOrderService, IMapper<ProductBase, SortableProductDTO> productMapper, ICategoryRepository categoryRepository, ISaleFormatRepository saleFormatRepository, IMapper<Category, SortableProductDTO> categoryMapper)
        {
            this.displayOrderService = displayOrderService;
            this.saleFormatRepository = saleFormatRepository;
            this.categoryMapper = categoryMapper;
            this.categoryRepository = categoryRepository;
            this.productMapper = productMapper;
        }

        protected override AbstractMessage Process(GetCategoryProductsDisplayOrderRequest request)
        {
            // The loaded category is used twice: FindByCategory takes the entity, and the sort
            // call takes category.Id.
            var category = categoryRepository.FindById(request.CategoryId);

            var saleFormats = saleFormatRepository.FindByCategory(category);

            //Solo se mostraran los productos salables.
            var mainSaleableProducts = saleFormats.GetProductsSaleableAsMain().Cast<IWithIdentity>();
            // Child categories are found by the requested id directly rather than through the
            // loaded entity.
            var requestedChildCategories = categoryRepository.FindChildren(request.CategoryId).Cast<IWithIdentity>();
            // Before sorting, the list holds products first and child categories after; the
            // service call on the next line sets the final order.
            var items = mainSaleableProducts.Concat<IWithIdentity>(requestedChildCategories);
            var categoryProducts = displayOrderService.SortCategoryProducts<IWithIdentity>(category.Id, items);
            // Any entry that is not a ProductBase is cast to Category, so the sorted list may hold
            // only those two types; any other type would throw InvalidCastException here. Select
            // is deferred, so the mapping actually runs at ToArray in the return statement, still
            // inside Process.
            var productDTOs = categoryProducts.Select(p => p is ProductBase
                ? productMapper.Map((ProductBase)p)
                : categoryMapper.Map((Category)p));

            return new GetCategoryProductsDisplayOrderResponse { Products = productDTOs.ToArray() };
        }
    }
}
