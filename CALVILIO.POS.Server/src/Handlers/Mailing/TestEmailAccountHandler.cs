/*
 * Checks SMTP settings taken straight from the request, without loading or saving any account. The
 * tester sends a test message using the given address, server, port, user, password and SSL flag,
 * and the outcome is returned as localized text. Unlike the emailing test handler, a failure does
 * not throw; it becomes a failure message in the response.
 */
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Mailing;
using CALVILIO.POS.Infrastructure.Mailing.Impl;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Common.Messages;
using System;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
    /// <summary>
    /// Handler for test of <see cref="EmailAccount"/> entities.
    /// </summary>
    public class TestEmailAccountHandler : AutoCommitMessageHandler<TestEmailAccountRequest>
    {
        #region Construction & Destruction
        /// <summary>
        /// Base constructor for Test EmailAccount handlers.
        /// </summary>
        /// <param name="tester">Email account tester.</param>
        public TestEmailAccountHandler(IEmailTester tester)
        {
            this.tester = tester;
        }
        #endregion

        /// <summary>
        /// Proccess the request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response.</returns>
        protected override AbstractMessage Process(TestEmailAccountRequest request)
        {
            string result;

            try
            {
                // The values are passed untrimmed, exactly as the form sent them.
                tester.SendTestEmail(request.Data.Address, request.Data.Smtp, request.Data.Port, request.Data.User, request.Data.Password, request.Data.EnableSsl);
         
                result = Localize.Text(Res.Msg.MSG_TEST_EMAIL_SUCCESS, request.Data.Address); 
            }
            catch (Exception ex)
            {      
                // Every exception is caught and its formatted text is embedded in the failure
                // message, so Result is set on both paths.
                result = Localize.Text(Res.Msg.MSG_TEST_EMAIL_FAILURE, EmailTester.FormatEmailException(ex));
            }

            return new TestEmailAccountResponse() { Result = result };
        }

        #region Attribute
        /// <summary>
        /// Set once in the constructor and used for every request.
        /// </summary>
        private readonly IEmailTester tester = null;
        #endregion
    }
}
