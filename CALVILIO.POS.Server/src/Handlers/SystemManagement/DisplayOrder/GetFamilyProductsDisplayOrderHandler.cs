/*
 * Returns the display order of one family's contents: its main saleable products together with its
 * visible child families. It loads the family and its visible children, collects the main saleable
 * products from the family's sale formats, and lets the display-order service sort the combined
 * list by family id. Each sorted entry is mapped with the product mapper or the family mapper,
 * depending on its runtime type.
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
	public class GetFamilyProductsDisplayOrderHandler : AutoCommitMessageHandler<GetFamilyProductsDisplayOrderRequest>
	{
		private readonly IFamilyRepository familyRepository;
		private readonly ISaleFormatRepository saleFormatRepository;
		private readonly IDisplayOrderService displayOrderService;
		private readonly IMapper<ProductBase, SortableProductDTO> productBaseMapper;
		private readonly IMapper<Family, SortableProductDTO> familyMapper;

		public GetFamilyProductsDisplayOrderHandler(IDisplayOrderService displayOrderService, IMapper<ProductBase, SortableProductDTO> productBaseMapper, IFamilyRepository familyRepository, ISaleFormatRepository saleFormatRepository, IMapper<Family, SortableProductDTO> familyMapper)
		{
			this.displayOrderService = displayOrderService;
			this.familyMapper = familyMapper;
			this.saleFormatRepository = saleFormatRepository;
			this.familyRepository = familyRepository;
			this.productBaseMapper = productBaseMapper;
		}

		protected override AbstractMessage Process(GetFamilyProductsDisplayOrderRequest request)
		{
			var family = familyRepository.FindById(request.FamilyId);
			// Only visible children are taken here, whereas the category handler in this folder
			// takes every child category.
			var childFamilies = familyRepository.FindVisibleChildren(request.FamilyId).Cast<IWithIdentity>();

			var requestedFamilySaleFormats = saleFormatRepository.FindByFamily(family);

			//Solo se mostraran los productos salables.
			var mainSaleableProducts = requestedFamilySaleFormats.GetProductsSaleableAsMain().Cast<IWithIdentity>();
			// Products come first and child families after; SortFamilyProducts sets the final
			// order.
			var items = mainSaleableProducts.Concat(childFamilies);

			// The family is identified by the loaded entity's Id, not by request.FamilyId.
			var familyProducts = displayOrderService.SortFamilyProducts<IWithIdentity>(family.Id, items);

			// Entries that are not a ProductBase are cast to Family, so any third type in the
			// sorted list would throw InvalidCastException. The mapping runs at ToArray on the
			// next statement.
			var productDTOs = familyProducts.Select(p => p is ProductBase
				? productBaseMapper.Map((ProductBase)p)
				: familyMapper.Map((Family)p));

			return new GetFamilyProductsDisplayOrderResponse { Products = productDTOs.ToArray() };
		}
	}
}
