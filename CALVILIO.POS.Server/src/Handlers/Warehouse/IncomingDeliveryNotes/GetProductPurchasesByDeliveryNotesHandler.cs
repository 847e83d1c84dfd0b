/*
 * Returns the product purchase rows recorded on the given delivery notes, read from the purchase
 * document DAO by note ids and copied into an array for the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    public class GetProductPurchasesByDeliveryNotesHandler : AutoCommitMessageHandler<GetProductPurchasesByDeliveryNotesRequest>
    {
        private readonly IPurchaseDocumentDAO dao;

        public GetProductPurchasesByDeliveryNotesHandler(IPurchaseDocumentDAO dao)
        {
            this.dao = dao;
        }

        protected override AbstractMessage Process(GetProductPurchasesByDeliveryNotesRequest request)
        {
            return new GetProductPurchasesByDeliveryNotesResponse()
            {
                ProductPurchases = dao.GetProductPurchasesByDeliveryNoteIds(request.NoteIds).ToArray()
            };
        }
    }
}
