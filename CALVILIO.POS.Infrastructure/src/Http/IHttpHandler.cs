/*
 * Handles a single HTTP listener request and response context.
 */
using System.Net;

namespace CALVILIO.POS.Infrastructure.Http
{
    public interface IHttpHandler
    {
        void Handle(HttpListenerContext context);
    }
}
