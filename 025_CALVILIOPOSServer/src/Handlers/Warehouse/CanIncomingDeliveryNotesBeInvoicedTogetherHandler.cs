using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    /// <summary>
    /// Holds only the delivery note repository; it defines no Process override of its own.
    /// </summary>
    public class CanIncomingDeliveryNotesBeInvoicedTogetherHandler : AutoCommitMessageHandler<CanIncomingDeliveryNotesBeInvoicedTogetherRequest>
    {
        private readonly IIncomingDeliveryNoteRepository repository;

        public CanIncomingDeliveryNotesBeInvoicedTogetherHandler(IIncomingDeliveryNoteRepository repository)
        {
            this.repository = repository;
        }
    }
}
