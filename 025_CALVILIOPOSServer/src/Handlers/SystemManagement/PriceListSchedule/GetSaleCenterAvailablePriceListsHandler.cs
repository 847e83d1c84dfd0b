using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceListSchedule;

/// <summary>
/// Gets the repositories and mapper it needs for a sale center's price lists but has no Process
/// override here, so any request handling comes from elsewhere.
/// </summary>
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
}
