/*
 * Resolves service instances by generic type or by a runtime Type.
 */
namespace CALVILIO.POS.Infrastructure.System
{
    public interface IServiceLocator
    {
        T Resolve<T>() where T : class;

        object Resolve(Type type);        
    }
}
