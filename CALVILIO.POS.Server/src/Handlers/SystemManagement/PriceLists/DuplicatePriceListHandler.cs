/*
 * Prepares a copy of an existing price list for editing without storing anything. The source list
 * is mapped to an edition DTO, its Id is reset and its name marked as a copy, and the transaction
 * is rolled back.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.Stack.Persistence;

using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceLists
{
  public class DuplicatePriceListHandler : AbstractMessageHandler<DuplicatePriceListRequest>
  {
    private readonly IPriceListRepository repository;
    private readonly IMapper<PriceList, PriceListForEditionDTO> mapper;

    public DuplicatePriceListHandler(IPriceListRepository repository, IMapper<PriceList, PriceListForEditionDTO> mapper) 
    {
      this.repository = repository;
      this.mapper = mapper;
    }

    public override AbstractMessage Handle(DuplicatePriceListRequest message)
    {
      using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
      {
        PriceList priceList = repository.FindById(message.Id);
        PriceListForEditionDTO newPrices = mapper.Map(priceList);
        
        // Id 0 is what SavePriceListHandler treats as a new list, so saving this DTO creates a
        // fresh list instead of overwriting the source.
        newPrices.Id = 0;
        newPrices.Name = newPrices.Name.MarkAsCopy();
            
        // Nothing is persisted; the copy lives only in the returned DTO.
        tx.Rollback();

        return new DuplicatePriceListResponse { Data = newPrices };
      }
    }
  }
}
