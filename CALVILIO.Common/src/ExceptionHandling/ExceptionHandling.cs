/*
 * Runs an action under declarative retry and error-handling rules. Try.To calls the action in a
 * loop; when it throws, it asks an IExceptionHandler whether it can handle the exception, then
 * acts on the ExceptionHandlerResult: Retry runs the action again, Rethrow propagates the original
 * exception, Handled ends the call without an error. ExceptionDispatcher keeps an ordered list of
 * typed handlers, registered fluently through OnExceptionExpression, and delegates to the first
 * whose type matches. The finally policy runs once when Try.To finishes, not between retries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace CALVILIO.Common.ExceptionHandling
{    
    public enum ExceptionHandlerResult
    {
        Retry,
        Rethrow,
        Handled
    }

    public class ExceptionDispatcher : IExceptionHandler
    {
        public bool CanHandle(Exception ex)
        {
            // An empty dispatcher returns false here, so Try.To rethrows every exception.
            return policies.Any(p => p.CanHandle(ex));
        }        

        public ExceptionHandlerResult Handle(Exception ex)
        {
            // Picks the first matching handler in registration order; First throws
            // InvalidOperationException if none matches, so CanHandle has to be checked first, as
            // Try.To does.
            return policies.First(p => p.CanHandle(ex)).Handle(ex);
        }

        /// <summary>
        /// Starts a fluent rule, e.g.
        /// dispatcher.On&lt;IOException&gt;().Retry(3).On&lt;TimeoutException&gt;().Do(log); each
        /// rule method registers a handler and returns the dispatcher for the next On.
        /// </summary>
        public OnExceptionExpression<TException> On<TException>() where TException : Exception
        {
            return new OnExceptionExpression<TException>(this);
        }

        public void Register(IExceptionHandler handler)
        {
            policies.Add(handler);
        }

        /// <summary>
        /// Order matters: a handler for Exception registered before one for IOException takes
        /// IOExceptions too, and the later handler is never reached.
        /// </summary>
        readonly List<IExceptionHandler> policies = new List<IExceptionHandler>();        
    }

    public class OnExceptionExpression<TException> where TException : Exception
    {
        public OnExceptionExpression(ExceptionDispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public ExceptionDispatcher Retry(int times)
        {
            dispatcher.Register(new RetryActionHandler<TException>(times, 0));

            return dispatcher;
        }

        public ExceptionDispatcher Retry(int times, int milisBetweenRetries)
        {
            dispatcher.Register(new RetryActionHandler<TException>(times, milisBetweenRetries));

            return dispatcher;
        }

        public ExceptionDispatcher RetryWhile(Func<TException, bool> condition)
        {
            dispatcher.Register(new RetryExceptionHandler<TException>(condition));

            return dispatcher;
        }

        public ExceptionDispatcher Throw(Func<TException, Exception> translator)
        {
            dispatcher.Register(new ThrowExceptionHandler<TException>(translator));

            return dispatcher;
        }

        public ExceptionDispatcher Do(Action<TException> action)
        {
            // The Handled result makes Try.To return without rethrowing.
            dispatcher.Register(new ActionExceptionHandler<TException>(action, ExceptionHandlerResult.Handled));

            return dispatcher;
        }

        public ExceptionDispatcher RethrowAfter(Action<TException> action)
        {
            // Same as Do except the handler is built with Rethrow, so Try.To propagates the
            // original exception.
            dispatcher.Register(new ActionExceptionHandler<TException>(action, ExceptionHandlerResult.Rethrow));

            return dispatcher;
        }

        readonly ExceptionDispatcher dispatcher;
    }

    public interface IExceptionHandler
    {
        bool CanHandle(Exception ex);
        ExceptionHandlerResult Handle(Exception ex);
    }

    public abstract class ExceptionHandler<TException> : IExceptionHandler where TException : Exception
    {
        public bool CanHandle(Exception ex)
        {
            // Matches TException and any type derived from it, since IsAssignableFrom tests the
            // exception's runtime type.
            return typeof(TException).IsAssignableFrom(ex.GetType());
        }

        public abstract ExceptionHandlerResult Handle(Exception ex);
    }
    
    public class RetryActionHandler<TException> : ExceptionHandler<TException> where TException : Exception
    {
        public RetryActionHandler(int retries, int milisBetweenRetry)
        {
            this.retries = retries;
            this.milisBetweenRetry = milisBetweenRetry;
        }

        public override ExceptionHandlerResult Handle(Exception ex)
        {
            // The counter lives on the handler instance. With times = 3: the first failure leaves
            // 2 and retries, the second leaves 1 and retries, the third reaches 0 and rethrows, so
            // the action runs three times; times of 0 or 1 rethrow at the first failure. The
            // counter is not reset, so a later Try.To with the same dispatcher starts from what is
            // left.
            retries--;
            // The pause also happens on the failure that ends in Rethrow.
            Thread.Sleep(milisBetweenRetry);

            return retries <= 0 ? ExceptionHandlerResult.Rethrow : ExceptionHandlerResult.Retry;
        }

        int retries;
        readonly int milisBetweenRetry;
    }

    public class RetryExceptionHandler<TException> : ExceptionHandler<TException> where TException : Exception
    {
        public RetryExceptionHandler(Func<TException, bool> condition)
        {
            this.condition = condition;
        }

        public override ExceptionHandlerResult Handle(Exception ex)
        {
            // The cast holds because Try.To calls Handle only after CanHandle matched the type; a
            // false condition stops retrying.
            if (!condition((TException)ex))
            {
                return ExceptionHandlerResult.Rethrow;
            }

            return ExceptionHandlerResult.Retry;
        }

        readonly Func<TException, bool> condition;
    }

    public class ThrowExceptionHandler<TException> : ExceptionHandler<TException> where TException : Exception
    {
        public ThrowExceptionHandler(Func<TException, Exception> translator)
        {
            this.translator = translator;
        }
        
        public override ExceptionHandlerResult Handle(Exception ex)
        {
            // Never returns a result: the translated exception replaces the original one in
            // Try.To.
            throw translator((TException) ex);
        }

        readonly Func<TException, Exception> translator;
    }

    public interface IFinallyPolicy
    {
        void Execute();
    }
    
    public class FinallyPolicy : IFinallyPolicy
    {
        public FinallyPolicy(Action finallyAction)
        {
            this.finallyAction = finallyAction;
        }

        public void Execute()
        {
            finallyAction();
        }

        readonly Action finallyAction;
    }

    public static class Finally
    {
        public static IFinallyPolicy Do(Action action)
        {
            return new FinallyPolicy(action);
        }
    }

    public static class Try
    {
        public static void To(Action action, IExceptionHandler exceptionHandler)
        {
            To(action, exceptionHandler, Finally.Do(()=>{ }));
        }

        public static void To(Action action, IExceptionHandler exceptionHandler, IFinallyPolicy finallyAction)
        {
            while (true)
            {
                // Reset on each pass; the finally block reads it to decide whether this pass ends
                // the call.
                var retry = false;
                try
                {
                    action();
                    break;
                }
                
                catch (Exception ex)
                {
                    if (!exceptionHandler.CanHandle(ex))
                    {
                        throw;
                    }

                    var result = exceptionHandler.Handle(ex);
                    switch (result)
                    {
                        case ExceptionHandlerResult.Retry:
                            retry = true;
                            break;

                        case ExceptionHandlerResult.Rethrow:
                            throw;

                        case ExceptionHandlerResult.Handled:
                            return;
                    }

                    // Reached only for a result outside the three named values, which is rethrown
                    // as well.
                    if (!retry) throw;

                    //continue the while loop...
                }

                finally
                {
                    // Skipped while retrying, so the finally action runs once, after the last
                    // attempt, whether it succeeded, was handled or threw.
                    if (!retry)
                    {
                        finallyAction.Execute();
                    }
                }
            }
        }
    }
    
}
