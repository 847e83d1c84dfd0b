/*
 * Lists all stored offers for display: each offer from FindAll is mapped to a list DTO, and the
 * results are gathered into an array.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.Offers;

using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

public class GetAllOffersHandler : AutoCommitMessageHandler<GetAllOffersRequest>
{
    private readonly IOfferRepository repository;
    private readonly IMapper<Offer, Bus.SystemManagement.DTOs.OfferInListDTO> mapper;

    public GetAllOffersHandler(IOfferRepository repository, IMapper<Offer, Bus.SystemManagement.DTOs.OfferInListDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetAllOffersRequest request)
    {
        return new GetAllOffersResponse
        {
            All = this.repository
                        .FindAll()
                        .Select(x => this.mapper.Map(x))
                        .ToArray()
        };
    }
}
