/*
 * Adds authorization to the generic bus endpoint. A message passes if the test switch is on, its
 * exact type is in the anonymous list, or it is hub-to-hub traffic. Otherwise the auth cookie must
 * decrypt to a login whose user name matches the message sender's, ignoring case. A missing or
 * unreadable cookie gives false, which BusHttpHandler answers with 401.
 */
using System;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Bus.Licensing.Messages;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Verifactu.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Crypto;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.HttpServer.Impl;

public class AuthBusHttpHandler : BusHttpHandler
{
    /// <summary>
    /// Types allowed without a login cookie. They are matched by exact runtime type, so subclasses
    /// of these messages are not let through by this list.
    /// </summary>
    private static readonly Type[] ANONYMOUS_REQUESTS =
    [
        typeof(GetAllPosRequest),
        typeof(GetAvailableLanguagesRequest),
        typeof(GetWebAdminDefaultsRequest),
        typeof(GrantClientLicensesRequest),
        typeof(GrantClientLicensesRequest),
        typeof(GetLicenseContainerRequest),
        typeof(GetServerStateRequest),
        typeof(ImportDataRequest),
        typeof(ValidateDataRequest),
        typeof(ExportDataRequest),
        typeof(ExportMasterDataRequest),
        typeof(ValidateDataRequest),
        typeof(GetVerifactuIssuesRequest),
        typeof(GetTelemetrySettingsRequest)
    ];

    private readonly IHttpCryptoService cryptoService;

    /// <summary>
    /// Static, so setting it skips authorization for every instance in the process.
    /// </summary>
    public static bool IgnoreAuthorizationForTest { get; set; }

    public AuthBusHttpHandler(IBus bus, IJsonSerializer jsonSerializer, IHttpCryptoService cryptoService) : base(bus, jsonSerializer)
    {
        this.cryptoService = cryptoService;
    }

    protected override bool IsAuthorized(AbstractMessage request)
    {
        if (IgnoreAuthorizationForTest)
        {
            return true;
        }

        if (ANONYMOUS_REQUESTS.Contains(request.GetType()))
        {
            return true;
        }
        
        if (request is IHubClientToHubMessage)
        {
            return true;
        }

        // Both names are lowered with the invariant culture, so "Admin" in the cookie matches a
        // sender named "admin". Without a decryptable cookie, GetValueOr returns false.
        var result = cryptoService.TryDecryptAuthCookie(jsonSerializer, Context.Request).Convert(x => x.UserName.ToLowerInvariant() == request.Sender.UserName.ToLowerInvariant());

        return result.GetValueOr(false);
    }
}
