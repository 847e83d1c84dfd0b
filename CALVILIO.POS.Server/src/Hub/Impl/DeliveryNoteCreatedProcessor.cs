/*
 * Stores on the server a delivery note uploaded as DeliveryNote_Created. Process uses the
 * inherited rewriting helpers to map the note's ticket and related note onto server ids. It then
 * inserts the single note row, linking any external info, and updates the serie. Next it links the
 * note to sales orders found through ticket global ids. Finally it reloads the note to compute
 * cost prices and raises HubDeliveryNoteCreatedEvent with it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl
{
    public class DeliveryNoteCreatedProcessor : UploadMessageProcessor
    {
        private readonly IDeliveryNoteRepository repository;
        private readonly ICostPriceProvider costPriceProvider;
        private readonly ITicketRepository ticketRepository;
        private readonly ISalesOrderRepository salesOrderRepository;

        public DeliveryNoteCreatedProcessor(IDBTranslator dbTranslator, 
            IDeliveryNoteRepository repository, 
            ICostPriceProvider costPriceProvider, 
            ITicketRepository ticketRepository, 
            ISalesOrderRepository salesOrderRepository) :
            base(dbTranslator)
        {
            this.repository = repository;
            this.costPriceProvider = costPriceProvider;
            this.ticketRepository = ticketRepository;
            this.salesOrderRepository = salesOrderRepository;
        }
        
        public override bool CanProcess(string type)
        {
            return type == "DeliveryNote_Created";
        }
        
        protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
        {
            // External info is inserted first so that its generated id can be written into the
            // note row before the note itself is inserted.
            var externalInfoId = InsertDocumentExternalInfo(dbWriter, data);
            
            var table = data.Tables["DeliveryNote"];
            // The upload must carry exactly one note. Any other count fails here, after the
            // external info has already been written.
            Check.Ensure(table.GetRows().Count() == 1);
            var operations = new SqlOperations(table, false);
            
            RewriteTicketId(dbWriter, table);
            RewriteRelatedDeliveryNoteId(table, this.repository);
            
            if(externalInfoId != null)
            {
                table.Rows[0]["DocumentExternalInfoId"] = externalInfoId.Value;
            }
            
            // The generated note id is needed both for the sales order link rows and for reloading
            // the note afterwards.
            var noteId = operations.InsertAndGetId<int>(dbWriter, table.Rows[0]);
            
            UpdateSerie(dbWriter, data.Tables["Serie"]);
            
            UpdateDeliveryNoteRelatedSalesOrders(dbWriter, noteId, data.Tables["DeliveryNoteRelatedSalesOrders"]);
            
            DomainEvents.Raise(new HubDeliveryNoteCreatedEvent(UpdateCostPrice(noteId)));
        }

        private void UpdateDeliveryNoteRelatedSalesOrders(IDBWriter dbWriter, int noteId, DataTable table)
        {
            if(table.Rows.Count == 0)
                return;
            
            var operations = new SqlOperations(table);
            foreach(var row in table.GetRows())
            {
                // Each link row identifies its ticket by GlobalId, and Guid.Parse throws on a
                // malformed value. A ticket or sales order that cannot be found fails Ensure, so
                // one bad row stops the upload before any link is inserted.
                var ticket = this.ticketRepository.GetForReadOnly(Guid.Parse(row.GetString("GlobalId"))); 
                Check.Ensure(ticket != null);
                var salesOrder = this.salesOrderRepository.GetByTicketId(ticket.Id); 
                Check.Ensure(salesOrder != null);
                
                row["DeliveryNoteId"] = noteId;
                row["SalesOrderId"] = salesOrder.Id;
            }
                
            // GlobalId is only used to find the ticket, so the column is dropped once every row
            // has its DeliveryNoteId and SalesOrderId.
            table.Columns.Remove("GlobalId");
            table.GetRows().ToList().ForEach(row => operations.Insert(dbWriter, row));
        }
        
        private DeliveryNote UpdateCostPrice(int noteId)
        {
            // The note is loaded through the repository so that cost prices are calculated on the
            // domain ticket. The raised event carries this same instance.
            var note =  this.repository.FindById(noteId); 
            note.Ticket.CalculateCostPrices(this.costPriceProvider, true);
            return note;
        }
    }
}
