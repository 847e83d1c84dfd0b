/*
 * Computes the total to pay for a set of delivery notes loaded by id, after checking that they all
 * share the same surcharge setting. A mix of surcharged and non-surcharged notes is rejected with
 * a localized domain exception. Otherwise the sum is calculated by the DeliveryNote domain type.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer
{
    public class GetAmountToPayFromDeliveryNotesHandler : AutoCommitMessageHandler<GetAmountToPayFromDeliveryNotesRequest>
    {
        private readonly IDeliveryNoteRepository deliveryNoteRepository;

        public GetAmountToPayFromDeliveryNotesHandler(IDeliveryNoteRepository deliveryNoteRepository)
        {
            this.deliveryNoteRepository = deliveryNoteRepository;
        }

        protected override AbstractMessage Process(GetAmountToPayFromDeliveryNotesRequest request)
        {
            var notes = deliveryNoteRepository.FindByIds(request.DeliveryNoteIds);

            // Every note is compared with the first one. For example, flags true, true, false fail
            // here. An empty list passes, because Any never runs the lambda and so never reads
            // notes[0].
            if (notes.Any(x => x.ApplySurcharge != notes[0].ApplySurcharge))
            {
                throw new DomainException(Localize.Text(Msg.MSG_CANNOT_PROCESS_DELIVERY_NOTE_WITH_CUSTOMERS_WITH_DIFFERENT_SURCHAGE_OPTION));
            }

            var amountToPay = Domain.Documents.DeliveryNote.GetAmountToPay(notes);

            return new GetAmountToPayFromDeliveryNotesResponse { Amount = amountToPay };
        }
    }
}
