/*
 * Answers a create-offer request by mapping a newly constructed, never-saved Offer into an edition
 * DTO, so the client starts editing from the entity's default values. The handler itself saves
 * nothing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Offers
{
    public class CreateOfferHandler : AutoCommitMessageHandler<CreateOfferRequest>
    {
        private readonly IMapper<Offer, OfferForEditionDTO> mapper;

        public CreateOfferHandler(IMapper<Offer, OfferForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(CreateOfferRequest request)
        {
            // The Offer is only a template for the DTO and is not handed to any repository.
            OfferForEditionDTO offerDTO = mapper.Map(new Offer());

            return new CreateOfferResponse { Data = offerDTO };
        }
    }
}
