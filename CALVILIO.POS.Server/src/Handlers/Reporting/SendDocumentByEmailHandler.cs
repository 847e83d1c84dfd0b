/*
 * Emails a report document through a configured email account and reports any failure in the
 * response instead of throwing. The document arrives as Base64 text and is decoded into bytes,
 * which are attached under the given file name.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using log4net;
using static CALVILIO.POS.Bus.Security.DTOs.AuditEventType;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class SendDocumentByEmailHandler : AutoCommitMessageHandler<SendDocumentByEmailRequest>
{
    private readonly IAuditEventDAO auditory;
    private readonly ILog log;
    private readonly IEmailAccountRepository accountRepository;

    public SendDocumentByEmailHandler(
        ILog log,
        IAuditEventDAO auditory,
        IEmailAccountRepository accountRepository)
    {
        this.log = log;
        this.auditory = auditory;
        this.accountRepository = accountRepository;
    }

    protected override AbstractMessage Process(SendDocumentByEmailRequest request)
    {
        var response = new SendDocumentByEmailResponse();

        // Everything inside the try is caught below, including the account lookup and the Base64
        // decoding, which throws FormatException on malformed input.
        try
        {
            var account = accountRepository.FindById(request.EmailAccountId);
            account.Send(request.To,
                request.Subject, request.Body, request.ReportFileName,
                Convert.FromBase64String(request.Base64DocumentContent));

            // Registered only after Send returns, so failed sends are logged but not audited.
            auditory.Register(Audit.Event(Report_SendByMail, request)
                .Text(Res.Msg.MSG_REPORT_SEND_EMAIL, request.To, request.ReportFileName));
        }
        catch(Exception ex)
        {
            log.Error("No se ha podido enviar el informe {0} a {1}".F(request.ReportFileName, request.To), ex);
            // The caller sees the exception message in ErrorMessage; apart from that field, the
            // response is the same as on success.
            response.ErrorMessage = ex.Message;
        }

        return response;
    }
}
