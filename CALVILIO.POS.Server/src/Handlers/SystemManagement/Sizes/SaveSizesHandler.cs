/*
 * Saves the whole size list sent by the client, treating that list as the complete wanted state.
 * Stored sizes missing from it are deleted. Each listed size is created or updated, gets its list
 * position as Priority and has its translated names stored. One audit event then names every size
 * that was saved or deleted.
 */
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Sizes
{
    public class SaveSizesHandler : AutoCommitMessageHandler<SaveSizesRequest>
    {
        private readonly ISizeRepository sizeRepository;
        private readonly IAuditEventDAO audit;
        private readonly ISizeAndColorDAO sizeAndColorDAO;
        private readonly ITranslatableStringDAO translatableStringDAO;

        public SaveSizesHandler(ISizeRepository sizeRepository, IAuditEventDAO audit, ISizeAndColorDAO sizeAndColorDAO,
            ITranslatableStringDAO translatableStringDAO)
        {
            this.sizeRepository = sizeRepository;
            this.audit = audit;
            this.sizeAndColorDAO = sizeAndColorDAO;
            this.translatableStringDAO = translatableStringDAO;
        }

        protected override AbstractMessage Process(SaveSizesRequest request)
        {
            var dto = request.Data;
            var allSizes = sizeRepository.FindAll();

            // A stored size counts as removed when no DTO carries its Id.
            var deletedSizes = allSizes.Where(x => dto.Sizes.All(s => s.Id != x.Id)).ToArray();
            var modifiedSizes = dto.Sizes.Select((s, index) =>
            {
                // A DTO whose Id matches no stored size creates a new size from its trimmed
                // default name. For example, the third DTO in the list gets priority 2.
                var size = allSizes.SingleOrDefault(x => x.Id == s.Id) ?? new Size(s.Name.DefaultValue.Trim(), index);
                size.Priority = index;
                // Saved before the translations, so that a new size has the Id of its translation key.
                sizeRepository.Save(size);
                // The callback writes a trimmed string into size.Name. The audit details below
                // read that Name.
                translatableStringDAO.Save(DBTranslationKeys.SizeName(size.Id), s.Name, x => size.Name = x.Trim());
                return size;
            }).ToArray();

            deletedSizes.Each(s =>
            {
                // Deletion is asserted, not tested: a removed size that has movements fails this
                // assertion instead of being skipped.
                Check.Assert(CanDeleteSizeHandler.CanDeleteSize(sizeAndColorDAO, s.Id));
                sizeRepository.Delete(s);
            });

            // The details list the saved sizes first and the deleted ones after, joined by commas.
            audit.Register(Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.Size_Save, request)
                .Text(Res.Msg.MSG_SIZES)
                .Details(string.Join(", ", modifiedSizes.Concat(deletedSizes).Select(x => x.Name))));
            return new SaveSizesResponse();
        }
    }
}
