/*
 * Turns an exception raised while a terminal request was being handled into the ErrorMessage
 * subtype sent back as the reply. LogAndTranslate compares the exception's runtime type against a
 * chain of known types and hands it to one private LogAndGet helper per type, falling back to
 * LogAndGetServerError. Each helper writes a warning through the shared static Logger, built from
 * GetRequestInformation and the exception message with the exception attached, then builds a reply
 * that copies the message and any ids the exception holds. Because Logger is process-wide state,
 * tests swap it with SetTestLogger and must call RestoreDefaultLogger afterwards.
 */
using System;
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using log4net;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Exceptions
{
    /// <summary>
    /// Turns server exceptions into the matching error reply for the terminal, logging each one as
    /// a warning together with the request type and sender.
    /// </summary>
    public static class ExceptionTranslator
    {
        /// <summary>
        /// Backing field for Logger; it stays null until Logger is first read, and it becomes null
        /// again after RestoreDefaultLogger.
        /// </summary>
        private static ILog logger;
        /// <summary>
        /// The logger is created lazily, so setting it to null restores the default on the next
        /// use.
        /// </summary>
        private static ILog Logger { get { return logger ?? (logger = LogManager.GetLogger(typeof (ExceptionTranslator))); } set { logger = value; } }

        /// <summary>
        /// SetTestLogger and RestoreDefaultLogger change static state shared by every caller, so
        /// tests that use them affect each other if run in parallel.
        /// </summary>
        public static void SetTestLogger(ILog logger)
        {
            // Goes through the property setter, so passing null here has the same effect as
            // RestoreDefaultLogger.
            Logger = logger;
        }

        /// <summary>
        /// The default logger is not created here; it is only fetched when Logger is next read.
        /// </summary>
        public static void RestoreDefaultLogger()
        {
            // With the field null, the getter's ?? branch calls LogManager.GetLogger again on the
            // next read and caches the result.
            Logger = null;
        }

        /// <summary>
        /// Matching is on the exact runtime type, not on inheritance. A subclass of any listed
        /// exception, DomainException included, falls through to the generic ServerError, so a new
        /// exception type needs its own line here.
        /// </summary>
        public static ErrorMessage LogAndTranslate(AbstractMessage request, Exception ex)
        {
            // A null ex throws NullReferenceException here, before anything is logged, so callers
            // must pass a real exception; a null request fails later, inside
            // GetRequestInformation.
            var exType = ex.GetType();

            // Each test is an exact equality, so at most one branch can match and the order of
            // these checks does not change which helper runs.
            if (exType == typeof(TicketNotFoundException))
                return LogAndGetTicketNotFoundError(request, (TicketNotFoundException) ex);
            if (exType == typeof(EmptyTicketException))
                return LogAndGetEmptyTicketError(request, (EmptyTicketException)ex);
            if (exType == typeof(TicketLineNotFoundException))
                return LogAndGetTicketLineNotFoundError(request, (TicketLineNotFoundException)ex);
            if (exType == typeof(InvalidTicketLineStateException))
                return LogAndGetInvalidTicketLineStateError(request, (InvalidTicketLineStateException)ex);
            if (exType == typeof(TicketSynchronizationException))
                return LogAndGetTicketChangedError(request, (TicketSynchronizationException) ex);
            // TooManyActiveConnectionsException and LicenseException both go to
            // LogAndGetLicenseError; the cast picks the overload at compile time, and that choice
            // decides whether the reply keeps the exception's message and ErrorType.
            if (exType == typeof(TooManyActiveConnectionsException))
                return LogAndGetLicenseError(request, (TooManyActiveConnectionsException) ex);
            if (exType == typeof(VersionCompatibilityException))
                return LogAndGetVersionCompatiblityError(request, (VersionCompatibilityException)ex);
            if (exType == typeof(PrintException))
                return LogAndGetPrintError(request, (PrintException)ex);
            if (exType == typeof(LicenseException))
                return LogAndGetLicenseError(request, (LicenseException) ex);
            if (exType == typeof(InvalidPaymentException))
                return LogAndGetInvalidPaymentError(request, (InvalidPaymentException)ex);
            if (exType == typeof(InvalidPriceListException))
                return LogAndGetInvalidPriceListError(request, (InvalidPriceListException) ex);
            if (exType == typeof(FrozenTicketException))
                return LogAndGetFrozenTicketError(request, (FrozenTicketException) ex);
            if (exType == typeof(FrozenPaymentsException))
                return LogAndGetFrozenPaymentsError(request, (FrozenPaymentsException)ex);
            if (exType == typeof(FrozenDeliveryNoteException))
                return LogAndGetFrozenDeliveryNoteError(request, (FrozenDeliveryNoteException) ex);
            if (exType == typeof(FrozenSalesOrderException))
                return LogAndGetFrozenSalesOrderError(request, (FrozenSalesOrderException)ex);
            // Only an exception whose runtime type is exactly DomainException gets here; it is
            // answered with a DomainError and a log prefix of its own.
            if (exType == typeof(DomainException))
                return LogAndGetDomainError(request, (DomainException) ex);
            if (exType == typeof(InvalidCustomerCifException))
                return LogAndGetInvalidACustomerCifError(request, (InvalidCustomerCifException) ex);
            if (exType == typeof(ExcelIntegrationException))
                return LogAndGetExcelIntegrationError(request, (ExcelIntegrationException) ex);
            if (exType == typeof(SyncException))
                return LogAndGetSyncError(request, (SyncException) ex);
            if (exType == typeof(ProductNotAvailableException))
                return LogAndGetProductNotAvailableError(request, (ProductNotAvailableException) ex);
            // Last typed check; the next line receives every type not listed above, including
            // derived types of the listed ones.
            if (exType == typeof (DeliveryNoteNotFoundException))
                return LogAndGetDeliveryNoteNotFoundError(request, (DeliveryNoteNotFoundException) ex);
            // Anything unmatched becomes a ServerError that still carries the exception message to
            // the terminal.
            return LogAndGetServerError(request, ex);
        }

        private static ErrorMessage LogAndGetSyncError(AbstractMessage request, SyncException ex)
        {
            // The exception object is passed as the second argument to Warn, so its stack trace
            // goes to the log. Every helper here logs at Warn level, none at Error.
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            // SyncError carries only the message, so the terminal gets no ids for this case.
            return new SyncError { Message = ex.Message };
        }

        private static ErrorMessage LogAndGetExcelIntegrationError(AbstractMessage request, ExcelIntegrationException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            return new ExcelIntegrationError { Message = ex.Message };
        }

        private static ErrorMessage LogAndGetInvalidACustomerCifError(AbstractMessage request, InvalidCustomerCifException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            return new InvalidCustomerCifError { Message = ex.Message };
        }

        private static ErrorMessage LogAndGetProductNotAvailableError(AbstractMessage request, ProductNotAvailableException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            return new ProductNotAvailableError { Message = ex.Message };
        }
        /// <summary>
        /// Like the other Frozen replies that have an id, this one copies it (TicketId here) next
        /// to the message, so the terminal can tell which document was locked. FrozenPaymentsError
        /// below carries only the message.
        /// </summary>
        private static ErrorMessage LogAndGetFrozenTicketError(AbstractMessage request, FrozenTicketException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            return new FrozenTicketError { TicketId = ex.TicketId, Message = ex.Message };
        }

        private static ErrorMessage LogAndGetFrozenPaymentsError(AbstractMessage request, FrozenPaymentsException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            return new FrozenPaymentsError { Message = ex.Message };
        }

        private static ErrorMessage LogAndGetFrozenSalesOrderError(AbstractMessage request, FrozenSalesOrderException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            return new FrozenSalesOrderError { OrderId = ex.OrderId, Message = ex.Message };
        }

        private static ErrorMessage LogAndGetFrozenDeliveryNoteError(AbstractMessage request, FrozenDeliveryNoteException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            return new FrozenDeliveryNoteError { NoteId = ex.NoteId, Message = ex.Message };
        }

        private static ErrorMessage LogAndGetTicketNotFoundError(AbstractMessage request, TicketNotFoundException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            // Both the local TicketId and the TicketGlobalId are copied, so the terminal can match
            // the ticket by either key.
            return new TicketNotFoundError { TicketId = ex.TicketId, TicketGlobalId = ex.TicketGlobalId, Message = ex.Message };
        }

        private static ErrorMessage LogAndGetDeliveryNoteNotFoundError(AbstractMessage request, DeliveryNoteNotFoundException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            return new DeliveryNoteNotFoundError { NoteId = ex.NoteId, Message = ex.Message };
        }

        private static ErrorMessage LogAndGetTicketChangedError(AbstractMessage request, TicketSynchronizationException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            return new TicketSynchronizationError { TicketId = ex.TicketId, Message = ex.Message };
        }

        private static ErrorMessage LogAndGetEmptyTicketError(AbstractMessage request, EmptyTicketException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            return new EmptyTicketError { TicketId = ex.TicketId, Message = ex.Message };
        }

        private static ErrorMessage LogAndGetTicketLineNotFoundError(AbstractMessage request, TicketLineNotFoundException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            // All three identifiers are copied: the ticket, the line's local id and the line's
            // global id.
            return new TicketLineNotFoundError { TicketId = ex.TicketId, TicketLineId = ex.TicketLineId, TicketLineGlobalId = ex.TicketLineGlobalId, Message = ex.Message };
        }

        private static ErrorMessage LogAndGetInvalidTicketLineStateError(AbstractMessage request, InvalidTicketLineStateException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            // The reply also carries LineStatus, the state the line was actually in when the
            // operation was rejected.
            return new InvalidTicketLineStateError { LineId = ex.LineId, LineStatus = ex.LineStatus, Message = ex.Message };
        }

        /// <summary>
        /// This overload ignores the exception text and always replies with a fixed message and the
        /// TooManyActiveConnections type.
        /// </summary>
        private static ErrorMessage LogAndGetLicenseError(AbstractMessage request, TooManyActiveConnectionsException ex)
        {
            // The exception's own message is kept only in this log line; it never reaches the
            // terminal.
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            // Fixed reply text that does not depend on the exception. Unlike the other messages it
            // is not localized.
            var message = "Se ha superado el número de licencias permitidas.";
            // ErrorType is always AbortOperation for this overload, whatever the exception holds.
            return new LicenseError { Message = message, ErrorType = LicenseErrorType.AbortOperation };
        }

        private static ErrorMessage LogAndGetLicenseError(AbstractMessage request, LicenseException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            // Here both Message and ErrorType come from the exception, so the thrower decides how
            // the terminal reacts.
            return new LicenseError { Message = ex.Message, ErrorType = ex.ErrorType };
        }

        private static ErrorMessage LogAndGetVersionCompatiblityError(AbstractMessage request, VersionCompatibilityException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            return new VersionCompatibilityError { Message = ex.Message };
        }

        private static ErrorMessage LogAndGetInvalidPriceListError(AbstractMessage request, InvalidPriceListException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            return new InvalidPriceListError { Message = ex.Message };
        }

        private static ErrorMessage LogAndGetPrintError(AbstractMessage request, PrintException ex)
        {
            // The prefix differs from the plain "Error al procesar" used elsewhere, so print
            // failures can be found in the log by its opening words.
            Logger.Warn(string.Format("Error de impresión al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            return new PrintError { Message = ex.Message };
        }

        private static ErrorMessage LogAndGetDomainError(AbstractMessage request, DomainException ex)
        {
            // Domain errors get their own log prefix, which keeps them apart from the generic
            // server errors below.
            Logger.Warn(string.Format("Error de dominio al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            return new DomainError { Message = ex.Message };
        }

        private static ErrorMessage LogAndGetServerError(AbstractMessage request, Exception ex)
        {
            Logger.Warn(string.Format("Error de servidor al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            // The fallback still sends ex.Message to the terminal. Inner exceptions and the stack
            // trace go only to the log.
            return new ServerError { Message = ex.Message };
        }

        private static ErrorMessage LogAndGetInvalidPaymentError(AbstractMessage request, InvalidPaymentException ex)
        {
            Logger.Warn(string.Format("Error al procesar {0}: {1}", GetRequestInformation(request), ex.Message), ex);
            // Only the message is copied; InvalidPaymentError carries no payment id.
            return new InvalidPaymentError { Message = ex.Message };
        }

        /// <summary>
        /// Produces something like "OpenTicketRequest (Sender = T1)" for the log lines.
        /// </summary>
        private static string GetRequestInformation(AbstractMessage request)
        {
            // Type.Name gives the short name without its namespace. string.Format writes a null
            // Sender as empty text, so the log line is still written.
            return string.Format("{0} (Sender = {1})", request.GetType().Name, request.Sender);
        }
    }
}
