/*
 * Loads one price list by id and returns it as an edition DTO for the editor. The transaction only
 * brackets the read and is rolled back, so nothing is written.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceLists
{
  public class EditSpecialPriceListHandler : AbstractMessageHandler<EditPriceListRequest>
  {
    private readonly IPriceListRepository repository;
    private readonly IMapper<PriceList, PriceListForEditionDTO> mapper;

    public EditSpecialPriceListHandler(IPriceListRepository repository, IMapper<PriceList, PriceListForEditionDTO> mapper)
    {
      this.repository = repository;
      this.mapper = mapper;
    }

    public override AbstractMessage Handle(EditPriceListRequest message)
    {
      using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
      {
        PriceList priceList = repository.FindById(message.Id);
        // The DTO keeps the stored Id, so passing it to SavePriceListHandler later updates this
        // list rather than creating a new one.
        PriceListForEditionDTO specialPriceList = mapper.Map(priceList);

        tx.Rollback();

        return
          new EditPriceListResponse
          {
            Data = specialPriceList
          };
      }
    }
  }
}
