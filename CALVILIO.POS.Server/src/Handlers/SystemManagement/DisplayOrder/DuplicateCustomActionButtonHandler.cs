/*
 * Prepares an unsaved duplicate of a custom action button for editing. The stored button is loaded
 * and mapped to an edition DTO. Its id is then zeroed and its text passed through MarkAsCopy
 * before the DTO is returned. The repository is only read, and no copy is stored by this handler.
 */
using DomainDisplay = CALVILIO.POS.Domain.Display;
using DomainRepositoriess = CALVILIO.POS.Domain.Repositories;
using BusDisplay = CALVILIO.POS.Bus.SystemManagement;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;

public class DuplicateCustomActionButtonHandler : AutoCommitMessageHandler<DuplicateCustomActionButtonRequest>
{
    private readonly DomainRepositoriess.ICustomActionButtonRepository repository;
    private readonly IMapper<DomainDisplay.CustomActionButton, CustomActionButtonForEditionDTO> mapper;

    public DuplicateCustomActionButtonHandler(DomainRepositoriess.ICustomActionButtonRepository repository, IMapper<DomainDisplay.CustomActionButton, CustomActionButtonForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(DuplicateCustomActionButtonRequest request)
    {
        var domain = repository.FindById(request.Id);
        var dto = mapper.Map(domain);
        dto.Id = 0;
        // The profile duplicate uses GetCopyOfText on its name, but the button's text goes through
        // MarkAsCopy instead.
        dto.Text = dto.Text.MarkAsCopy();

        return new DuplicateCustomActionButtonResponse() { Data = dto };
    }
}
