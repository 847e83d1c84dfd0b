/*
 * Runs caller code against a ticket print engine that is resolved from the Castle Windsor kernel
 * for each call and released afterwards, including when the caller's code throws.
 */
using Castle.MicroKernel;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Services;
using System;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    /// <summary>
    /// Resolve and release the ticket print engine per print job execution request.
    /// </summary>
    public class TicketPrintJobExecutor : ITicketPrintJobExecutor
    {
        readonly IKernel kernel;

        public TicketPrintJobExecutor(IKernel kernel)
        {
            this.kernel = kernel;
        }

        /// <summary>
        /// The engine lives only for the duration of the action; keeping a reference beyond it uses
        /// an engine the kernel has already released.
        /// </summary>
        public void Execute<T>(Action<ITicketPrintEngine<T>> action) where T : PrintJob
        {
            var position = GetEngine<T>();
            try
            {
                action(position);
            }
            finally
            {
                ReleaseEngine(position);
            }
        }

        public TResult Execute<T, TResult>(Func<ITicketPrintEngine<T>, TResult> func) where T : PrintJob
        {
            var position = GetEngine<T>();
            try
            {
                return func(position);
            }
            finally
            {
                ReleaseEngine(position);
            }
        }

        /// <summary>
        /// Virtual so a subclass can supply engines without the container; it must then also
        /// override `ReleaseEngine` to match.
        /// </summary>
        protected virtual ITicketPrintEngine<T> GetEngine<T>() where T : PrintJob
        {
            return this.kernel.Resolve<ITicketPrintEngine<T>>();
        }

        protected virtual void ReleaseEngine<T>(ITicketPrintEngine<T> engine) where T : PrintJob
        {
            this.kernel.ReleaseComponent(engine);
        }
    }
}
