/*
 * Creates or updates a major group from its edit DTO, replaces its families, saves its
 * translatable name and registers an audit event. GetMajorGroup chooses between insert and update
 * by Id and resolves each family Id through the family repository. The group is saved before the
 * translations because the translation key is built from its Id. The work runs in Process of
 * AutoCommitMessageHandler, so no transaction is opened in this class.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Catalogue;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.MajorGroups
{
    public class SaveMajorGroupHandler : AutoCommitMessageHandler<SaveMajorGroupRequest>
    {
        private readonly IMajorGroupRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IFamilyRepository familyRepository;
        private readonly ITranslatableStringDAO translatableStringDAO;

        public SaveMajorGroupHandler(IMajorGroupRepository repository, IAuditEventDAO auditory, IFamilyRepository familyRepository, ITranslatableStringDAO translatableStringDAO)
        {
            this.repository = repository;
            this.familyRepository = familyRepository;
            this.translatableStringDAO = translatableStringDAO;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SaveMajorGroupRequest request)
        {
            var majorGroup = GetMajorGroup(request.Data);
            repository.Save(majorGroup);

            // The callback trims the string the DAO passes back and stores it as the entity's
            // Name. The audit text below and the uniqueness check in ValidateMajorGroupHandler
            // both read this Name.
            translatableStringDAO.Save(DBTranslationKeys.MajorGroupName(majorGroup.Id), request.Data.Name, delegate (string value)
            {
                majorGroup.Name = value.Trim();
            });
            auditory.Register(Services.Audit.Event(AuditEventType.MajorGroup_Save, request)
                    .Text(Res.Msg.MSG_MAJOR_GROUP_SAVED, Services.Audit.String(majorGroup))
                    .Details(Services.Audit.Details(majorGroup)));

            return new SaveCategoryResponse();
        }

        /// <summary>
        /// Id 0 means a new group; any other Id loads the stored one. Only the family list is taken
        /// from the DTO here, and the name is set later through the translation callback.
        /// </summary>
        private MajorGroup GetMajorGroup(MajorGroupForEditionDTO dto)
        {
            var item = dto.Id == 0 ?
                   new MajorGroup() :
                   repository.FindById(dto.Id);

            // Each family is fetched by the Id sent in the DTO, with one repository call per
            // entry, in DTO order. SetFamilies receives the whole array, and an empty Families
            // list yields an empty array.
            var families = dto.Families.Select(x => familyRepository.FindById(x.Id)).ToArray();

            item.SetFamilies(families);

            return item;
        }
    }
}
