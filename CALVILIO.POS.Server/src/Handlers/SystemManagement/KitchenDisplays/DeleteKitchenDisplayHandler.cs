/*
 * Deletes a kitchen display by id and records an audit event describing it. The entity is loaded
 * first, then removed through the repository, and then passed to the audit text builder. The audit
 * message therefore describes the display as it was just before deletion.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.KitchenDisplays
{
    public class DeleteKitchenDisplayHandler : AutoCommitMessageHandler<DeleteKitchenDisplayRequest>
    {
        #region Private Fields

        private readonly IKitchenDisplayRepository kitchenDisplayRepository;
        /// <summary>
        /// Audit event sink; each delete that reaches the end of Process registers one
        /// KitchenDisplay_Delete event.
        /// </summary>
        private readonly IAuditEventDAO auditory;

        #endregion

        #region Public Methods & Operators

        public DeleteKitchenDisplayHandler(
            IKitchenDisplayRepository kitchenDisplayRepository,
            IAuditEventDAO auditory, IProductRepository productRepository)
        {
            this.kitchenDisplayRepository = kitchenDisplayRepository;
            this.auditory = auditory;
        }

        #endregion

        #region Protected Methods

        protected override AbstractMessage Process(DeleteKitchenDisplayRequest message)
        {
            // The audit step uses this already loaded object, which is why it is read before
            // Delete and kept in a local rather than fetched again.
            var kitchenDisplay = kitchenDisplayRepository.FindById(message.Id);
            kitchenDisplayRepository.Delete(kitchenDisplay);

            // ***************   AUDITORIA   ********************************

            auditory.Register(Services.Audit.Event(AuditEventType.KitchenDisplay_Delete, message)
                .Text(Res.Msg.MSG_KITCHEND_DISPLAY_DELETED, Services.Audit.String(kitchenDisplay)));

            // ***************************************************************

            return new DeleteKitchenDisplayResponse();
        }

        #endregion
    }
}
