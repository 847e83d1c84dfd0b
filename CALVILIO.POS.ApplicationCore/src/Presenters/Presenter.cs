/*
 * Four presenter bases, covering with or without a context and a plain or valued result. Plain
 * variants start as completed, so an Execute that does nothing reports success. Valued variants
 * start as failure and succeed only when Execute calls SetCompleted with a value.
 */
namespace CALVILIO.POS.ApplicationCore.Presenters {
    public abstract class Presenter : ContextlessPresenterBase<Result>, IPresenter<Result> {

        /// <summary>
        /// Returns the Result that Execute left, or the initial completed Result when the
        /// permission check refuses.
        /// </summary>
        public Result Run() {
            return InternalRun();
        }

        protected override Result GetInitialResult() {
            return new Result(true);
        }

        protected void SetCompleted() {
            Result = new Result(true);
        }

        protected void SetFailed() {
            Result = new Result(false);
        }
    }

    /// <summary>
    /// Run comes from the contextual base, which stores the context before the shared run.
    /// </summary>
    public abstract class PresenterWithContext<TContext> : ContextualizedPresenterBase<TContext, Result>, IPresenterWithContext<TContext, Result> {

        protected override Result GetInitialResult() {
            return new Result(true);
        }

        protected void SetCompleted() {
            Result = new Result(true);
        }

        protected void SetFailed() {
            Result = new Result(false);
        }
    }

    public abstract class Presenter<TResultValue> : ContextlessPresenterBase<Result<TResultValue>>, IPresenter<Result<TResultValue>> {

        public Result<TResultValue> Run() {
            return InternalRun();
        }

        protected override Result<TResultValue> GetInitialResult() {
            return new Result<TResultValue>();
        }

        protected void SetCompleted(TResultValue value) {
            Result = new Result<TResultValue>(value);
        }

        /// <summary>
        /// SetFailed leaves no value, so reading Value afterwards throws.
        /// </summary>
        protected void SetFailed() {
            Result = new Result<TResultValue>();
        }
    }

    /// <summary>
    /// Follows the same start-as-failure rule as Presenter&lt;TResultValue&gt;, with Run inherited
    /// from the contextual base.
    /// </summary>
    public abstract class PresenterWithContext<TContext, TResultValue> : ContextualizedPresenterBase<TContext, Result<TResultValue>>, IPresenterWithContext<TContext, Result<TResultValue>> {

        protected override Result<TResultValue> GetInitialResult() {
            return new Result<TResultValue>();
        }

        protected void SetCompleted(TResultValue value) {
            Result = new Result<TResultValue>(value);
        }

        protected void SetFailed() {
            Result = new Result<TResultValue>();
        }
    }
}
