/*
 * Removes a delivery note and its ticket when a DeliveryNote_Deleted upload arrives. Process finds
 * the note by serie and number and lets the preconditions veto the deletion, using the same check
 * that guards creating a document from the ticket. It then deletes the note and ticket through the
 * current unit of work session, calls their Deleted methods and flushes.
 */
using System.Data;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Hub.Impl
{
    public class DeliveryNoteDeletedProcessor : UploadMessageProcessor
    {
        private readonly IDeliveryNoteRepository repository;
        private readonly IUploadMessagePreconditions preconditions;

        public DeliveryNoteDeletedProcessor(IDBTranslator dbTranslator, IDeliveryNoteRepository repository, IUploadMessagePreconditions preconditions): base(dbTranslator)
        {
            this.repository = repository;
            this.preconditions = preconditions;
        }
        
        public override bool CanProcess(string type)
        {
            return type == "DeliveryNote_Deleted";
        }
        
        protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
        {
            var table = data.Tables["DeliveryNote"];
            Check.Ensure(table.GetRows().Count() == 1);
            
            var note = this.repository.FindBySerialNumber(table.Rows[0].GetString("Serie"), table.Rows[0].GetInt("Number"));
            
            // A refused deletion returns without touching the session.
            if(!CanBeDeleted(note, data))
                return;

            UnitOfWork.CurrentSession.Delete(note);
            UnitOfWork.CurrentSession.Delete(note.Ticket);

            // Deleted is called on the ticket before the note. Both calls happen after the session
            // deletes are queued and before the flush.
            note.Ticket.Deleted();
            
            note.Deleted();
            // Flushing sends the queued deletes to the database before Process returns.
            UnitOfWork.CurrentSession.Flush();
        }
        
        /// <summary>
        /// The note must exist, since its ticket id and serial number are read here.
        /// </summary>
        private bool CanBeDeleted(CALVILIO.POS.Domain.Documents.DeliveryNote note, DataSet data)
        {
            return this.preconditions.CanCreateDocumentFromTicket(
                note.Ticket.Id,
                Res.Msg.MSG_DELETION_OF_DELIVERY_NOTE.Text(note.SerialNumber),
                "DeliveryNote_Deleted",
                data
            );
        }
    }
}
