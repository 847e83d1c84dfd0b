using Castle.MicroKernel.Registration;
using Castle.Windsor;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.Extensions;

public static class CastleExtensions
{
  /// <summary>
  /// Registra un componente que será devuelto cuando se resuelva el
  /// servicio <typeparamref name="TService"/>. El componente se registra
  /// con un nombre que es <code>default.{nombre de tipo del servicio}</code>
  /// </summary>
  public static void RegisterDefault<TService, TImplementation>(this IWindsorContainer container) where TService : class where TImplementation : TService
  {
    // The fixed name, e.g. "default.MyApp.IFoo", means a second default registration for the same
    // service clashes with the first.
    container.Register(Component.For<TService>().ImplementedBy<TImplementation>().Named("default.{0}".FormatWith(typeof(TService).FullName)));
  }

  /// <summary>
  /// Registra un componente que será devuelto cuando se resuelva el
  /// servicio <typeparamref name="TService"/>. El componente se registra
  /// con un nombre que es <code>default.{nombre de tipo del servicio}</code>
  /// </summary>
  public static void RegisterDefault<TService>(this IWindsorContainer container, TService instance) where TService : class
  {
    container.Register(Component.For<TService>().Instance(instance).Named("default.{0}".FormatWith(typeof(TService).FullName)));
  }
}
