/*
 * Answers every request with the fixed JSON body {"isAlive": true}, marked as not cacheable.
 */
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class IsAliveHttpHandler : HttpHandler
    {
        protected override void Process()
        {
            Cacheable = false;
            ReturnResponse("{\"isAlive\": true}", ContentType.FromExtension("json"));
        }
    }
}
