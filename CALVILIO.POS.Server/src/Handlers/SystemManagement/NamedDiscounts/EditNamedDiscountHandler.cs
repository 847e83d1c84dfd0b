/*
 * Loads one named discount by the requested id and returns it mapped to the edit DTO, so the
 * editor can fill its fields. It only reads and changes nothing.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.NamedDiscounts;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

public class EditNamedDiscountHandler : AutoCommitMessageHandler<EditNamedDiscountRequest>
{
    private readonly INamedDiscountRepository repository;
    private readonly IMapper<Domain.Security.NamedDiscount, Bus.SystemManagement.DTOs.NamedDiscountForEditionDTO> mapper;

    public EditNamedDiscountHandler(
        INamedDiscountRepository repository,
        IMapper<Domain.Security.NamedDiscount, Bus.SystemManagement.DTOs.NamedDiscountForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(EditNamedDiscountRequest request)
    {
        // There is no null check: the mapper receives whatever FindById returns, including for an
        // unknown id.
        var namedDiscount = repository.FindById(request.Id);

        return new EditNamedDiscountResponse { Data = mapper.Map(namedDiscount) };
    }
}
