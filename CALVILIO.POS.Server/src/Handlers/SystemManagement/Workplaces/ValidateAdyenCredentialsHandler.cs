/*
 * Checks Adyen credentials entered for a workplace by asking the gateway to assert them, and
 * reports the outcome as a response rather than an error. Success gives AreValid true with an
 * empty message. Any exception is logged at info level and returned as AreValid false, with a
 * localized message that embeds the exception text.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using log4net;
using System;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Workplaces;

public class ValidateAdyenCredentialsHandler : AutoCommitMessageHandler<VerifyAdyenCredentialsRequest>
{
    private readonly IAdyenGateway gateway;
    private readonly ILog log;

    public ValidateAdyenCredentialsHandler(IAdyenGateway gateway, ILog log)
    {
        this.gateway = gateway;
        this.log = log;
    }

    protected override AbstractMessage Process(VerifyAdyenCredentialsRequest request)
    {
        try
        {
            // Every exception type is caught below, so any gateway failure ends as AreValid false
            // instead of propagating to the caller.
            gateway.AssertCredentialsAreValid(request.MerchantAccount, request.Store, request.ApiKey, request.ClientKey, request.GoogleMerchantId);
            return new VerifyAdyenCredentialsResponse
            {
                AreValid = true,
                ErrorMessage = string.Empty
            };
        }
        catch (Exception ex)
        {
            // The log line includes the merchant account, client key and Google merchant id, but
            // not the API key or the store.
            log.Info("No es posible validar las credenciales de Adyen {0}/{1}/{2}".F(request.MerchantAccount, request.ClientKey, request.GoogleMerchantId), ex);
            return new VerifyAdyenCredentialsResponse
            {
                AreValid = false,
                ErrorMessage = Localize.Text(Res.Msg.MSG_INVALID_ADYEN_PAYMENT_CREDENTIALS, ex.Message)
            };
        }
    }
}
