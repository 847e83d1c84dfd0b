/*
 * Answers whether a set of incoming delivery notes may be deleted, without deleting anything.
 * Process loads the notes by the request ids and refuses with a localized reason if any has
 * Invoiced status. It then asks the close-out repository to assert that each note's warehouse is
 * not closed, and any DomainException it raises becomes the reason. Only when both checks pass
 * does the response set CanBeDeleted.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    /// <summary>
    /// Holds the delivery note and close-out repositories and a check for partially invoiced notes.
    /// </summary>
    public class CanDeleteIncomingDeliveryNoteHandler : AutoCommitMessageHandler<CanDeleteIncomingDeliveryNoteRequest>
    {
        #region Members

        private readonly IIncomingDeliveryNoteRepository incomingDeliveryNoteRepository;
        private readonly IWarehouseCloseOutRepository closeOutRepository;

        #endregion

        #region Constructors

        public CanDeleteIncomingDeliveryNoteHandler(
            IIncomingDeliveryNoteRepository incomingDeliveryNoteRepository,
            IWarehouseCloseOutRepository closeOutRepository)
        {
            this.incomingDeliveryNoteRepository = incomingDeliveryNoteRepository;
            this.closeOutRepository = closeOutRepository;
        }

        #endregion

        protected override AbstractMessage Process(CanDeleteIncomingDeliveryNoteRequest request)
        {
            // ToArray loads the notes once, so the invoiced check and the close-out loop both walk
            // the same array.
            var deliveryNotes = incomingDeliveryNoteRepository.FindByIds(request.Ids).ToArray();
            // The invoiced check runs first, so an invoiced note gets this reason even if its
            // warehouse is also closed.
            if (IsAnyInvoiced(deliveryNotes))
                return new CanDeleteIncomingDeliveryNoteResponse { Reason = Localize.Text(Res.Msg.MSG_INVOICED_INCOMING_DELIVERY_NOTE_CANNOT_BE_DELETED) };

            // A note inside a closed warehouse period cannot be deleted; the close-out check's
            // message is the reason.
            try
            {
                // The first assertion that throws ends the loop, and later notes are not checked.
                foreach (var deliveryNote in deliveryNotes)
                    closeOutRepository.AssertWarehouseIsNotClosed(deliveryNote);
            }
            catch (DomainException exception)
            {
                return new CanDeleteIncomingDeliveryNoteResponse { Reason = exception.Message };
            }

            // Reached only when no note is Invoiced and no assertion threw. An empty id list also
            // ends here, with CanBeDeleted true.
            return new CanDeleteIncomingDeliveryNoteResponse { CanBeDeleted = true };
        }

        /// <summary>
        /// True when at least one note has Invoiced status, and false for an empty array.
        /// </summary>
        private bool IsAnyInvoiced(Domain.Warehouse.IncomingDeliveryNote[] deliveryNotes)
        {
            // Only PARTIALLY_INVOICED counts here; other statuses return false.
            return deliveryNotes.Any(d => d.Status == IncomingDeliveryNoteStatus.Invoiced);
        }
    }
}
