/*
 * Runs a caller-supplied delegate against the ITicketPrintEngine for job type T, either for its
 * effect alone or to return a TResult.
 */
using System;
using CALVILIO.POS.Domain.Printing;

namespace CALVILIO.POS.Domain.Services
{
    public interface ITicketPrintJobExecutor
    {
        void Execute<T>(Action<ITicketPrintEngine<T>> action) where T : PrintJob;

        TResult Execute<T, TResult>(Func<ITicketPrintEngine<T>, TResult> func) where T : PrintJob;
    }
}
