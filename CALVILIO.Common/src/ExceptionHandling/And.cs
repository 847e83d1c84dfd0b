/*
 * Starts a fluent exception-handling expression for TException, built on a new ExceptionDispatcher
 * for each call.
 */
using System;

namespace CALVILIO.Common.ExceptionHandling
{
    public static class And
    {
        public static OnExceptionExpression<TException> On<TException>() where TException : Exception
        {
            return new OnExceptionExpression<TException>(new ExceptionDispatcher());
        }
    }
}
