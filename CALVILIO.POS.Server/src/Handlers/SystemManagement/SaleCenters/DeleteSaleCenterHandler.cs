/*
 * Deletes a sale center, removes it from the sale-center list of every kitchen display, and
 * records an audit event naming it. The display update and the audit text both use the entity
 * loaded at the start, so it has to be read before the delete.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SaleCenters
{
    public class DeleteSaleCenterHandler : AutoCommitMessageHandler<DeleteSaleCenterRequest>
    {
        readonly ISaleCenterRepository repository;
        readonly IKitchenDisplayRepository kitchenDisplayRepository;
        readonly IAuditEventDAO auditory;

        public DeleteSaleCenterHandler(ISaleCenterRepository repository, IAuditEventDAO auditory, IKitchenDisplayRepository kitchenDisplayRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.kitchenDisplayRepository = kitchenDisplayRepository;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(DeleteSaleCenterRequest message)
        {
            var sc = repository.FindById(message.Id);

            repository.Delete(sc);

            // Each display's list is replaced by a copy without this sale center. Except also
            // collapses repeated entries of the remaining centers, so a center listed twice ends
            // up listed once.
            kitchenDisplayRepository.FindAll()
                .Each(display => display.SetSaleCenters(display.SaleCenters.Except(sc.AsList()).ToArray()));

            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.SaleCenter_Delete, message)
              .Text(Res.Msg.MSG_SALE_CENTER_DELETED, sc));

            return new DeleteSaleCenterResponse();
        }


    }
}
