/*
 * Zips the server's log files for the current product and returns the bytes in the response. The
 * product name is taken from the system environment with the word Restaurant removed. The
 * compressor's progress messages go to the debug log.
 */
using System;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Messaging;

using CALVILIO.POS.Server.Services;

using log4net;



using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.Server.Handlers.Security
{
    public class GetServerLogs : AutoCommitMessageHandler<GetServerLogsRequest>
    {
        private readonly IServerLogsZipCompressor compressor;
        private readonly ILog log;
        private readonly ISystemEnvironment systemEnvironment;

        public GetServerLogs(
            IServerLogsZipCompressor compressor, 
            ILog log,
            ISystemEnvironment systemEnvironment )
        {
            this.compressor = compressor;
            this.log = log;
            this.systemEnvironment = systemEnvironment;
        }

        /// <summary>
        /// Zips the logs of this product; a failure comes back as Success false with its message.
        /// </summary>
        protected override AbstractMessage Process(GetServerLogsRequest request)
        {
            var response = new GetServerLogsResponse();
            try
            {
                // The callback passes each message from the compressor into the debug log, so the
                // steps of zipping can be followed there.
                response.ZipContent = compressor.ZipLogsFor(GetDefaultProduct(), message => log.Debug(message));
                response.Success = true;
            }
            catch (Exception ex)
            {
                // Any exception is caught and logged with its details. Only its message reaches
                // the caller, and the response goes back without zip content.
                log.Error("No se han podido comprimir los logs del servidor", ex);
                response.ErrorMessage = ex.Message;
            }

            return response;
        }

        private string GetDefaultProduct()
        {
            // Replace removes every occurrence of "Restaurant", then Trim drops the spaces left at
            // the ends, so "X Restaurant" becomes "X".
            return systemEnvironment.ProductName.Replace("Restaurant", "").Trim();
        }
    }
}
