/*
 * Creates HTTP handlers by type for a web root and destroys them after use.
 */
namespace CALVILIO.POS.Infrastructure.Http
{
    public interface IHttpHandlerFactory
    {
        IHttpHandler Create(Type handlerType, string webRoot);
        
        void Destroy(IHttpHandler handler);
    }
}
