/*
 * Stores an email account from the edit form. The DTO is copied onto the existing account with the
 * same Id, or onto a new one when the lookup returns null; the account is then saved, and an audit
 * event describing it is registered. Saving comes before auditing, so the audit text and details
 * describe the account as it was saved.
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
    /// Handler for save of <see cref="EmailAccount"/> entities.
    /// </summary>
    public class SaveEmailAccountHandler : AutoCommitMessageHandler<SaveEmailAccountRequest>
    {
        private readonly IEmailAccountRepository repository = null;
        private readonly IAuditEventDAO dao = null;

        /// <summary>
        /// Base constructor for Save EmailAccount handlers.
        /// </summary>
        /// <param name="repository">Email account repository.</param>
        /// <param name="dao">Audit event service.</param>
        public SaveEmailAccountHandler(
            IEmailAccountRepository repository, IAuditEventDAO dao)
        {
            this.repository = repository;
            this.dao = dao;
        }

        /// <summary>
        /// Proccess the request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response.</returns>
        protected override AbstractMessage Process(SaveEmailAccountRequest request)
        {
            EmailAccount account = this.GetAccount(request.Data);
            this.repository.Save(account);

            // The audit event is tied to the request and carries the account's string form and its
            // details.
            this.dao.Register(Audit.Event(AuditEventType.EmailAccount_Save, request).
                Text(Res.Msg.MSG_SAVE_EMAIL_ACCOUNT, Audit.String(account)).
                Details(Audit.Details(account)));

            return new SaveEmailAccountResponse();
        }

        private EmailAccount GetAccount(EmailAccountForEditionDTO data)
        {
            // The null-coalescing fallback makes this both the update path and the create path; an
            // Id that matches no stored account produces a brand-new account.
            EmailAccount account = this.repository.FindById(data.Id) ?? new EmailAccount();

            account.Name = data.Name;
            // Password, Smtp, User and Address are trimmed, so " host " is stored as "host"; Name
            // is copied untrimmed.
            account.Password = data.Password.Trim();
            account.Port = data.Port;
            account.Smtp = data.Smtp.Trim();
            account.User = data.User.Trim();
            account.Address = data.Address.Trim();
            account.EnableSsl = data.EnableSsl;

            return account;
        }
    }
}
