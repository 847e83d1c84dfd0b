/*
 * Base for the integration API endpoints. Process adds version and CORS headers, answers OPTIONS
 * with an empty body, and then runs ValidateRequest. That check looks at the loaded server
 * settings, the Api-Token header and the module licence, then calls the subclass hook
 * MustHandleRequest. Only when every check passes does it choose gzip and call ProcessApiRequest.
 * Subclasses build bus messages with GetSender, send them through GetBusResponse and read query
 * values with the TryParse helpers. Those helpers write a 400 themselves and return false, so the
 * caller only has to return. Any exception that escapes is logged and answered as a 500 carrying
 * the exception message.
 */
using System.Net;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.ExceptionHandling;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.HttpServer.Impl;

public abstract class ApiHttpHandler : HttpHandler
{
    /// <summary>
    /// The same name appears in lowercase in the Access-Control-Allow-Headers value, so browsers
    /// may send it cross-origin.
    /// </summary>
    private const string API_TOKEN_HEADER = "Api-Token";

    private readonly ISystemEnvironment environment;
    private readonly IObjectPersister<ServerSettings> settingsStore;
    private readonly IBus bus;
    private readonly IMachineIdGenerator machineIdGenerator;
    private readonly ILicenseManager licenseManager;

    /// <summary>
    /// Called only after every check in ValidateRequest has passed. Implementations write their own
    /// response.
    /// </summary>
    protected abstract void ProcessApiRequest();

    protected ApiHttpHandler(IObjectPersister<ServerSettings> settingsStore, IBus bus, ISystemEnvironment environment, IMachineIdGenerator machineIdGenerator, ILicenseManager licenseManager)
    {
        this.settingsStore = settingsStore;
        this.bus = bus;
        this.environment = environment;
        this.machineIdGenerator = machineIdGenerator;
        this.licenseManager = licenseManager;
    }

    /// <summary>
    /// Passes the reply to ErrorResponseChecker.ThrowIfError before casting it to TResponse.
    /// Anything thrown there reaches the catch in Process and becomes a 500, unless the subclass
    /// catches it first, as CustomQueryHttpHandler does.
    /// </summary>
    protected TResponse GetBusResponse<TResponse>(AbstractMessage request) where TResponse : AbstractMessage
    {
        var busResponse = bus.Process(request);

        ErrorResponseChecker.ThrowIfError(busResponse);
        
        return busResponse.As<TResponse>();
    }

    protected override void Process()
    {
        try
        {
            // Added before any early return, so OPTIONS replies, rejections and 500s all carry the
            // version and CORS headers.
            AddVersionHeader();
            AddCorsHeaders();

            // Answered before ValidateRequest, because a CORS preflight carries no custom headers
            // and would otherwise fail the token check with a 401.
            if (IsOptionsRequest())
            {
                return;
            }
            
            // When it returns false, ValidateRequest has already written the error response.
            if (!ValidateRequest())
            {
                return;
            }

            // A missing header becomes an empty string so Contains cannot throw. This is a
            // substring test, so "gzip, deflate" also turns compression on.
            GZipResponse = (Request.Headers["Accept-Encoding"] ?? "").Contains("gzip");

            ProcessApiRequest();
        }
        catch (Exception ex)
        {
            // Catches failures from the settings, licence, bus and subclass code alike. The client
            // receives only ex.Message in the 500 body.
            Log.Warn("Error al procesar petición a la Url: {0}".F(Request.Url.LocalPath), ex);
            ReturnInternalServerError(ex.Message);
        }
    }

    private void AddVersionHeader()
    {
        Response.AddHeader("Api-Version", environment.ApplicationVersion);
    }

    private void AddCorsHeaders()
    {
        Response.AddHeader("Access-Control-Allow-Origin", "*");
        Response.AddHeader("Access-Control-Allow-Headers", "api-token, content-type, accept");
    }

