/*
 * Represents the outcome of a database connection check as one of five shared, preset results,
 * each with a localized message that is resolved once when the class is first used. A caller picks
 * a preset and can attach the exception behind it through WithException. ToString then renders the
 * message with that exception's text and stack trace, and for a SqlException adds one line per
 * server error it carries.
 */
using System;
using System.Text;
using CALVILIO.POS.Common.Localization;
using Microsoft.Data.SqlClient;

namespace CALVILIO.POS.ServerCfgApplication.Management.Server
{
    public class CheckConnectionResult
    {
        /// <summary>
        /// The localized texts are read while the static fields initialize, so each message stays
        /// fixed at whatever language was active at that moment.
        /// </summary>
        public static readonly CheckConnectionResult OK = new CheckConnectionResult(
            Localize.Text(Res.Msg.MSG_CONNECTION_RESULT_SUCCESS));
        public static readonly CheckConnectionResult SERVER_OR_INSTANCE_NOT_FOUND = new CheckConnectionResult(
            Localize.Text(Res.Msg.MSG_CONNECTION_RESULT_SERVER_OR_INSTANCE_NOT_FOUND));
        public static readonly CheckConnectionResult INVALID_CREDENTIALS = new CheckConnectionResult(
            Localize.Text(Res.Msg.MSG_CONNECTION_RESULT_INVALID_CREDENTIALS));
        public static readonly CheckConnectionResult DATABASE_NOT_FOUND = new CheckConnectionResult(
            Localize.Text(Res.Msg.MSG_CONNECTION_RESULT_DATABASE_NOT_FOUND));
        public static readonly CheckConnectionResult UNKNOWN_ERROR = new CheckConnectionResult(
            Localize.Text(Res.Msg.MSG_CONNECTION_RESULT_UNKNOWN_ERROR));


        private readonly string message;
        /// <summary>
        /// Not readonly because WithException sets it after construction; on these shared static
        /// instances it keeps the last exception given until the next call replaces it.
        /// </summary>
        private Exception exception;

        public string Message { get { return message; } }
        public Exception Exception { get { return exception; } }

        #region Ctor

        /// <summary>
        /// Private, so the five static fields are the only instances that exist.
        /// </summary>
        private CheckConnectionResult(string message)
        {
            this.message = message;
        }

        #endregion


        #region Overridden
        public override string ToString()
        {
            if (this.exception is SqlException)
            {
                StringBuilder errors = new StringBuilder();
                SqlException ex = (SqlException) this.exception;
                // Each SqlError in the collection becomes one "- Class; Number; State; Message;"
                // line, in collection order, and the lines are embedded between the message and
                // the stack trace.
                for (int err = 0; err < ex.Errors.Count; err++)
                {
                    errors.AppendFormat("- Class: {0}; Number: {1}; State: {2}; Message: {3};\r\n", ex.Errors[err].Class,
                        ex.Errors[err].Number, ex.Errors[err].State,
                        ex.Errors[err].Message);
                }

                return String.Format("CheckConnectionResult: {0}. Ex: {1}\r\nLista de errores:\r\n {2} StackTrace: {3}",
                    this.message, this.exception != null ? this.exception.Message : "<None>",
                    errors,
                    this.exception != null ? this.exception.StackTrace : "<None>");
            }
                
            return String.Format("CheckConnectionResult: {0}. Ex: {1} \r\n StackTrace: {2}",
                this.message, this.exception != null ? this.exception.Message : "<None>",
                 this.exception != null ? this.exception.StackTrace : "<None>"); 
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the exception on this same object and returns it rather than a new one, so
        /// OK.WithException(e) changes what every holder of OK sees afterwards.
        /// </summary>
        public CheckConnectionResult WithException(Exception exception)
        {
            this.exception = exception;
            return this;
        }
        #endregion
    }
}
