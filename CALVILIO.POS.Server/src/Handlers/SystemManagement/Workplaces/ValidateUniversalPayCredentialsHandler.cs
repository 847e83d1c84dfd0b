/*
 * Checks Universal Pay credentials by asking the gateway to assert the merchant and key, and
 * reports the outcome as a response rather than an error. Success gives AreValid true with an
 * empty message. Any exception is logged at info level and returned as AreValid false, with a
 * localized message that embeds the exception text.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using log4net;
using System;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Workplaces;

public class ValidateUniversalPayCredentialsHandler : AutoCommitMessageHandler<VerifyUniversalPayCredentialsRequest>
{
    private readonly IUniversalPayGateway gateway;
    private readonly ILog log;

    public ValidateUniversalPayCredentialsHandler(IUniversalPayGateway gateway, ILog log)
    {
        this.gateway = gateway;
        this.log = log;
    }

    protected override AbstractMessage Process(VerifyUniversalPayCredentialsRequest request)
    {
        try
        {
            // Every exception type is caught below, so any gateway failure ends as AreValid false
            // instead of propagating to the caller.
            gateway.AssertCredentialsAreValid(request.Merchant, request.Key);
            return new VerifyUniversalPayCredentialsResponse
            {
                AreValid = true,
                ErrorMessage = string.Empty
            };
        }
        catch (Exception ex)
        {
            // Only the merchant goes into the log line; the key is left out.
            log.Info("No es posible validar las credenciales de Universal Pay {0}".F(request.Merchant), ex);
            return new VerifyUniversalPayCredentialsResponse
            {
                AreValid = false,
                ErrorMessage = Localize.Text(Res.Msg.MSG_INVALID_UPAY_PAYMENT_CREDENTIALS, ex.Message)
            };
        }
    }
}
