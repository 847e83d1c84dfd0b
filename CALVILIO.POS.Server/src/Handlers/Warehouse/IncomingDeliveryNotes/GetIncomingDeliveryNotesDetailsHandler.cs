/*
 * Returns delivery note details for a set of note ids by querying the purchase document DAO and
 * copying the result into an array for the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    public class GetIncomingDeliveryNotesDetailsHandler : AutoCommitMessageHandler<GetIncomingDeliveryNotesDetailsRequest>
    {
        private readonly IPurchaseDocumentDAO dao;

        public GetIncomingDeliveryNotesDetailsHandler(IPurchaseDocumentDAO dao)
        {
            this.dao = dao;
        }

        protected override AbstractMessage Process(GetIncomingDeliveryNotesDetailsRequest request)
        {
            return new GetIncomingDeliveryNotesDetailsResponse
            {
                Notes = dao.GetDeliveryNoteDetails(request.NoteIds).ToArray()
            };
        }
    }
}
