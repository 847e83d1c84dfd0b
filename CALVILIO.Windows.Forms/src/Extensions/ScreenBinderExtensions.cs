/*
 * Wraps actions so they run only when the binder's UpdateModel returns true. The second overload
 * passes in the model from GetModel, read after that update.
 */
using System;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.Windows.Forms.Extensions
{
    public static class ScreenBinderExtensions
    {
        public static Action UpdateAnd<T>(this IScreenBinder<T> binder, Action action)
        {
            return () =>
                       {
                           if ( binder.UpdateModel() )
                           {
                               action();
                           }
                       };
        }

        public static Action UpdateAnd<T>(this IScreenBinder<T> binder, Action<T> action)
        {
            return () =>
                       {
                           if ( binder.UpdateModel() )
                           {
                               action( binder.GetModel() );
                           }
                       };
        }
    }
}
