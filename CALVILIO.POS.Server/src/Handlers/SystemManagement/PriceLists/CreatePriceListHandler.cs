/*
 * Builds a blank price list for the editor. A new PriceList is mapped into the edition DTO inside
 * a transaction, the transaction is committed, and the DTO is returned.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceLists
{
    public class CreatePriceListHandler : AbstractMessageHandler<CreatePriceListRequest>
    {
        private readonly IMapper<PriceList, PriceListForEditionDTO> mapper;

        public CreatePriceListHandler(IMapper<PriceList, PriceListForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(CreatePriceListRequest message)
        {
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                // The new entity is never handed to a repository here, so the returned DTO
                // describes a list that exists only in the response until it is saved.
                PriceListForEditionDTO createdPrices = mapper.Map(new PriceList());
                tx.Commit();

                return new CreatePriceListResponse { Data = createdPrices };
            }
        }
    }
}
