/*
 * Like IPresenter, except that Run takes a TContext value to work on.
 */
using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.ApplicationCore.Presenters
{
    public interface IPresenterWithContext<TContext, TResult> where TResult : Result
    {
        TResult Run(TContext context);
        TResult Result { get; }
    }
}
