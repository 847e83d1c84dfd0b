/*
 * Base presenter contract: Run executes the presenter, and the outcome is also exposed through
 * Result.
 */
using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.ApplicationCore.Presenters
{
    public interface IPresenter<TResult> where TResult : Result
    {
        TResult Run();
        TResult Result { get; }
    }
}
