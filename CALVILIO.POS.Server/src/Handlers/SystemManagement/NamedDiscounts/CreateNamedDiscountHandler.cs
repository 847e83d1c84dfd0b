/*
 * Handles a create request without touching storage: it only returns an edit DTO built from a
 * blank named discount, so the editor opens with default values.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.NamedDiscounts;

using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

public class CreateNamedDiscountHandler : AutoCommitMessageHandler<CreateNamedDiscountRequest>
{
    private readonly IMapper<NamedDiscount, Bus.SystemManagement.DTOs.NamedDiscountForEditionDTO> mapper;

    public CreateNamedDiscountHandler(IMapper<NamedDiscount, Bus.SystemManagement.DTOs.NamedDiscountForEditionDTO> mapper)
    {
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(CreateNamedDiscountRequest request)
    {
        // The defaults are an empty name and text, a zero amount, a new permission, ticket scope
        // and rate mode.
        var data = mapper.Map(new NamedDiscount("", "", 0, new CustomPermission(), NamedDiscountType.Ticket, DiscountMode.Rate));

        return new CreateNamedDiscountResponse { Data = data };
    }
}
