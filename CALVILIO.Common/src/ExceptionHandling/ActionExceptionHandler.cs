/*
 * Handles an exception by passing it, cast to TException, to a caller-supplied action and then
 * returning the result fixed at construction.
 */
using System;

namespace CALVILIO.Common.ExceptionHandling
{
    public class ActionExceptionHandler<TException> : ExceptionHandler<TException> where TException : Exception
    {
        private readonly Action<TException> action;
        private readonly ExceptionHandlerResult result;

        public ActionExceptionHandler(Action<TException> action, ExceptionHandlerResult result)
        {
            this.action = action;
            this.result = result;
        }

        public override ExceptionHandlerResult Handle(Exception ex)
        {
            // The cast throws InvalidCastException when ex is not a TException, so only matching
            // exceptions may reach this handler.
            action((TException)ex);

            return result;
        }
    }
}
