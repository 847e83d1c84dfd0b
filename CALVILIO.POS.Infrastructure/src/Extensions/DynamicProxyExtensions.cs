/*
 * Returns the target behind a Castle DynamicProxy; any object that is not a proxy comes back
 * unchanged.
 */
using Castle.DynamicProxy;

namespace CALVILIO.POS.Infrastructure.Extensions;

public static class DynamicProxyExtensions
{
  public static object GetRealInstance(this object maybeProxy)
  {
    if (maybeProxy is not IProxyTargetAccessor accessor)
      return maybeProxy;

    return accessor.DynProxyGetTarget();
  }
}
