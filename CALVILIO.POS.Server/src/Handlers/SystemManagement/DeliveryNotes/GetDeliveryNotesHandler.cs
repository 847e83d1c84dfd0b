/*
 * Lists delivery notes for a span of business days, filtered to the requested POS groups. The DAO
 * does the filtering and shaping. The handler only forwards both business-day bounds and the group
 * ids unchanged and turns the result into an array, so how an empty group list is treated is up to
 * the DAO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DeliveryNotes
{
    public class GetDeliveryNotesHandler : AutoCommitMessageHandler<GetDeliveryNotesRequest>
    {
        private readonly IDeliveryNoteDAO deliveryNoteDAO;

        public GetDeliveryNotesHandler(IDeliveryNoteDAO deliveryNoteDAO)
        {
            this.deliveryNoteDAO = deliveryNoteDAO;
        }

        protected override AbstractMessage Process(GetDeliveryNotesRequest request)
        {
            var deliveryNotes = deliveryNoteDAO.FindByDateRange(request.FromBusinessDay, request.ToBusinessDay, request.PosGroupIds);
            return new GetDeliveryNotesResponse
                       {
                           DeliveryNotes = deliveryNotes.ToArray()
                       };
        }
    }
}
