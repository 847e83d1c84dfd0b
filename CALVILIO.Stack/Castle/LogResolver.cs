using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using log4net;

namespace CALVILIO.Stack.Castle
{
    /// <summary>
    /// Fills ILog dependencies with the log4net logger named after the component's implementation.
    /// </summary>
    public class LogResolver : ISubDependencyResolver
    {
        public bool CanResolve(CreationContext context, ISubDependencyResolver contextHandlerResolver, ComponentModel model, DependencyModel dependency)
        {
            return dependency.TargetType == typeof(ILog);
        }

        public object Resolve(CreationContext context, ISubDependencyResolver contextHandlerResolver, ComponentModel model, DependencyModel dependency)
        {
            return LogManager.GetLogger(model.Implementation);
        }
    }
}
