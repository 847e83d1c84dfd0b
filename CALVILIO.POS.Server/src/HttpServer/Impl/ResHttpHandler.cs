/*
 * Returns the script produced by IResScriptBuilder as JavaScript, built anew on each request.
 */
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class ResHttpHandler : HttpHandler
    {
        private readonly IResScriptBuilder builder;

        public ResHttpHandler(IResScriptBuilder builder)
        {
            this.builder = builder;
        }

        protected override void Process()
        {
            // Asks the base handler to gzip the response body.
            GZipResponse = true;

            var script = this.builder.Build();
            this.ReturnResponse(script, ContentType.FromExtension(".js"));
        }
    }
}
