using System;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Messaging;

using CALVILIO.POS.Server.Services;

using log4net;

using static CALVILIO.POS.Common.Functions;

using static CALVILIO.POS.Common.ExceptionHandlingExtensions;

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

        private string GetDefaultProduct()
        {
            return systemEnvironment.ProductName.Replace("Restaurant", "").Trim();
        }
    }
}
