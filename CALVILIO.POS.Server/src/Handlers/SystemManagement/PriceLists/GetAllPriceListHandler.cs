/*
 * Returns every price list from the repository as list-row DTOs, one per entity in the order
 * FindAll yields them, with no filtering.
 */
using System.Linq;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceLists
{
  public class GetAllPriceListHandler : AutoCommitMessageHandler<GetAllPriceListRequest>
  {
    private readonly IPriceListRepository repository;
    private readonly IMapper<PriceList, PriceListInListDTO> priceListMapper;
        
    public GetAllPriceListHandler(IPriceListRepository repository, IMapper<PriceList, PriceListInListDTO> priceListMapper)
    {
      this.repository = repository;
      this.priceListMapper = priceListMapper;
    }

    protected override AbstractMessage Process(GetAllPriceListRequest request)
    {
      var res = new GetAllPriceListResponse();

      res.All =
        repository.FindAll().Select(prices => priceListMapper.Map(prices)).ToArray();

      return res;
    }
  }
}
