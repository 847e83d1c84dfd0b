/*
 * Reports whether a SmartMenu order settings record can be deleted by checking every workplace for
 * its Id in any of four payment-settings slots: scan and pay, table order, delivery and take-away.
 * The names of the workplaces that use it decide the answer and fill the reason text.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuOrderSettings
{
    public class CanDeleteSmartMenuOrderSettingsHandler(IWorkplaceRepository workplaceRepository) : AutoCommitMessageHandler<CanDeleteSmartMenuOrderSettingsRequest>
    {
        private readonly IWorkplaceRepository workplaceRepository = workplaceRepository;

        protected override AbstractMessage Process(CanDeleteSmartMenuOrderSettingsRequest request)
        {
            // An empty slot is compared as 0, so a request Id of 0 matches any workplace that has
            // an unset slot.
            var workplacesWebNames = workplaceRepository.FindAll().Where(w =>
                request.Id.IsIn(
                    w.SmartMenuPaymentSettings.ScanAndPaySettings?.Id ?? 0,
                    w.SmartMenuPaymentSettings.TableOrderSettings?.Id ?? 0,
                    w.SmartMenuPaymentSettings.DeliverySettings?.Id ?? 0,
                    w.SmartMenuPaymentSettings.TakeAwaySettings?.Id ?? 0)).Select(x => x.Name).ToArray();

            return new CanDeleteSmartMenuOrderSettingsResponse
            {
                CanBeDeleted = !workplacesWebNames.Any(),
                Reason = Localize.Text(Msg.MSG_CANNOT_DELETE_SMARTMENU_ORDER_SETTINGS_BECAUSE_IT_IS_IN_USE_BY_WORKPLACES, string.Join("\r\n", workplacesWebNames)),
            };
        }
    }
}
