/*
 * Returns a blank custom action button in editable DTO form by mapping a freshly built domain
 * object; nothing is read from the request or from any repository.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;

public class CreateCustomActionButtonHandler : AutoCommitMessageHandler<CreateCustomActionButtonRequest>
{
    private readonly IMapper<CustomActionButton, CustomActionButtonForEditionDTO> mapper;

    public CreateCustomActionButtonHandler(
        IMapper<CustomActionButton, CustomActionButtonForEditionDTO> mapper)
    {
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(CreateCustomActionButtonRequest request)
    {
        // The two strings are empty, the two reference arguments are null, the flag is false and
        // the next argument is its type's default, with a new CustomPermission, so the mapper
        // receives these nulls.
        var dto = mapper.Map(
            new CustomActionButton(string.Empty, string.Empty, null!, null!, false, default, new CustomPermission()));

        return new CreateCustomActionButtonResponse
        {
            Data = dto
        };
    }
}
