/*
 * Builds an unsaved copy of an existing family for editing: the family is loaded, mapped to its
 * edit DTO and adjusted so it reads as a new family with no products. The transaction is rolled
 * back, so nothing done here is persisted, and the copy only becomes a record when the client
 * sends it to be saved.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Families;

public class DuplicateFamilyHandler : AbstractMessageHandler<DuplicateFamilyRequest>
{
    private readonly IFamilyRepository repository;

    private readonly IMapper<Domain.Catalogue.Family, FamilyForEditionDTO> forEditionMapper;

    private readonly IMapper<Domain.Catalogue.Family, FamilyInListDTO> inListMapper;

    public DuplicateFamilyHandler(IFamilyRepository repository,
        IMapper<Domain.Catalogue.Family, FamilyForEditionDTO> forEditionMapper,
        IMapper<Domain.Catalogue.Family, FamilyInListDTO> inListMapper)
    {
        this.repository = repository;
        this.forEditionMapper = forEditionMapper;
        this.inListMapper = inListMapper;
    }

    public override AbstractMessage Handle(DuplicateFamilyRequest message)
    {
        using (var tx = UnitOfWork.Current.BeginTransaction())
        {
            var family = repository.FindById(message.Id);
            var dto = forEditionMapper.Map(family);
            // Id 0 makes SaveFamilyHandler.GetFamily create a new Family instead of loading this
            // one.
            dto.Id = 0;
            dto.Name = dto.Name.MarkAsCopy();
            dto.Style.Text = dto.Style.Text.MarkAsCopy();
            // Listing no products matters because SaveFamilyHandler would reassign every listed
            // product to the copy.
            dto.FamilyProducts = [];
            // The source family's own list entry is appended and the list is re-sorted by Id, so
            // the original appears among the parent options.
            dto.ExistingParentFamilies = [.. dto.ExistingParentFamilies.Concat([inListMapper.Map(family)]).OrderBy(x => x.Id)];
            // Rollback rather than Commit, because the handler only reads.
            tx.Rollback();

            return new DuplicateFamilyResponse
            {
                Data = dto
            };
        }
    }
}
