/*
 * Returns every stored named discount as list DTOs. FindAll feeds each entity through the list
 * mapper, which is a different mapper from the one the edit handlers use.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.NamedDiscounts;

using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

public class GetAllNamedDiscountsHandler : AutoCommitMessageHandler<GetAllNamedDiscountsRequest>
{
    private readonly INamedDiscountRepository repository;
    private readonly IMapper<Domain.Security.NamedDiscount, Bus.SystemManagement.DTOs.NamedDiscountInListDTO> mapper;

    public GetAllNamedDiscountsHandler(
        INamedDiscountRepository repository,
        IMapper<Domain.Security.NamedDiscount, Bus.SystemManagement.DTOs.NamedDiscountInListDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetAllNamedDiscountsRequest request)
    {
        return new GetAllNamedDiscountsResponse
                   {
                       All = repository.FindAll()
                                       .Select(mapper.Map)
                                       .ToArray()
                   };
    }
}
