/*
 * Stores an emailing from the edit form. The DTO values are copied onto the existing emailing with
 * the same Id, or onto a new one when none is found, and the sending account is resolved by its Id
 * through the account repository. The emailing is then saved, and an audit event describing it is
 * registered afterwards.
 */
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
    /// <summary>
    /// Handler for save of <see cref="Emailing"/> entities.
    /// </summary>
    public class SaveEmailingHandler : AutoCommitMessageHandler<SaveEmailingRequest>
    {
        private readonly IEmailingRepository repository = null;
        private readonly IAuditEventDAO dao = null;
        private readonly IEmailAccountRepository accountRepository = null;

        /// <summary>
        /// Base constructor for Save Emailing handlers.
        /// </summary>
        /// <param name="repository">Emailing repository.</param>
        /// <param name="dao">Audit event service.</param>
        /// <param name="accountRepository">Email account repository.</param>
        public SaveEmailingHandler(
            IEmailingRepository repository, IAuditEventDAO dao, IEmailAccountRepository accountRepository)
        {
            this.repository = repository;
            this.dao = dao;
            this.accountRepository = accountRepository;
        }

        /// <summary>
        /// Proccess the request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response.</returns>
        protected override AbstractMessage Process(SaveEmailingRequest request)
        {
            Emailing emailing = this.GetEmailing(request.Data);
            this.repository.Save(emailing);

            this.dao.Register(Audit.Event(AuditEventType.Emailing_Save, request).
                Text(Res.Msg.MSG_SAVE_EMAILING, Audit.String(emailing)).
                Details(Audit.Details(emailing)));

            return new SaveEmailingResponse();
        }

        private Emailing GetEmailing(EmailingForEditionDTO data)
        {
            // A null lookup result falls back to a new Emailing, so one path covers both creating
            // and updating.
            Emailing emailing = this.repository.FindById(data.Id) ?? new Emailing();

            emailing.Content = data.Content;
            // Only Subject is trimmed; Content and the header and footer images are kept exactly
            // as sent.
            emailing.Subject = data.Subject.Trim();
            emailing.HeaderImage = data.HeaderImage;
            emailing.FooterImage = data.FooterImage;

            // The DTO supplies only the account's Id, and the entity is reloaded here so the
            // emailing references the stored account rather than client data. Whatever the lookup
            // returns, including null, is assigned as is.
            emailing.EmailAccount = this.accountRepository.FindById(data.EmailAccount.Id);

            return emailing;
        }
    }
}
