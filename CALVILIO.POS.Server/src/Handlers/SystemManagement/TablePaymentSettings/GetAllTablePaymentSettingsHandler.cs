/*
 * Lists the stored settings files of the card processor table payment type as list DTOs. Every
 * settings file is fetched from the repository and filtered by type. Each match is then mapped,
 * and the results are turned into an array for the response.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Common.Messages;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TablePaymentSettings
{
    public class GetAllTablePaymentSettingsHandler : AutoCommitMessageHandler<GetAllTablePaymentSettingsRequest>
    {
        private readonly ISettingsFileRepository repository;
        private readonly IMapper<SettingsFile, SettingsFileInListDTO> mapper;

        public GetAllTablePaymentSettingsHandler(ISettingsFileRepository repository, IMapper<SettingsFile, SettingsFileInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetAllTablePaymentSettingsRequest request)
        {
            // Where and Select are deferred, so each match is mapped only when ToArray enumerates
            // the sequence below. Files of any other SettingsFileType never reach the mapper.
            var all = repository.FindAll().Where(tablePaymentSettings => tablePaymentSettings.Type == SettingsFileType.CardProcessorTablePayment).Select(tablePaymentSettings => mapper.Map(tablePaymentSettings));

            // When no file matches, ToArray yields an empty array rather than null.
            return new GetAllTablePaymentSettingsResponse
            {
                All = all.ToArray()
            };
        }
    }
}
