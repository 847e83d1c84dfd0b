/*
 * Presenter base that takes a context: Run stores it before InternalRun, so Execute can read it.
 */
namespace CALVILIO.POS.ApplicationCore.Presenters {
    public abstract class ContextualizedPresenterBase<TContext, TResult> : ContextlessPresenterBase<TResult> where TResult : Result {

        public TContext Context { get; set; }

        public TResult Run(TContext context) {
            Context = context;
            return InternalRun();
        }
    }
}
