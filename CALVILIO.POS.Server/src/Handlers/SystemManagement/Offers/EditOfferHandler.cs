/*
 * Loads one offer by id and returns it mapped to the edit DTO so the editor can show it; nothing
 * is written.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.Offers;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;

public class EditOfferHandler : AutoCommitMessageHandler<EditOfferRequest>
{
    private readonly IOfferRepository repository;
    private readonly IMapper<Offer, Bus.SystemManagement.DTOs.OfferForEditionDTO> mapper;

    public EditOfferHandler(IOfferRepository repository, IMapper<Offer, Bus.SystemManagement.DTOs.OfferForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(EditOfferRequest request)
    {
        // The repository result goes straight to the mapper, so the id is expected to name a
        // stored offer.
        return new EditOfferResponse { Data = mapper.Map(this.repository.FindById(request.Id)) };
    }
}
