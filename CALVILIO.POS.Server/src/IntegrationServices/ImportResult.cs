/*
 * Holds the immutable outcome of an import: success, or failure with a message and an optional
 * exception. It is built only through the three static factories, because the constructor is
 * private.
 */
using CALVILIO.POS.Common;
using System;
using Microsoft.Data.SqlClient;

namespace CALVILIO.POS.Server.IntegrationServices
{
    public class ImportResult
    {
        public static ImportResult Valid()
        {
            return new ImportResult(true, "", Maybe<Exception>.Empty);
        }

        public static ImportResult Failure(string failure)
        {
            return new ImportResult(false, failure, Maybe<Exception>.Empty);
        }

        public static ImportResult Failure(string message, Exception ex)
        {
            // An exception wrapping a SqlException is unwrapped one level so that the database
            // error's own message is appended. ex must not be null, since ex.Message is read even
            // when the pattern does not match.
            if (ex is { InnerException: SqlException }) {
                ex = ex.InnerException;
            }
            message += String.Format("\r\nError: {0}", ex.Message);
            return new ImportResult(false, message, ex);
        }

        private ImportResult(bool success, string failureMessage, Maybe<Exception> ex)
        {
            FailureMessage = failureMessage;
            Success = success;
            Exception = ex;
        }

        public Maybe<Exception> Exception { get; private set; }

        public string FailureMessage { get; private set; }

        public bool Success { get; private set; }
    }
}
