/*
 * Reports whether a table payment settings file may be deleted. It may be deleted unless some
 * workplace with table payment enabled points at it. The private helper does the lookup, and
 * Process negates its result into the response.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TablePaymentSettings
{
    public class CanDeleteTablePaymentSettingsHandler : AutoCommitMessageHandler<CanDeleteTablePaymentSettingsRequest>
    {
        private readonly IWorkplaceRepository workplaceRepository;

        public CanDeleteTablePaymentSettingsHandler(IWorkplaceRepository workplaceRepository)
        {
            this.workplaceRepository = workplaceRepository;
        }

        protected override AbstractMessage Process(CanDeleteTablePaymentSettingsRequest request)
        {
            return new CanDeleteTablePaymentSettingsResponse
            {
                CanBeDeleted = !IsUsedByWorkplace(request.Id)
            };
        }

        /// <summary>
        /// Loads every workplace, keeps those with EnableTablePayment set, and checks whether any
        /// of their settings files has the given id. A workplace that points at the file but has
        /// table payment off does not block deletion. Example: workplaces {enabled, file 3} and
        /// {disabled, file 5} with id 5 give false, so CanBeDeleted is true.
        /// </summary>
        private bool IsUsedByWorkplace(int tablePaymentSettingsId)
        {
            return workplaceRepository.FindAll()
                .Where(x => x.EnableTablePayment)
                .Select(x => x.TablePaymentSettingsFile)
                .Any(x => x.Id == tablePaymentSettingsId);
        }
    }
}