    /// <summary>
    /// Has a side effect: for OPTIONS it writes the empty response before returning true.
    /// </summary>
    private bool IsOptionsRequest()
    {
        if (Request.HttpMethod == "OPTIONS")
        {
            ReturnResponse(string.Empty, string.Empty);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks run in a fixed order and the first failure ends the request. A disabled module or
    /// HTTP API gets ReturnNotImplemented, a missing or different token gets ReturnUnauthorized,
    /// and so does a refused licence. Settings are loaded again on every call.
    /// </summary>
    private bool ValidateRequest()
    {
        var settings = settingsStore.Load();
        
        if (!settings.EnableIntegrationServicesModule)
        {
            ReturnNotImplemented(Res.Msg.MSG_INTEGRATION_SERVICE_IS_NOT_ENABLED.Text());
            return false;
        }
        
        if (!settings.EnableIntegrationServicesHttpApi)
        {
            ReturnNotImplemented(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_IS_NOT_ENABLED.Text());
            return false;
        }
        
        // A missing token and a wrong token are told apart only to give the client a different
        // message.
        if (string.IsNullOrEmpty(Context.Request.Headers[API_TOKEN_HEADER]))
        {
            ReturnUnauthorized(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_TOKEN_IS_MISSING.Text());
            return false;
        }

        // Uses C# string inequality, which is ordinal and case-sensitive: "abc" does not match
        // "ABC".
        if (Context.Request.Headers[API_TOKEN_HEADER] != settings.IntegrationServicesHttpToken)
        {
            ReturnUnauthorized(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_TOKEN_IS_INVALID.Text());
            return false;
        }
        
        // Runs after the token checks, so requests without a valid token never ask the licence
        // manager for a licence.
        if (!HasValidLicense())
        {
            ReturnUnauthorized(Res.Msg.MSG_THERE_ARENT_LICENSES_AVAILABLE_FOR_MODULE.Text(ModuleNames.GetDescription("IntegrationServices")));
            return false;
        }

        // When an override returns false, nothing further is written here, so any response must
        // come from the override.
        return MustHandleRequest(settings);
    }

    private bool HasValidLicense()
    {
        // Asks for an "IntegrationServices" licence on every validated request, keyed by the id
        // that machineIdGenerator produces.
        return licenseManager.RequestLicense("IntegrationServices", machineIdGenerator.Generate());
    }

    protected virtual bool MustHandleRequest(ServerSettings settings)
    {
        return true;
    }

    /// <summary>
    /// Identifies only this server application and its machine. The user, POS and machine id are
    /// left empty, since an API call carries a token and no user session.
    /// </summary>
    protected SenderDTO GetSender()
    {
        return new SenderDTO
               {
                       ApplicationName = environment.ApplicationName,
                       ApplicationVersion = environment.ApplicationVersion,
                       LanguageCode = Language.DEFAULT.Code,
                       MachineId = string.Empty,
                       MachineName = environment.MachineName,
                       MachineType = CALVILIO.POS.Bus.Common.DTOs.MachineType.Unknown,
                       PosId = null,
                       PosName = null,
                       UserId = null,
                       UserName = null
               };
    }

    protected SerializationFormat GetSerializationFormat(HttpListenerRequest request)
    {
        // Picks Xml only when one Accept entry is exactly "application/xml". "text/xml",
        // "application/xml;q=0.9" or no Accept header at all fall back to Json.
        var isXml = request.AcceptTypes != null && request.AcceptTypes.Contains("application/xml");

        return isXml ? SerializationFormat.Xml : SerializationFormat.Json;
    }

    protected static string GetResponseContentType(SerializationFormat format)
    {
        switch (format)
        {
            case SerializationFormat.Xml:
                return "application/xml; charset=utf-8";
            case SerializationFormat.Json:
                return "application/json; charset=utf-8";
            default:
                // Reached only for a SerializationFormat value other than Xml or Json.
                throw new ArgumentOutOfRangeException("format");
        }
    }

    /// <summary>
    /// A missing or empty parameter gives defaultValue and true. Otherwise the text must match
    /// dateFormat exactly under the invariant culture. With format "yyyyMMdd", a value that has
    /// separators or a different field order fails and gets a 400 with errorMessage.
    /// </summary>
    protected bool TryParseDate(string paramName, string dateFormat, string errorMessage, DateTime defaultValue, out DateTime value)
    {
        if (string.IsNullOrEmpty(Request.QueryString[paramName]))
        {
            value = defaultValue;
            return true;
        }

        if (!DateTime.TryParseExact(Request.QueryString[paramName], dateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out value))
        {
            ReturnBadRequest(errorMessage);
            return false;
        }

        return true;
    }

    protected bool TryParseBoolean(string paramName, string errorMessage, bool defaultValue, out bool value)
    {
        if (string.IsNullOrEmpty(Request.QueryString[paramName]))
        {
            value = defaultValue;
            return true;
        }

        // bool.TryParse accepts "true" or "false" in any letter case, with surrounding whitespace.
        // "1" or "yes" produce the 400.
        if (!bool.TryParse(Request.QueryString[paramName], out value))
        {
            ReturnBadRequest(errorMessage);
            return false;
        }

        return true;
    }

    /// <summary>
    /// value stays null both when the parameter is absent and when parsing fails. Only the return
    /// value tells the two apart.
    /// </summary>
    protected bool TryParseNullableInt(string paramName, string errorMessage, out int? value)
    {
        value = null;
        
        if (string.IsNullOrEmpty(Request.QueryString[paramName]))
        {
            return true;
        }

        int parsedValue;
        if (!int.TryParse(Request.QueryString[paramName], out parsedValue))
        {
            ReturnBadRequest(errorMessage);
            return false;
        }

        value = parsedValue;

        return true;
    }

    /// <summary>
    /// Returns null rather than an empty array when the parameter is absent. "A,b" gives ["a","b"],
    /// but items are not trimmed, so "a, b" gives ["a"," b"]. ToLower uses the current culture.
    /// </summary>
    protected string[] GetArrayOfTypes(string paramName)
    {
        if (!string.IsNullOrEmpty(Request.QueryString[paramName]))
        {
            return Request.QueryString[paramName].Split(',').Select(x => x.ToLower()).ToArray();
        }

        return null;
    }

    /// <summary>
    /// An absent parameter leaves value as defaultValue. "1, 2" parses, because int.TryParse allows
    /// surrounding whitespace. "1,,2", a trailing comma or "1,x" fails on its first bad item,
    /// writes the 400 and keeps value as defaultValue.
    /// </summary>
    protected bool TryParseArrayOfInts(string paramName, string errorMessage, int[] defaultValue, out int[] value)
    {
        value = defaultValue;

        if (string.IsNullOrEmpty(Request.QueryString[paramName]))
        {
            return true;
        }
        
        List<int> parsedValues = [];

        foreach (var strValue in Request.QueryString[paramName].Split(','))
        {
            int intValue;
            
            if (int.TryParse(strValue, out intValue))
            {
                parsedValues.Add(intValue);
            }
            else
            {
                ReturnBadRequest(errorMessage);
                return false;
            }
        }

        value = parsedValues.ToArray();

        return true;
    }

    /// <summary>
    /// An absent parameter is not an error. value then keeps the initial value set on the next
    /// line. Any format Guid.TryParse recognises is accepted, with or without hyphens or braces.
    /// </summary>
    protected bool TryParseGuid(string paramName, string errorMessage, out Guid value)
    {
        value = Guid.Empty;
        var queryString = this.Request.QueryString[paramName];
        if (string.IsNullOrEmpty(queryString))
        {
            return true;
        }

        var isConvertible = Guid.TryParse(queryString, out value);

        if (isConvertible)
        {
            return true;
        }

        ReturnBadRequest(errorMessage);
        return false;
    }
}
