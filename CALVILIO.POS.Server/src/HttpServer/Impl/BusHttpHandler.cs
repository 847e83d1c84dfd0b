/*
 * Generic JSON bus endpoint. It deserializes the posted message, asks IsAuthorized (always true
 * here, overridden in AuthBusHttpHandler), sends the message through the bus and writes the
 * serialized reply. Error replies are returned in the same way, with their type name kept in
 * ErrorDescription.
 */
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.HttpServer.Impl;

public class BusHttpHandler : HttpHandler
{
    private readonly IBus bus;
    protected readonly IJsonSerializer jsonSerializer;

    public BusHttpHandler(IBus bus, IJsonSerializer jsonSerializer)
    {
        this.bus = bus;
        this.jsonSerializer = jsonSerializer;
    }

    protected override void Process()
    {
        Cacheable = false;
        var request = jsonSerializer.Deserialize(Context.Request.InputStream, Context.Request.ContentEncoding);

        if (!IsAuthorized(request))
        {
            ReturnUnauthorized();
            return;
        }

        var response = bus.Process(request);

        var jsonResponse = jsonSerializer.Serialize(response);

        if (response is ErrorMessage)
        {
            ErrorDescription = response.GetType().Name;
        }
             
        // Compresses only replies over 1024 characters. A 900-character reply goes out
        // uncompressed. Length counts characters, not bytes.
        GZipResponse = jsonResponse.Length > 1024;
        ReturnResponse(jsonResponse, ContentType.FromExtension("json"));
    }

    /// <summary>
    /// Returning false gives a 401 before the message reaches the bus.
    /// </summary>
    protected virtual bool IsAuthorized(AbstractMessage request)
    {
        return true;
    }
}
