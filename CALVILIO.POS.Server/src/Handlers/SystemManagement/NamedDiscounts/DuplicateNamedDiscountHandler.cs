/*
 * Prepares a copy of a stored named discount for the editor without saving anything. The stored
 * discount is mapped to the edit DTO, which is then altered so that a later save produces a
 * separate record.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.NamedDiscounts;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

public class DuplicateNamedDiscountHandler : AutoCommitMessageHandler<DuplicateNamedDiscountRequest>
{
    private readonly INamedDiscountRepository repository;
    private readonly IMapper<Domain.Security.NamedDiscount, NamedDiscountForEditionDTO> mapper;

    public DuplicateNamedDiscountHandler(
        INamedDiscountRepository repository,
        IMapper<Domain.Security.NamedDiscount, NamedDiscountForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(DuplicateNamedDiscountRequest request)
    {
        var namedDiscount = this.repository.FindById(request.Id);
        var data = this.mapper.Map(namedDiscount);

        // Clearing the id detaches the DTO from the stored record. MarkAsCopy is applied to both
        // the name and the style text, so the copy can be told apart from the original.
        data.Id = 0;
        data.Name = data.Name.MarkAsCopy();
        data.Style.Text = data.Style.Text.MarkAsCopy();

        return new DuplicateNamedDiscountResponse { Data = data  };
    }
}
