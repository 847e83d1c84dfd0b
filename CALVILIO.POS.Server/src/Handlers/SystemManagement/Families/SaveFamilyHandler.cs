/*
 * Persists a family sent from the edit form and reassigns its products, all inside one transaction
 * that is committed at the end. Handle calls GetFamily to create or load the Family and copy the
 * DTO's name, flags, print order, parent, major group, POS groups and style onto it. It then
 * rebuilds product membership and records an audit event. Translation and style keys are built
 * from the family's Id, which is why a new family is saved before they are written.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Families;

public class SaveFamilyHandler : AbstractMessageHandler<SaveFamilyRequest>
{
    private readonly IFamilyRepository repository;

    private readonly IAuditEventDAO auditory;

    private readonly IProductRepository productRepository;

    private readonly IStyleService styleService;

    private readonly IMajorGroupRepository majorGroupRepository;

    private readonly IFamilyRepository familyRepository;

    private readonly IPosGroupRepository posGroupRepository;

    private readonly ITranslatableStringDAO translatableStringDAO;

    public SaveFamilyHandler(
        IFamilyRepository repository,
        IAuditEventDAO auditory,
        IProductRepository productRepository,
        IStyleService styleService,
        IMajorGroupRepository majorGroupRepository,
        IFamilyRepository familyRepository,
        IPosGroupRepository posGroupRepository,
        ITranslatableStringDAO translatableStringDAO)
    {
        this.repository = repository;
        this.familyRepository = familyRepository;
        this.posGroupRepository = posGroupRepository;
        this.translatableStringDAO = translatableStringDAO;
        this.majorGroupRepository = majorGroupRepository;
        this.styleService = styleService;
        this.productRepository = productRepository;
        this.auditory = auditory;
    }

    public override AbstractMessage Handle(SaveFamilyRequest message)
    {
        using (var tx = UnitOfWork.Current.BeginTransaction())
        {
            var family = GetFamily(message.Data);

            // Every product currently in the family is detached first, so the DTO's list replaces
            // membership: if A and B are stored and B and C are sent, A ends with a null family
            // while B and C point to this one.
            foreach (var product in productRepository.FindByFamily(family))
            {
                product.Family = null!;
            }

            var products = message.Data.FamilyProducts.Select(p => productRepository.Load(p.Id));

            foreach (var product in products)
            {
                product.Family = family;
            }

            // Registered before Commit, while the transaction is still open.
            auditory.Register(Audit.Event(AuditEventType.Family_Save, message).Text(Res.Msg.MSG_FAMILY_SAVED, Audit.String(family)).Details(Audit.Details(family, products)));

            tx.Commit();
        }

        return new SaveFamilyResponse();
    }

    private Family GetFamily(FamilyForEditionDTO dto)
    {
        var family = dto.Id == 0 ? new Family() : repository.FindById(dto.Id);

        // This holds for a new Family, so it is passed to Save before the translation and style
        // keys below, which take family.Id, are built.
        if (family.Id == 0)
        {
            repository.Save(family);
        }

        // The translated name is stored under the family's key, and the callback writes its
        // trimmed value onto family.Name, which is what ValidateFamilyHandler compares new names
        // against.
        translatableStringDAO.Save(DBTranslationKeys.FamilyName(family.Id), dto.Name, x => family.Name = x.Trim());
        family.ShowInPos = dto.ShowInPos;
        family.ShowInMenuConfiguration = dto.ShowInMenuConfiguration;
        family.InvoicePrintOrder = dto.InvoicePrintOrder;

        // A chosen parent fixes the major group: it is inherited from the parent, falling back to
        // MajorGroup.Null when the parent has none, and the DTO's own MajorGroup is ignored.
        // Without a parent, a MajorGroup Id of 0 means MajorGroup.Null.
        if (dto.ParentFamily.Id != 0)
        {
            family.ParentFamily = familyRepository.FindById(dto.ParentFamily.Id);
            family.MajorGroup = family.ParentFamily.MajorGroup ?? MajorGroup.Null;
        }
        else
        {
            family.ParentFamily = Family.Null;
            family.MajorGroup = dto.MajorGroup.Id == 0 ? MajorGroup.Null : majorGroupRepository.FindById(dto.MajorGroup.Id);
        }

        // Ids that FindById does not resolve are dropped, so stale POS group ids are skipped
        // rather than added as nulls.
        var validPosGroups = dto.ValidPosGroups.Select(x => posGroupRepository.FindById(x.Id)).Where(x => x != null).ToArray();

        family.ValidForAllPosGroups = dto.ValidForAllPosGroups;
        // Clearing before adding makes the stored groups exactly match the DTO's list.
        family.ClearPosGroups();
        family.AddPosGroups(validPosGroups!);

        styleService.Synchronize(DBTranslationKeys.FamilyStyleText(family.Id), dto.Style, family.Style);

        return family;
    }
}
