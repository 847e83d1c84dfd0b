/*
 * Builds an editable copy of an existing offer without saving it. The source offer is loaded by Id
 * and mapped to an edition DTO. The DTO's Id is reset to 0 and its name is passed through
 * MarkAsCopy before it is returned to the client.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Offers
{
    public class DuplicateOfferHandler : AutoCommitMessageHandler<DuplicateOfferRequest>
    {
        private readonly IOfferRepository repository;
        private readonly IMapper<Offer, OfferForEditionDTO> mapper;

        public DuplicateOfferHandler(IOfferRepository repository, IMapper<Offer, OfferForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(DuplicateOfferRequest request)
        {
            Offer offer = repository.FindById(request.Id);
            OfferForEditionDTO offerDTO = mapper.Map(offer);

            // Resetting the Id means the returned DTO no longer carries the source offer's
            // identity. Only the mapped field values are carried over.
            offerDTO.Id = 0;
            offerDTO.Name = offerDTO.Name.MarkAsCopy();

            return new DuplicateOfferResponse { Data = offerDTO };
        }
    }
}
