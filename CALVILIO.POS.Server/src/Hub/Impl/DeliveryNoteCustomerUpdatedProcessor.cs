/*
 * Updates the customer data of an existing delivery note from a DeliveryNoteCustomer_Updated
 * upload. Process rewrites the note's ticket and related note references, plus the ids of the note
 * and ticket rows, to their server values. It updates both in place without any precondition
 * check. It then reloads the note by serie and number and raises
 * HubDeliveryNoteCustomerDataUpdatedEvent with it.
 */
using System.Data;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl
{
    public class DeliveryNoteCustomerUpdatedProcessor : UploadMessageProcessor
    {
        private readonly IDeliveryNoteRepository noteRepository;

        public DeliveryNoteCustomerUpdatedProcessor(IDBTranslator dbTranslator, IDeliveryNoteRepository noteRepository): base(dbTranslator)
        {
            this.noteRepository = noteRepository;
        }
        
        public override bool CanProcess(string type)
        {
            return type == "DeliveryNoteCustomer_Updated";
        }
        
        protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
        {
            var noteTable = data.Tables["DeliveryNote"];
            var ticketTable = data.Tables["Ticket"];
            // Only the note count is checked. Every ticket row present in the upload is updated.
            Check.Ensure(noteTable.GetRows().Count() == 1);
            var noteOperations = new SqlOperations(noteTable);
            var ticketOperations = new SqlOperations(ticketTable);
            
            RewriteTicketId(dbWriter, noteTable);
            RewriteId(ticketTable, row => GetTicketId(dbWriter, row));
            RewriteRelatedDeliveryNoteId(noteTable, this.noteRepository);
            
            RewriteId(noteTable, row => GetDocumentIdBySerieAndNumber("DeliveryNote", dbWriter, row));
            noteTable.GetRows().ToList().ForEach(r => noteOperations.Update(dbWriter, r));
            ticketTable.GetRows().ToList().ForEach(r => ticketOperations.Update(dbWriter, r));
            
            // The event carries the note read back after the updates, found by serie and number
            // rather than by the rewritten id.
            var row = noteTable.GetRows().Single();
            DomainEvents.Raise(new HubDeliveryNoteCustomerDataUpdatedEvent(this.noteRepository.FindBySerialNumber(row.GetString("Serie"), row.GetInt("Number"))));
        }
    }
}
