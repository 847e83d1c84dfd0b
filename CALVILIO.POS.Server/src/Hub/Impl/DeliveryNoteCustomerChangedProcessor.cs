/*
 * Applies a customer change to the server copy of an existing delivery note, received as
 * DeliveryNoteCustomer_Changed. Process finds the note by serie and number and asks the
 * preconditions whether its ticket may still change. It then maps the uploaded rows' ids onto
 * server ids and updates the note, ticket, ticket line and addin rows in place. Applied offers and
 * removed ingredients are replaced by delete and insert instead. Finally the note and ticket are
 * evicted and reloaded, so cost prices come from the new rows before
 * HubDeliveryNoteCustomerChangedEvent is raised.
 */
using System;
using System.Data;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Hub.Impl
{
    public class DeliveryNoteCustomerChangedProcessor : UploadMessageProcessor
    {
        private readonly IDeliveryNoteRepository noteRepository;
        private readonly IUploadMessagePreconditions preconditions;
        private readonly ICostPriceProvider costPriceProvider;

        public DeliveryNoteCustomerChangedProcessor(IDBTranslator dbTranslator, 
            IDeliveryNoteRepository noteRepository,
            IUploadMessagePreconditions preconditions,
            ICostPriceProvider costPriceProvider
        ) : base(dbTranslator)
        {
            this.noteRepository = noteRepository;
            this.preconditions = preconditions;
            this.costPriceProvider = costPriceProvider;
        }
        
        public override bool CanProcess(string type)
        {
            return type == "DeliveryNoteCustomer_Changed";
        }
        
        protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
        {
            var deliveryNoteTable = data.Tables["DeliveryNote"];
            var ticketTable = data.Tables["Ticket"];
            var ticketLineTable = CreateSortedTable(data.Tables["TicketLine"], "TicketLineIndex asc");
            var ticketLineAddinTable = data.Tables["TicketLineAddin"];
            var ticketLineRemovedIngredientTable = data.Tables["TicketLineRemovedIngredient"];
            
            Check.Ensure(deliveryNoteTable.GetRows().Count() == 1);
            Check.Ensure(ticketTable.GetRows().Count() == 1);
            
            var deliveryNoteRow = deliveryNoteTable.GetRows().Single();
            var note = this.noteRepository.FindBySerialNumber(deliveryNoteRow.GetString("Serie"), deliveryNoteRow.GetInt("Number"));
            
            // When the preconditions refuse the change, nothing is written and no event is raised.
            if(!CanBeUpdated(note, data))
                return;
            
            var noteOperations = new SqlOperations(deliveryNoteTable);
            var ticketOperations = new SqlOperations(ticketTable);
            var ticketLineOperations = new SqlOperations(ticketLineTable);
            
            var ticketLineAddinOperations = new SqlOperations(ticketLineAddinTable);
            RewriteTicketId(dbWriter, deliveryNoteTable);
            RewriteRelatedDeliveryNoteId(deliveryNoteTable, this.noteRepository);
            
            // The note and ticket take their ids from the existing server rows, since this message
            // only updates them.
            RewriteId(deliveryNoteTable, row => GetDocumentIdBySerieAndNumber("DeliveryNote", dbWriter, row));
            RewriteId(ticketTable, row => GetTicketId(dbWriter, row));
            
            // The relations returned for the lines are passed to RewriteOwnerId, so each line's
            // owner reference follows the same id rewriting.
            var lineRelations = RewriteId(ticketLineTable, row => GetTicketLineId(dbWriter, row));  
            RewriteOwnerId(ticketLineTable, lineRelations);
            
            // Read after the ticket id rewrite, so ticketId is the server id. The Ensure above
            // guarantees that Rows[0] is the only ticket row.
            var ticketId = Convert.ToInt32(ticketTable.Rows[0]["Id"]);
            
            RewriteTicketId(ticketLineTable, row => ticketId);
            UploadMessageProcessor.RewriteTicketLineId(dbWriter, ticketLineAddinTable);
            UploadMessageProcessor.RewriteTicketLineId(dbWriter, ticketLineRemovedIngredientTable);

            // Only rows that already exist are touched here, because note, ticket, line and addin
            // rows are updated, never inserted.
            deliveryNoteTable.GetRows().ToList().ForEach(r => noteOperations.Update(dbWriter, r));
            ticketTable.GetRows().ToList().ForEach(r => ticketOperations.Update(dbWriter, r));
            ticketLineTable.GetRows().ToList().ForEach(r => ticketLineOperations.Update(dbWriter, r));
            ticketLineAddinTable.GetRows().ToList().ForEach(r => ticketLineAddinOperations.Update(dbWriter, r));
            
            UpdateAppliedOffers(dbWriter, data, ticketId);
            UpdateRemovedIngredients(dbWriter, ticketLineRemovedIngredientTable);

            // force db query to discard retrieved data that is now invalid.
            UnitOfWork.CurrentSession.Evict(note.Ticket);
            UnitOfWork.CurrentSession.Evict(note);
            // Reloading by serie and number yields the note built from the rows just written, and
            // cost prices are then calculated on it.
            note = this.noteRepository.FindBySerialNumber(note.SerialNumber.SerieName, note.SerialNumber.Number);
            note.Ticket.CalculateCostPrices(this.costPriceProvider, true);
            
            DomainEvents.Raise(new HubDeliveryNoteCustomerChangedEvent(note));
        }

        private void UpdateRemovedIngredients(IDBWriter dbWriter, DataTable table)
        {
            // Only TicketLineId values that parse as integers go into the SQL list. Ids 12 and 15
            // give 12, 15, so the delete targets ticketLineId in (12, 15).
            var ticketLineIdString = string.Join(", ", table.GetRows().Select(row => row.GetString("TicketLineId")).Where(id => int.TryParse(id, out _)));
            // With no usable id, nothing is deleted and no row is inserted, and the stored removed
            // ingredients stay as they were.
            if (string.IsNullOrEmpty(ticketLineIdString))
                return;

            // Deleting first turns the inserts into a full replacement of the removed ingredients
            // of each listed line.
            dbWriter.ExecuteNonQuery("delete from TicketLineRemovedIngredient where ticketLineId in ({0})".F(ticketLineIdString));
            var operations = new SqlOperations(table);
            foreach (var row in table.GetRows())
            {
                operations.Insert(dbWriter, row);
            }
        }

        private void UpdateAppliedOffers(IDBWriter dbWriter, DataSet data, int ticketId)
        {
            // An upload without this table leaves the ticket's applied offers untouched. A present
            // but empty table clears all of them.
            if (!data.Tables.Contains("AppliedTicketOffer"))
                return;
            
            dbWriter.ExecuteNonQuery("delete from AppliedTicketOffer where ticketId = {0}".F(ticketId));
            
            var appliedOfferTable = data.Tables["AppliedTicketOffer"];
            // Every offer is bound to the server ticket id before insert, whatever ticket id it
            // carried in the upload.
            appliedOfferTable.GetRows().Each(x => x["TicketId"] = ticketId);
            var operations = new SqlOperations(appliedOfferTable);
            
            foreach(var row in appliedOfferTable.GetRows())
            {
                operations.Insert(dbWriter, row);
            }
        }

        /// <summary>
        /// Reuses the document-from-ticket precondition with a customer change message. It reads
        /// note.Ticket, so the note must have been found.
        /// </summary>
        private bool CanBeUpdated(DeliveryNote note, DataSet data)
        {
            return this.preconditions.CanCreateDocumentFromTicket(
                note.Ticket.Id,
                Res.Msg.MSG_CUSTOMER_CHANGED_OF_NOTE.Text(note.SerialNumber),
                "DeliveryNoteCustomer_Changed",
                data
            );
        }
    }
}
