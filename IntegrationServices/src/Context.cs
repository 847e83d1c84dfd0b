/*
 * Carries the parsed options and reporter to the commands and sends their request messages to the
 * admin bus. The constructor builds the sender identity from the local environment and reads the
 * bus URL from the stored settings. Process stamps that identity on each message before posting it
 * through one HttpClient shared by every instance.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System.Impl;
using System;
using System.Net.Http;
using MachineType = CALVILIO.POS.Bus.Common.DTOs.MachineType;

namespace IntegrationServices
{
    public class Context
    {
        public CommandLineOptions CommandLine { get; private set; }

        public Reporter Reporter { get; private set; }

        /// <summary>
        /// Settings are loaded once here, so a later change to the stored bus URL is seen only by
        /// contexts built afterwards.
        /// </summary>
        public Context(CommandLineOptions options, Reporter reporter)
        {
            CommandLine = options;
            Reporter = reporter;

            var systemEnvironment = new SystemEnvironment();
            sender = new SenderDTO
            {
                ApplicationName = systemEnvironment.ApplicationName,
                ApplicationVersion = systemEnvironment.ApplicationVersion,
                LanguageCode = Language.DEFAULT.Code,
                MachineId = string.Empty,
                MachineName = systemEnvironment.MachineName,
                MachineType = MachineType.POS
            };

            var persister = new PosSettingsStore();
            var settings = persister.Load();

            adminBaseUrl = settings.AdminBusUrl;
        }

        /// <summary>
        /// Overwrites any sender already set on the message, then returns the reply from Post for
        /// the caller to convert to its response type.
        /// </summary>
        public AbstractMessage Process(AbstractMessage message)
        {
            message.Sender = sender;
            return message.Post(httpClient, adminBaseUrl);
        }

        #region Private members

        private SenderDTO sender;
        private readonly string adminBaseUrl;
        static HttpClient httpClient;

        /// <summary>
        /// Runs once per process; gzip or deflate responses are unpacked automatically, and
        /// requests taking longer than five minutes time out.
        /// </summary>
        static Context()
        {
            var handler = new HttpClientHandler
            {
                AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate
            };
            var httpClientIntance = new HttpClient(handler);
            httpClientIntance.Timeout = TimeSpan.FromMinutes(5);
            httpClient = httpClientIntance;
        }

        #endregion
    }
}
