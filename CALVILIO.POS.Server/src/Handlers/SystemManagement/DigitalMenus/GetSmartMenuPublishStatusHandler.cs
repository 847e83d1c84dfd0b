/*
 * Reports the SmartMenu service's current publish state by copying its IsPublishing flag and Error
 * into a DTO, so a client can poll a publish started by another request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.SmartMenu;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenus
{
    public class GetSmartMenuPublishStatusHandler : AutoCommitMessageHandler<GetSmartMenuPublishStatusRequest>
    {
        private readonly ISmartMenuService service;

        public GetSmartMenuPublishStatusHandler(ISmartMenuService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetSmartMenuPublishStatusRequest request)
        {
            // The status is read once into a local, so both copied fields come from the same
            // status object rather than from two reads of the property.
            var serviceStatus = this.service.PublishStatus;
            return new GetSmartMenuPublishStatusResponse { PublishStatus = new SmartMenuPublishStatusDTO { IsPublishing = serviceStatus.IsPublishing, Error = serviceStatus.Error } };
        }
    }
}
