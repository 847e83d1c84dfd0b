/*
 * Wraps the bus calls that the configuration tool needs. Each public method creates a request
 * through the injected IMessageFactory, posts it to the given bus URL and casts the reply to the
 * expected response type. All instances share one static HttpClient.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.ApplicationCore.Services;

namespace CALVILIO.POS.PosConfiguration.Services.Impl
{
    public class ConfigurationFacade : IConfigurationFacade
    {
        private readonly IMessageFactory messageFactory;

        public ConfigurationFacade(IMessageFactory messageFactory)
        {
            this.messageFactory = messageFactory;
        }

        private static readonly HttpClient httpClient =
            HttpClientFactory.Create(x =>
            {
                // The short timeout keeps an unreachable bus from blocking the caller for long.
                // MenuViewStateManager makes these calls every 15 seconds.
                x.Timeout = TimeSpan.FromSeconds(2);
            });

        public IEnumerable<PosInListDTO> GetAllPos(string busUrl)
        {
            var request = messageFactory.Create<GetAllPosRequest>();
            var response = Post(request, busUrl).As<GetAllPosResponse>();

            return response.All;
        }

        public BackupStateDTO GetBackupState(string busUrl)
        {
            var request = messageFactory.Create<GetBackupStateRequest>();
            var response = Post(request, busUrl).As<GetBackupStateResponse>();

            return response.State;
        }

        private AbstractMessage Post(AbstractMessage request, string busUrl)
        {
            return request.Post(httpClient, busUrl);
        }
    }
}
