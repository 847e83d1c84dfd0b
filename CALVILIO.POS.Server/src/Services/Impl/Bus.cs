/*
 * Dispatches each incoming message to its handler and turns the result, or any exception, into a
 * reply message. Process sets the thread's localizer to the sender's language, rejects senders
 * running another application version, resolves AbstractMessageHandler<T> for the message's
 * runtime type from the Castle kernel, and runs it through HandleAndRetryDBError, which repeats
 * the call after certain database errors. Elapsed time goes to telemetry, and with debug logging
 * memory use also goes to the log. The handler and the localizer are released in finally even when
 * resolution or handling fails.
 */
using log4net;
using Castle.MicroKernel;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using System.Diagnostics;
using CALVILIO.POS.Server.Exceptions;
using CALVILIO.POS.Bus.Common.DTOs;
using System.Threading;
using CALVILIO.POS.Server.Handlers;
using CALVILIO.POS.Server.Handlers.Common;
using Microsoft.Data.SqlClient;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class Bus : CALVILIO.POS.Bus.IBus
    {
        /// <summary>
        /// Handle runs at most 6 times: the first call plus 5 retries.
        /// </summary>
        const int MAX_RETRIES_ON_DB_EXCEPTION = 5;
        private readonly ILog logger;
        private readonly IKernel kernel;
        private readonly ILocalizerFactory localizerFactory;
        private readonly ISystemEnvironment environment;
        private readonly ITelemetry telemetry;

        public Bus(ILog logger, 
                   IKernel kernel,
                   ILocalizerFactory localizerFactory,
                   ISystemEnvironment environment,
                   ITelemetry telemetry)
        {
            this.logger = logger;
            this.localizerFactory = localizerFactory;
            this.environment = environment;
            this.telemetry = telemetry;
            this.kernel = kernel;
        }

        public AbstractMessage Process(AbstractMessage message)
        {
            AbstractMessage result;
            IMessageHandler? handler = null;
            ILocalizer? localizer = null;
            var stopWatch = Stopwatch.StartNew();
            long memoryBefore = 0;

            try
            {
                if (logger.IsDebugEnabled) 
                {
                    // Integer division gives whole megabytes, so 1,572,864 bytes counts as 1 MB,
                    // and the measurement is taken only when debug logging is on.
                    memoryBefore = GC.GetTotalMemory(false) / (1024 * 1024);
                    logger.DebugFormat("[SRV] - Recibido: {0}", message.GetType().Name);
                }

                // The per-thread localizer keeps its default language unless the sender supplies a
                // code.
                localizer = localizerFactory.GetCurrentThreadLocalizer();
                if (!string.IsNullOrEmpty(message.Sender.LanguageCode))
                {
                    localizer.SetLanguageCode(message.Sender.LanguageCode);
                }

                CheckVersionCompatibility(message);
                // A message of type X resolves AbstractMessageHandler<X>; if the kernel has no
                // such handler, Resolve throws and the error becomes the reply.
                var handlerType = typeof(AbstractMessageHandler<>).MakeGenericType(message.GetType());
                handler = (IMessageHandler)kernel.Resolve(handlerType);
                result = HandleAndRetryDBError(message, handler);

                var elapsedMilliseconds = stopWatch.ElapsedMilliseconds; 
                if (logger.IsDebugEnabled)
                {
                    var memoryAfter = GC.GetTotalMemory(false) / (1024 * 1024);
                    var currentMemory = memoryAfter - memoryBefore;
                    // The sign is written separately from Math.Abs, so 120 MB before and 118 MB
                    // after logs as "118MB (-2)".
                    logger.DebugFormat("[SRV] - Enviado: {0} ({1}ms) [{2}MB ({3}{4})]", result.GetType().Name, elapsedMilliseconds, memoryAfter, currentMemory >= 0 ? "+" : "-", Math.Abs(currentMemory));
                }

                // Telemetry is recorded only for messages that complete; failures skip it.
                this.telemetry.Request(message, elapsedMilliseconds);
            }
            catch (System.Exception ex)
            {
                // Every exception, including a version mismatch or exhausted retries, is turned
                // into a reply message instead of escaping.
                result = ExceptionTranslator.LogAndTranslate(message, ex);
            }
            finally
            {
                if(handler != null) 
                { 
                    // Hands the resolved handler back to the container so that its lifetime ends
                    // with this message.
                    kernel.ReleaseComponent(handler); 
                }
                
                if(localizer != null) 
                {
                    localizerFactory.Destroy(localizer);
                }
            }

            return result;
        }

        private AbstractMessage HandleAndRetryDBError(AbstractMessage request, IMessageHandler handler) 
        {
            var currentRetries = 0; 
            AbstractMessage result;

            while(true)
            {
                try
                {
                    result = handler.Handle(request);
                    break;
                }
                catch(Exception ex) 
                {
                    // Post-increment means the first failure is checked with 0, the sixth with 5.
                    if(CannotRecoverFromDBError(ex, currentRetries++)) 
                    {
                        // A bare throw keeps the original stack trace for the translator in
                        // Process.
                        throw;
                    }
                  

                    logger.WarnFormat("Se ha producido un error recuperable en la BD al ejecutar {0}. Se reintentará la operación. Mensaje de Error: {1}", 
                                                        request.GetType().Name, 
                                                        ex.Message);
                    // The 100 ms pause gives competing transactions time to finish before the
                    // retry.
                    Thread.Sleep(100);
                }
            }

            return result;
        }
        
        private static bool CannotRecoverFromDBError(Exception maybeDbException, int currentRetries) 
        {
            // Checked first, so after 5 retries even a deadlock is no longer retried.
            if(currentRetries == MAX_RETRIES_ON_DB_EXCEPTION) 
            { 
                return true; 
            }

            var sqlEx = maybeDbException.UnWrapSqlException();
            // Errors that carry no SQL exception are never retried.
            if(sqlEx is null) { return true; }

            if(sqlEx.IsSqlDeadlock())
            {
                return false;
            }

            var constraintsToAllowRetry = new [] { "SalesOrder", "DeliveryNote", "Invoice", "PurchaseOrder", "IncomingDeliveryNote", "PurchaseInvoice" };
            
            // Matching is by substring of the message, so a unique violation mentioning "Invoice"
            // is retried, while a unique violation on any other name is rethrown.
            if(sqlEx.IsUniqueViolation() && constraintsToAllowRetry.Any(constraint => sqlEx.Message.Contains(constraint))) 
            {
                // Race conditions show up as unique constraint violations on these documents
                return false;
            }

            return true;
        }

        private void CheckVersionCompatibility(AbstractMessage request)
        {
            // Hub client messages skip the version check.
            if (request is IHubClientToHubMessage) { return; } //don't care about this

            // Versions must match exactly, so both older and newer clients are rejected.
            if (request.Sender.ApplicationVersion == environment.ApplicationVersion) { return; }

            VersionCompatibilityException ex = new VersionCompatibilityException($"El servidor dispone de la versión '{environment.ApplicationVersion}'. Es necesario actualizar la versión '{request.Sender.ApplicationVersion}' de la aplicación '{request.Sender.ApplicationName}'");

            logger.WarnFormat("Intento de conexión de cliente: {0}", ex.Message);

            // Process catches this and returns it to the client as the reply.
            throw ex;
        }
    }
}
