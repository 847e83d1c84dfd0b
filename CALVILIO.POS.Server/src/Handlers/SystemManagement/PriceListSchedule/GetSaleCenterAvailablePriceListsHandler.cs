/*
 * Lists the price lists that a given sale center may be scheduled with. The sale center is loaded
 * by Id, and each price list is kept only when the sale center's POS groups are a subset of that
 * price list's. The kept price lists are mapped to list DTOs.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceListSchedule;

public class GetSaleCenterAvailablePriceListsHandler : AutoCommitMessageHandler<GetSaleCenterAvailablePriceListsRequest> {
	private readonly ISaleCenterRepository saleCenterRepository;
	private readonly IPriceListRepository priceListRepository;
	private readonly IMapper<PriceList, PriceListInListDTO> priceListMapper;

	public GetSaleCenterAvailablePriceListsHandler(ISaleCenterRepository saleCenterRepository,
		IPriceListRepository priceListRepository,
		IMapper<PriceList, PriceListInListDTO> priceListMapper) {
		this.saleCenterRepository = saleCenterRepository;
		this.priceListRepository = priceListRepository;
		this.priceListMapper = priceListMapper;
	}

	/// <summary>
	/// A price list is available when it is valid in every POS group the sale center is valid in.
	/// </summary>
	protected override AbstractMessage Process(GetSaleCenterAvailablePriceListsRequest request) {
		// The sale center is loaded once and reused by the filter, which tests each price list in
		// memory after FindAll. For example, a center in groups A and B keeps a price list valid
		// in A, B and C, but drops one valid only in A.
		var saleCenter = saleCenterRepository.FindById(request.SaleCenterId);
		return new GetSaleCenterAvailablePriceListsResponse {
			AvailablePriceLists = priceListRepository.FindAll()
				.Where(x => saleCenter.PosGroupsAreASubsetOf(x))
				.Select(x => priceListMapper.Map(x))
				.ToArray()
		};
	}
}
