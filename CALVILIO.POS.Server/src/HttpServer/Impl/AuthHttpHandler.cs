/*
 * Handles login and logout messages posted as JSON and maintains the auth-token cookie that the
 * other handlers decrypt. Login uses either the posted request or, when RestorePreviousSession is
 * set, the LoginRequest stored encrypted in the cookie. That request goes to the bus, and after
 * any non-error reply it is re-encrypted into the cookie. Logout goes to the bus and then expires
 * the cookie. Any other message type gets a 400.
 */
using System.Text;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Crypto;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.Common.System;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.HttpServer.Impl;

public class AuthHttpHandler : HttpHandler
{
    public const string COOKIE_NAME = "auth-token";

    private readonly IHttpCryptoService cryptoService;
    private readonly ISystemEnvironment environment;
    private readonly IBus bus;
    private readonly IJsonSerializer jsonSerializer;

    public AuthHttpHandler(IBus bus, IHttpCryptoService cryptoService, ISystemEnvironment environment, IJsonSerializer jsonSerializer)
    {
        this.bus = bus;
        this.cryptoService = cryptoService;
        this.environment = environment;
        this.jsonSerializer = jsonSerializer;
    }

    protected override void Process()
    {
        // These replies set or clear cookies, so they are marked non-cacheable.
        Cacheable = false;

        var request = jsonSerializer.Deserialize(Context.Request.InputStream, Context.Request.ContentEncoding);
        AbstractMessage response;

        if (request is LoginRequest)
        {
            response = HandleLogin((LoginRequest)request);
        }
        else if (request is LogoutRequest)
        {
            response = HandleLogout((LogoutRequest)request);
        }
        else
        {
            ReturnBadRequest();
            Log.Warn("Se ha recibido una petición incorrecta en AuthHandler. Tipo: {0}".F(request.GetType().Name));
            return;
        }

        var responseString = jsonSerializer.Serialize(response);

        ReturnResponse(responseString, ContentType.FromExtension("json"));
    }

    private AbstractMessage HandleLogout(LogoutRequest request)
    {
        var busResult = bus.Process(request);
        // Overwrites the cookie with an empty value dated a year in the past so the browser drops
        // it. This happens whatever the bus returned.
        SetCookie(COOKIE_NAME, "", SystemTime.Now().AddYears(-1));
        
        return busResult;
    }

    private AbstractMessage HandleLogin(LoginRequest request)
    {
        var loginResult = GetActualLoginRequest(request);
        // If no login request is available, for example a restore with no cookie or an
        // undecryptable one, the bus is skipped and an empty LoginResponse stands in as the
        // failure.
        var response = loginResult.Convert(x => bus.Process(x)).GetValueOr((AbstractMessage)LoginFailed());

        if (!(response is ErrorMessage))
        {
            // Also runs for an unsuccessful LoginResponse that is not an ErrorMessage.
            // AddAuthCookie then gives the cookie a past expiry, which removes it.
            loginResult.Apply(req => AddAuthCookie(req, response.As<LoginResponse>()));
        }
        else
        {
            // Records the error's type name for logging. The error message itself is still
            // serialized and returned to the client.
            ErrorDescription = response.GetType().Name;
        }

        return response;
    }

    private static LoginResponse LoginFailed()
    {
        return new LoginResponse();
    }

    private void AddAuthCookie(LoginRequest request, LoginResponse response)
    {
        // Set on the object that was just sent to the bus, so the stored copy replays as a restore
        // request on the next login.
        request.RestorePreviousSession = true;

        // Success with RememberMe gives 30 days. Success without it sets null below, making a
        // session cookie. Failure gives 30 days in the past.
        DateTime? expirationDate = response.Success ? SystemTime.Now().AddDays(30) : SystemTime.Now().AddDays(-30);

        if (response.Success && !request.RememberMe)
        {
            expirationDate = null;
        }

        // The whole LoginRequest is serialized to JSON, encoded as UTF-8, encrypted and stored as
        // base64. TryDecryptAuthCookie must reverse exactly this chain.
        string cookieValue = cryptoService.EncryptToBase64String(Encoding.UTF8.GetBytes(jsonSerializer.Serialize(request)));

        SetCookie(COOKIE_NAME, cookieValue, expirationDate);
    }

    private Maybe<LoginRequest> GetActualLoginRequest(LoginRequest loginRequest)
    {
        // On restore, only the flag from the posted body matters. Every other field comes from the
        // cookie.
        var res = loginRequest.RestorePreviousSession ? cryptoService.TryDecryptAuthCookie(jsonSerializer, Context.Request) : loginRequest;

        // The server's own version replaces the sender's, including for a request restored from
        // the cookie.
        res.Apply(x => x.Sender.ApplicationVersion = environment.ApplicationVersion);

        return res;
    }
}
