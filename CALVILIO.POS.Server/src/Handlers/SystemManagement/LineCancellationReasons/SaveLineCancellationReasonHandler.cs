/*
 * Creates or updates a line cancellation reason from its edit DTO, stores its translatable text
 * and registers an audit event, all inside one UnitOfWork transaction. GetLineCancellationReason
 * chooses between insert and update by the DTO Id and copies the editable fields. The entity is
 * saved before the translations because the translation key is built from its Id, which a new
 * record only has after Save. Commit comes last, so an exception in any step leaves the using
 * block without committing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using System;


namespace CALVILIO.POS.Server.Handlers.SystemManagement.LineCancellationReasons
{
    public class SaveLineCancellationReasonHandler : AbstractMessageHandler<SaveLineCancellationReasonRequest>
    {
		private readonly ILineCancellationReasonRepository repository;
		private readonly IAuditEventDAO auditory;
		private readonly ITranslatableStringDAO translatableStringDAO;

		public SaveLineCancellationReasonHandler(ILineCancellationReasonRepository repository, IAuditEventDAO auditory, ITranslatableStringDAO translatableStringDAO)
		{
			this.repository = repository;
			this.auditory = auditory;
			this.translatableStringDAO = translatableStringDAO;
        }

        public override AbstractMessage Handle(SaveLineCancellationReasonRequest message)
        {
            using (var t = UnitOfWork.Current.BeginTransaction())
            {
                var reason = GetLineCancellationReason(message.Data);
                repository.Save(reason);

                // The key depends on reason.Id, which is why repository.Save must run first. The
                // callback assigns the string the DAO hands back to reason.Text, replacing the
                // trimmed default set in GetLineCancellationReason.
                translatableStringDAO.Save(DBTranslationKeys.LineCancellationReasonText(reason.Id), message.Data.Text, x =>
                {
                    reason.Text = x;
                });

                // Registered after the translation step, so the audit string and details describe
                // the entity with the text set by the callback.
                auditory.Register(Services.Audit
                            .Event(AuditEventType.LineCancellationReason_Save, message)
                            .Text(Res.Msg.MSG_PREDEFINED_NOTE_SAVED, Services.Audit.String(reason))
                            .Details(Services.Audit.Details(reason)));

                t.Commit();
            }

            return new SaveLineCancellationReasonResponse();
        }

        /// <summary>
        /// Id 0 means a new entity; any other Id loads the stored one, and its Text, Priority,
        /// GenerateLoss and PrintInKitckenPrinter are overwritten in place.
        /// </summary>
        private LineCancellationReason GetLineCancellationReason(LineCancellationReasonForEditionDTO dto)
        {
            var item = dto.Id == 0 ?
                new LineCancellationReason() :
                repository.FindById(dto.Id);

            // Only the default value of the translatable text is copied here, with whitespace
            // trimmed; for example "  Burnt  " becomes "Burnt".
            item.Text = dto.Text.DefaultValue.Trim();
            item.Priority = dto.Priority;
            item.GenerateLoss = dto.GenerateLoss;
            item.PrintInKitckenPrinter = dto.PrintInKitckenPrinter;

            return item;
        }
    }
}
