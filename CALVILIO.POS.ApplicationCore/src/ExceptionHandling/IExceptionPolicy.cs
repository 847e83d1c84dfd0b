/*
 * Per-exception-type policy: Handle reports whether it handled the exception; Retries is
 * write-only.
 */
using System;

namespace CALVILIO.POS.ApplicationCore.ExceptionHandling {
    public interface IExceptionPolicy<T> where T:Exception{
        bool Handle(T ex);
        int Retries { set; }
    }
}
