/*
 * Echoes each message to standard output and to the log4net logger at info or error level, using
 * the same composite format string and arguments for both.
 */
using log4net;
using System;

namespace IntegrationServices
{
    public class Reporter
    {
        private readonly ILog logger;

        public Reporter(ILog logger)
        {
            this.logger = logger;
        }

        public void WriteInfo(string format, params object[] args)
        {
            Console.Out.WriteLine(format, args);
            logger.InfoFormat(format, args);
        }

        public void WriteError(string format, params object[] args)
        {
            Console.Out.WriteLine(format, args);
            logger.ErrorFormat(format, args);
        }

        /// <summary>
        /// The console gets only the exception message, while the log gets the exception's full
        /// string form, including its stack trace.
        /// </summary>
        public void WriteException(string format, Exception ex)
        {
            Console.Out.WriteLine(format, ex.Message);
            logger.ErrorFormat(format, ex);
        }
    }
}
