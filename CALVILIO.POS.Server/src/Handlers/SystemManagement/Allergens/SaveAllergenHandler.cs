/*
 * Stores an allergen from its edition DTO and records an audit event. GetAllergen loads or creates
 * the entity, copies the trimmed default name and reconciles the image through SynchronizeImage.
 * Process then saves the entity, saves the name's translations under a key built from the
 * allergen's Id, and registers the audit event.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Catalogue;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Allergens
{
    public class SaveAllergenHandler : AutoCommitMessageHandler<SaveAllergenRequest>
    {
        private readonly IAllergenRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IImageDAO dao;
        private readonly ITranslatableStringDAO translatableStringDAO;

        public SaveAllergenHandler(IAllergenRepository repository, IAuditEventDAO auditory, IImageDAO dao, ITranslatableStringDAO translatableStringDAO)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.dao = dao;
            this.translatableStringDAO = translatableStringDAO;
        }

        protected override AbstractMessage Process(SaveAllergenRequest request)
        {
            var allergen = GetAllergen(request.Data);

            repository.Save(allergen);

            // This runs after repository.Save, so the key uses the Id the allergen holds once
            // saved; the callback lets the DAO write a text back into allergen.Name before the
            // audit text is built.
            translatableStringDAO.Save(DBTranslationKeys.AllergenName(allergen.Id), request.Data.Name, x => { allergen.Name = x; });

            var auditEvent = Audit
                .Event(AuditEventType.Allergen_Save, request)
                .Text(Msg.MSG_ALLERGEN_SAVED, Audit.String(allergen));
            auditory.Register(auditEvent);

            return new SaveAllergenResponse();
        }

        private Allergen GetAllergen(AllergenForEditionDTO dto)
        {
            // Id 0 marks a new allergen, as sent by the create or duplicate forms; any other Id
            // loads the stored record to overwrite.
            var allergen = dto.Id == 0 ? new Allergen() : repository.FindById(dto.Id);
            // Only the default text goes on the entity, trimmed, so "  Gluten " becomes "Gluten";
            // the other translations are stored through translatableStringDAO.
            allergen.Name = dto.Name.DefaultValue.Trim();
            SynchronizeImage(dto, allergen);

            return allergen;
        }

        private void SynchronizeImage(AllergenForEditionDTO newAllergen, Allergen existingAllergen)
        {
            // Null or zero-length content means the allergen is to have no image: the current one
            // is removed and ImageId is reset to Guid.Empty.
            if (newAllergen.ImageContent == null || newAllergen.ImageContent.Length == 0)
            {
                dao.Remove(existingAllergen.ImageId);
                existingAllergen.ImageId = System.Guid.Empty;
                return;
            }
            else
            {
                var image = dao.FindById(existingAllergen.ImageId);
                // A new image is stored when none is found for the current ImageId or when its
                // bytes differ. Identical bytes leave ImageId unchanged and write nothing.
                if (image is null || System.MemoryExtensions.SequenceEqual<byte>(image.Content, newAllergen.ImageContent) is false)
                {
                    var newImage = new CALVILIO.POS.Bus.Common.DTOs.ImageDTO { Content = newAllergen.ImageContent };
                    dao.Add(newImage);
                    dao.Remove(existingAllergen.ImageId);
                    existingAllergen.ImageId = newImage.Id;
                }
            }
        }
    }
}
