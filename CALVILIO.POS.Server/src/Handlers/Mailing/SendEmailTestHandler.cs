/*
 * Sends a test of an emailing built from the request's own values. The chosen account is loaded by
 * Id, a transient Emailing is assembled from the request's subject, content and images, and its
 * SendTest method mails it to the given recipient. Any exception from sending is rethrown as a
 * ServerException carrying a formatted message, so the caller receives a failure rather than a
 * result text.
 */
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Infrastructure.Mailing.Impl;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
    /// <summary>
    /// Handler for <see cref="Emailing"/> entities.
    /// </summary>
    public class SendEmailTestHandler : AutoCommitMessageHandler<SendEmailingTestRequest>
    {
        private readonly IEmailAccountRepository accountRepository = null;
        
        /// <summary>
        /// Base constructor for SendEmailTest handlers.
        /// </summary>
        /// <param name="accountRepository">Email account repository.</param>
        public SendEmailTestHandler(IEmailAccountRepository accountRepository)
        {
            this.accountRepository = accountRepository;
        }

        /// <summary>
        /// Proccess the request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response.</returns>
        protected override AbstractMessage Process(SendEmailingTestRequest request)
        {
            EmailAccount account = this.accountRepository.FindById(request.EmailAccount.Id);
            
            // This Emailing is built in memory and is never passed to a repository, so a test
            // leaves stored emailings untouched.
            Emailing emailing = new Emailing()
                                    {
                                        HeaderImage = request.Emailing.HeaderImage,
                                        FooterImage = request.Emailing.FooterImage,
                                        Content = request.Emailing.Content,
                                        Subject = request.Emailing.Subject,
                                        EmailAccount = account
                                    };

            // Catching System.Exception covers every sending error, and FormatEmailException turns
            // the error into the message text.
            try { emailing.SendTest(request.To); }
            catch (System.Exception ex) { throw new ServerException(EmailTester.FormatEmailException(ex)); }

            return new SendEmailingTestResponse();
        }
    }
}
