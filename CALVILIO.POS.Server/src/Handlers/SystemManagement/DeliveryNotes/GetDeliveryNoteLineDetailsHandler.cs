/*
 * Returns line details for a set of delivery notes in one call. The requested ids go straight to
 * the DAO and the result is materialised as an array for the response. No entity or mapper is
 * involved; the DAO shapes the data itself.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DeliveryNotes
{
    public class GetDeliveryNoteLineDetailsHandler : AutoCommitMessageHandler<GetDeliveryNoteLineDetailsRequest>
    {
        private readonly IDeliveryNoteDAO dao;

        public GetDeliveryNoteLineDetailsHandler(IDeliveryNoteDAO dao)
        {
            this.dao = dao;
        }

        protected override AbstractMessage Process(GetDeliveryNoteLineDetailsRequest request)
        {
            return new GetDeliveryNoteLineDetailsResponse { LineDetails = dao.FindLineDetailsByIds(request.DeliveryNoteIds).ToArray()};
        }
    }
}
