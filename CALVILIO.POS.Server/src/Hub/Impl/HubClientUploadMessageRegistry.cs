/*
 * Turns point-of-sale domain events into upload messages, each a message type plus XML. Every
 * public Register method picks a type string and passes Enqueue a callback that tells a DBExporter
 * which SQL selects to export. Enqueue flushes the current unit-of-work session and runs that
 * callback. It then exports the rows to a DataSet and checks that each Related...Id column has its
 * Serie and Number columns. Finally it hands the XML to the upload queue and wakes the upload
 * manager. Batch methods split their input with Partition(500) and enqueue one message per part.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.DB.Hub.Impl;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Hub.Impl
{
	/// <summary>
	/// Stores nothing but three collaborators, and every public method routes through Enqueue, so
	/// each call produces one independent queued message or, for partitioned inputs, one per part.
	/// </summary>
	public class HubClientUploadMessageRegistry : IUploadMessageRegistry
	{
		/// <summary>
		/// Receives each finished message as a type string plus the DataSet serialized to XML.
		/// </summary>
		private readonly IUploadDataQueue queue;
		/// <summary>
		/// Woken after every enqueue so the consumer of the queue picks up the new message.
		/// </summary>
		private readonly IUploadDataManager uploadDataManager;
		/// <summary>
		/// Passed to each new DBExporter built in Enqueue.
		/// </summary>
		private readonly IDBTranslator dbTranslator;

		public HubClientUploadMessageRegistry(IUploadDataQueue queue, IUploadDataManager uploadDataManager, IDBTranslator dbTranslator)
		{
			this.queue = queue;
			this.uploadDataManager = uploadDataManager;
			this.dbTranslator = dbTranslator;
		}

		/// <summary>
		/// Short alias for the shared F extension, which builds every SQL text and check message in
		/// this class from a format string with {0}-style placeholders.
		/// </summary>
		private static string F(string format, params object[] args)
		{
			return CALVILIO.Common.Extensions.StringExtensions.F(format, args);
		}

		/// <summary>
		/// Doubles each single quote so a serie name can sit inside a '...' SQL literal, for
		/// example A'B becomes A''B. Null is returned unchanged.
		/// </summary>
		private static string Quote(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Common path for every message: the caller supplies only the message type and the tables
		/// to export, and this method owns flushing, exporting, validating, serializing and
		/// queueing, in that order.
		/// </summary>
		private void Enqueue(string messageType, System.Action<DBExporter> configure)
		{
			// Flushing first lets the export selects, which read the database directly, see
			// changes that are still pending in the session.
			UnitOfWork.CurrentSession.Flush();
			// A new exporter per call means tables added for one message never carry over into the
			// next.
			var exporter = new DBExporter(dbTranslator, "");
			configure(exporter);

			DataSet data = exporter.ExportToDataSet();
			// The check runs on the exported DataSet before it is serialized and queued.
			EnsureAllRelatedDocumentsAreIncludedWithSerialNumber(data);
			string xml = data.ToXml(true);	// debo exportar el DataSet porque ya han sido generado en el orden de dependencia por el propio DBExporter
			// The type string is what tells the consumer how to read the XML that follows.
			queue.Enqueue(messageType, xml);
			uploadDataManager.Awake();	// aviso al consumer ya que hay mensajes en la cola del HubClient
		}

		/// <summary>
		/// Para cada tabla, busca las columnas de los tipo RelatedXXXId. Si hay una columna de este tipo, comprueba que hay las
		/// RelatedXXXSerie y RelatedXXXNumber
		/// </summary>
		private void EnsureAllRelatedDocumentsAreIncludedWithSerialNumber(DataSet data)
		{
			// Every exported table is checked, whichever Register method produced it.
			foreach (DataTable table in data.Tables)
			{
				IEnumerable<DataColumn> columns = table.Columns.Cast<DataColumn>();
				// Matches any column name that starts with Related and ends with Id, such as
				// RelatedInvoiceId or RelatedDeliveryNoteId.
				IEnumerable<DataColumn> relatedColumns = columns.Where(x => Regex.IsMatch(x.ColumnName, @"^Related(.*?)Id$"));
				foreach (DataColumn column in relatedColumns)
				{
					// For RelatedDeliveryNoteId this leaves DeliveryNote, so the columns required
					// are RelatedDeliveryNoteSerie and RelatedDeliveryNoteNumber.
					string related = column.ColumnName.Replace("Related", "").Replace("Id", "");
					string serieColumnName = F("Related{0}Serie", related);
					string numberColumnName = F("Related{0}Number", related);

					var hasSerieColumn = columns.Any(x => x.ColumnName == serieColumnName);
					// Both companion columns must be present; having only one of them still fails.
					bool hasPairForIdColumn = columns.Any(x => x.ColumnName == numberColumnName) && hasSerieColumn;
					Check.Ensure(hasPairForIdColumn, F("En la tabla {0} hay una columna {1} pero faltan las columnas {2} y {3}", table.TableName,column.ColumnName, serieColumnName, numberColumnName));
				}
			}
		}

		/// <summary>
		/// Sends a frozen ticket with everything hanging off it: lines, applied offers, line
		/// addins, removed ingredients, payments and the card transactions those payments point to.
		/// </summary>
		public void RegisterTicketFrozen(Ticket ticket)
		{
			 Enqueue("Ticket_Frozen", exporter =>
			 {
				 // An unsaved ticket has Id 0 and would match no rows, so it is saved first to get
				 // the Id that every query below uses.
				 if (ticket.Id == 0)
					 UnitOfWork.CurrentSession.Save(ticket);

				 // Addins and removed ingredients carry only a TicketLineId, so they are reached
				 // by joining TicketLine on the ticket's Id.
				 exporter
					.Add("Ticket", F("select * from Ticket where Id = {0}", ticket.Id))
					.Add("TicketLine", F("select * from TicketLine where TicketId = {0}", ticket.Id))
					.Add("AppliedTicketOffer", F("select * from AppliedTicketOffer where TicketId = {0}", ticket.Id))
					.Add("TicketLineAddin", F("select a.* from TicketLineAddin a inner join TicketLine l on a.TicketLineId = l.Id where l.TicketId = {0}", ticket.Id))
					.Add("TicketLineRemovedIngredient", F(
							 @"select i.* from TicketLineRemovedIngredient i inner join TicketLine l on i.TicketLineId = l.Id 
										   where l.TicketId = {0}", ticket.Id))
					.Add("DocumentPayment", F("select * from DocumentPayment where TicketId = {0}", ticket.Id))
					.Add("CardTransaction", F("select tx.* from CardTransaction tx where tx.Id in (select p.CardTransactionId from DocumentPayment p where TicketId = {0}) ", ticket.Id));
			});
		}

		/// <summary>
		/// The line ids are joined with commas into an IN list; for ids 4 and 9 the list is 4,9.
		/// </summary>
		public void RegisterPreparationCompleted(int[] ticketLineIds)
		{
			Enqueue("Preparation_Completed", exporter =>
			{
				// The parent tickets of those lines are exported too, found through the same id
				// list.
				exporter.Add("TicketLine", F("select * from TicketLine where Id in ({0})", string.Join(",", ticketLineIds)))
					.Add("Ticket", F("select * from Ticket where Id in (select TicketId from TicketLine tl where tl.Id in ({0}))", string.Join(",", ticketLineIds)));
			});
		}

		/// <summary>
		/// Sends only the payments passed in, not every payment of the ticket, with the ticket's
		/// GlobalId on each payment row.
		/// </summary>
		public void RegisterTicketPayments(Ticket ticket, IEnumerable<DocumentPayment> newPayments)
		{
			Enqueue("Ticket_PaymentsRegistered", exporter =>
			{
				// Checked inside the callback, so it runs after the session flush and before any
				// export.
				Check.Require(ticket.IsFrozen, "El ticket debe estar congelado.");
				string newPaymentIds = string.Join(",", newPayments.Select(x => x.Id.ToString()).ToArray());
				exporter
					.Add("DocumentPayment", F(@"select p.*, t.GlobalId from DocumentPayment p inner join Ticket t on t.Id =  p.TicketId where p.Id in ({0})", newPaymentIds))
					.Add("CardTransaction", F("select tx.* from CardTransaction tx where tx.Id in (select p.CardTransactionId from DocumentPayment p where p.Id in ({0})) ", newPaymentIds));
			});
		}

		/// <summary>
		/// Exports the single Pos row as it is after the flush.
		/// </summary>
		public void RegisterPosStatus(PosBase pos)
		{
			Enqueue("Pos_StatusChanged", exporter =>
			{
				exporter.Add("Pos", F("select * from Pos where Id = {0}", pos.Id));
			});
		}

		/// <summary>
		/// The close-out row is found by its Number within the workplace, not by its Id.
		/// </summary>
		public void RegisterSystemCloseOut(SystemCloseOut closeOut, Workplace workplace)
		{
			Enqueue("SystemCloseOut_Changed", exporter =>
			{
				exporter.Add("SystemCloseOut", F("select * from SystemCloseOut where Number = {0} and WorkplaceId = {1}", closeOut.Number, workplace.Id));
			});
		}

		/// <summary>
		/// The order row carries its ticket's GlobalId through an inner join, and the matching
		/// Serie row is looked up by name.
		/// </summary>
		public void RegisterSalesOrderCreated(SalesOrder order)
		{
			Enqueue("SalesOrder_Created", exporter =>
			{
				exporter
					.Add("SalesOrder", F("select o.*, t.GlobalId from SalesOrder o inner join Ticket t on t.Id = o.TicketId where o.Id = {0}", order.Id))
					.Add("DocumentExternalInfo", F("select * from DocumentExternalInfo where Id = {0}", order.ExternalInfo.Id))
					.Add("Serie", F("select * from Serie where Name = '{0}'", Quote(order.SerialNumber.SerieName)));
			});
		}

		/// <summary>
		/// Reads no table: the one-row result is built from the in-memory order's serie, number and
		/// ticket GlobalId.
		/// </summary>
		public void RegisterSalesOrderDeleted(SalesOrder order)
		{
			Enqueue("SalesOrder_Deleted", exporter =>
			{
				exporter.Add("SalesOrder", F("select '{0}' as Serie, {1} as Number, '{2}' as GlobalId", Quote(order.SerialNumber.SerieName), order.SerialNumber.Number, order.Ticket.GlobalId));
			});
		}

		/// <summary>
		/// Cancellation rows are keyed by ItemType and ItemId; 'S' with the order Id selects this
		/// sales order's cancellation.
		/// </summary>
		public void RegisterSalesOrderCancelled(SalesOrder order)
		{
			Enqueue("SalesOrder_Cancelled", exporter =>
			{
				exporter
					.Add("Cancellation", F(@"select c.*, t.GlobalId from Cancellation c inner join Ticket t on t.Id = c.Ticketid 
				                              where ItemType = 'S' and ItemId = {0}", order.Id));
			});
		}

		/// <summary>
		/// Same shape as the sales order case but with ItemType 'T' and the ticket Id.
		/// </summary>
		public void RegisterTicketCancelled(Ticket ticket)
		{
			Enqueue("Ticket_Cancelled", exporter =>
			{
				exporter
					.Add("Cancellation", F(@"select c.*, t.GlobalId from Cancellation c inner join Ticket t on t.Id = c.Ticketid 
				                              where ItemType = 'T' and ItemId = {0}", ticket.Id));
			});
		}

		/// <summary>
		/// The inner join drops a note whose ticket row is missing. The left join fills
		/// RelatedDeliveryNoteSerie and RelatedDeliveryNoteNumber so the Related...Id check passes;
		/// a note with no related note gets '' and 0.
		/// </summary>
		public void RegisterDeliveryNoteCreated(DeliveryNote deliveryNote)
		{
			Enqueue("DeliveryNote_Created", exporter =>
			{
				exporter
					.Add("DeliveryNote", F(@"select d.*, t.GlobalId, coalesce(r.Serie, '') as RelatedDeliveryNoteSerie, coalesce(r.Number, 0) as RelatedDeliveryNoteNumber 
						 from DeliveryNote d
					        inner join Ticket t on t.Id = d.TicketId
					        left outer join DeliveryNote r on r.Id = d.RelatedDeliveryNoteId
					     where d.Id = {0}", deliveryNote.Id))
					.Add("DocumentExternalInfo", F("select * from DocumentExternalInfo where Id = {0}", deliveryNote.ExternalInfo.Id))
					.Add("Serie", F("select * from Serie where Name = '{0}'", Quote(deliveryNote.SerialNumber.SerieName)))
					.Add("DeliveryNoteRelatedSalesOrders",
					     F(@"SELECT dnrso.*, t.GlobalId as GlobalId
							FROM DeliveryNoteRelatedSalesOrders dnrso
							INNER JOIN SalesOrder so ON dnrso.SalesOrderId = so.Id
							INNER JOIN Ticket t ON so.TicketId = t.Id
							WHERE dnrso.DeliveryNoteId = {0}", deliveryNote.Id));
			});
		}

		/// <summary>
		/// Exports the one CashTransaction row by Id.
		/// </summary>
		public void RegisterCashTransaction(CashTransaction transaction)
		{
			Enqueue("CashTransaction_Registered", exporter =>
			{
				exporter.Add("CashTransaction", F("select * from CashTransaction where Id = {0}", transaction.Id));
			});
		}

		/// <summary>
		/// Sends the stock change header with all of its lines.
		/// </summary>
		public void RegisterStockChange(StockChange stockChange)
		{
			Enqueue("StockChange_Completed", exporter =>
			{
				exporter
					.Add("StockChange", F("select * from StockChange where Id = {0}", stockChange.Id))
					.Add("StockChangeLine", F("select * from StockChangeLine where StockChangeId = {0}", stockChange.Id));
			});
		}

		/// <summary>
		/// Sends the close-out together with its balance rows.
		/// </summary>
		public void RegisterPosCloseOut(PosCloseOut closeOut)
		{
			Enqueue("Pos_CloseOutRegistered", exporter =>
			{
				exporter
					.Add("PosCloseOut", F("select * from PosCloseOut where Id = {0}", closeOut.Id))
					.Add("PosCloseOutBalance", F("select * from PosCloseOutBalance where PosCloseOutId = {0}", closeOut.Id));
			});
		}

		/// <summary>
		/// Sends the customer with delivery addresses and customer offers, read fresh after the
		/// flush.
		/// </summary>
		public void RegisterCustomerChanged(Customer customer)
		{
			Enqueue("Customer_Changed", exporter => 
			{
				exporter
					.Add("Customer", F("select * from Customer where Id = {0}", customer.Id))
					.Add("CustomerDeliveryAddress", F("select * from CustomerDeliveryAddress where CustomerId = {0}", customer.Id))
					.Add("CustomerOffer", F("select * from CustomerOffer where CustomerId = {0}", customer.Id));
			});
		}

		/// <summary>
		/// A literal one-row table carrying the product and category Ids. The Removed variant below
		/// differs only in table name and message type.
		/// </summary>
		public void RegisterProductCategoryAdded(ProductBase product, Category category)
		{
			Enqueue("ProductCategory_Added", exporter =>
			{
				exporter.Add("ProductCategoryAdded", F("select {0} as ProductId, {1} as CategoryId", product.Id, category.Id));
			});
		}

		/// <summary>
		/// Same literal row as the Added case, so the consumer must rely on the message type to
		/// tell the two apart.
		/// </summary>
		public void RegisterProductCategoryRemoved(ProductBase product, Category category)
		{
			Enqueue("ProductCategory_Removed", exporter =>
			{
				exporter.Add("ProductCategoryRemoved", F("select {0} as ProductId, {1} as CategoryId", product.Id, category.Id));
			});
		}

		/// <summary>
		/// Each part from Partition(500) becomes its own Enqueue call, so every part gets its own
		/// flush and its own message. The DTOs supply only Ids; the rows are read again from
		/// AuditEvent.
		/// </summary>
		public void RegisterAuditEvents(IEnumerable<AuditEventDTO> events)
		{
			events
				.Partition(500)
				.ToList()
				.ForEach(part => Enqueue("AuditEvent_Registered", exporter =>
				{
					exporter.Add("AuditEvent", F("select * from AuditEvent where Id in ({0})", string.Join(",", part.Select(x => x.Id.ToString()).ToArray())));
				}));
		}

		/// <summary>
		/// Sends the whole OccupancyStats table rather than a single changed row.
		/// </summary>
		public void RegisterOccupancyStats()
		{
			Enqueue("Occupancy_Updated", exporter =>
				{
					// Before the new snapshot is queued, rows in UploadMessage with this type are
					// deleted. The literal must stay equal to the type passed to Enqueue or the
					// delete matches nothing.
					UnitOfWork.CurrentSession.CreateSQLQuery(F(@"delete from UploadMessage where [Type] = '{0}'", "Occupancy_Updated")).ExecuteUpdate();
					exporter.Add("OccupancyStats", @"select * from OccupancyStats");
				});
		}

		/// <summary>
		/// Only GlobalId and PaymentsFrozenDate are sent, which is enough to mark the ticket's
		/// payments frozen.
		/// </summary>
		public void RegisterTicketPaymentsFrozen(Ticket ticket)
		{
			Enqueue("Ticket_PaymentsFrozen", exporter =>
			{
				exporter.Add("Ticket", F("select GlobalId, PaymentsFrozenDate from Ticket where Id ={0}", ticket.Id));
			});
		}

		/// <summary>
		/// Identifies the order by Serie and Number, not by local Id, and sends only the frozen
		/// date.
		/// </summary>
		public void RegisterSalesOrderFrozen(SalesOrder order)
		{
			Enqueue("SalesOrder_Frozen", exporter =>
			{
				exporter.Add("SalesOrder", F("select Serie, Number, FrozenDate from SalesOrder where Id ={0}", order.Id));
			});
		}

		/// <summary>
		/// Same shape as the sales order case, for delivery notes.
		/// </summary>
		public void RegisterDeliveryNoteFrozen(DeliveryNote note)
		{
			Enqueue("DeliveryNote_Frozen", exporter =>
			{
				exporter.Add("DeliveryNote", F("select Serie, Number, FrozenDate from DeliveryNote where Id ={0}", note.Id));
			});
		}

		public void RegisterTrainingSessionCompleted(TrainingSession session)
		{
			Enqueue("TrainingSession_Completed", exporter =>
			{
				exporter
					.Add("TrainingSession", F("select * from TrainingSession where Id = {0}", session.Id))
					.Add("TrainingPayment", F("select * from TrainingPayment where TrainingSessionId = {0}", session.Id))
                    .Add("TrainingDocument", F("select * from TrainingDocument where TrainingSessionId = {0}", session.Id));
            });
		}

		/// <summary>
		/// Sends the invoice with its VerifactuData, items, payments, card transactions, Serie,
		/// TicketBAIData, external info, and the loyalty info and rewards of its tickets.
		/// </summary>
		public void RegisterInvoiceCreated(Invoice invoice)
		{
			// RelatedInvoiceSerie and RelatedInvoiceNumber come from a left self-join and satisfy
			// the Related...Id check, with '' and 0 when there is no related invoice. Items carry
			// their ticket's GlobalId.
			Enqueue("Invoice_Created", exporter => exporter
				.Add("VerifactuData", F(@"select * from VerifactuData where Id = {0}", invoice.VerifactuData.Id))
				.Add("Invoice", F(@"select i.*, coalesce(r.Serie, '') as RelatedInvoiceSerie, coalesce(r.Number, 0) as RelatedInvoiceNumber 
					 from Invoice i left outer join Invoice r on r.Id = i.RelatedInvoiceId
					 where i.Id = {0}", invoice.Id))
				.Add("InvoiceItem", F(@"select ii.*, t.GlobalId from InvoiceItem ii
						  inner join Ticket t on t.Id = ii.TicketId
                          where ii.InvoiceId = {0}", invoice.Id))
				.Add("DocumentPayment", F(@"select p.* from DocumentPayment p where p.InvoiceId = {0}", invoice.Id))
				.Add("CardTransaction", F("select tx.* from CardTransaction tx where tx.Id in (select p.CardTransactionId from DocumentPayment p where p.InvoiceId = {0}) ", invoice.Id))
				.Add("Serie", F("select * from Serie where Name = '{0}'", Quote(invoice.SerialNumber.SerieName)))
				.Add("TicketBAIData", F("select * from TicketBAIData where Id = {0}", invoice.TicketBAIData.Id))
				.Add("DocumentExternalInfo", F("select * from DocumentExternalInfo where Id = {0}", invoice.ExternalInfo.Id))
				.Add("LoyaltyInfo", F(@"select li.*, t.GlobalId from LoyaltyInfo li inner join Ticket t on t.LoyaltyInfoId = li.Id where t.Id in (select ii.TicketId from InvoiceItem ii where ii.InvoiceId = {0})", invoice.Id))
				.Add("Reward", F(@"select r.* from Reward r inner join LoyaltyInfo li on li.Id = r.LoyaltyInfoId 
						 where li.Id in (select t.LoyaltyInfoId from Ticket t where t.Id in (select ii.TicketId from InvoiceItem ii where ii.InvoiceId = {0})) ", invoice.Id)));
		}

		/// <summary>
		/// Resends only the VerifactuData row referenced by the invoice.
		/// </summary>
		public void RegisterVerifactuDataUpdated(Invoice invoice)
		{
			Enqueue("VerifactuData_Updated", exporter => exporter
				.Add("VerifactuData", F(@"select * from VerifactuData where Id = {0}", invoice.VerifactuData.Id)));
		}

		/// <summary>
		/// Delivered orders are reported as cleared ticket payments, one Ticket_PaymentsCleared
		/// message per part of the order array.
		/// </summary>
		public void RegisterSalesOrdersDelivered(SalesOrder[] deliveredOrders)
		{
			deliveredOrders
				.Partition(500)
				.Each(orders => RegisterTicketPaymentsCleared(orders.Select(x => x.Ticket).ToArray()));
		}

		/// <summary>
		/// The PaymentsCleared table holds nothing but ticket GlobalIds.
		/// </summary>
		private void RegisterTicketPaymentsCleared(Ticket[] tickets)
		{
			Enqueue("Ticket_PaymentsCleared", exporter =>
				{
					string ticketIds = string.Join(",", tickets.Select(x => x.Id.ToString()).ToArray());
					exporter.Add("PaymentsCleared", F(@"select t.GlobalId from Ticket t where t.Id in ({0})", ticketIds));
				});
		}

		/// <summary>
		/// Resends the invoice row with its related-invoice columns.
		/// </summary>
		public void RegisterInvoiceCustomerUpdated(Invoice invoice)
		{
			Enqueue("InvoiceCustomer_Updated", exporter =>
			{
				exporter.Add("Invoice", F(
					"select i.*, coalesce(r.Serie, '') as RelatedInvoiceSerie, coalesce(r.Number, 0) as RelatedInvoiceNumber " +
					" from Invoice i left outer join Invoice r on r.Id = i.RelatedInvoiceId " +
					" where i.Id = {0}", invoice.Id));
				// Single throws unless the invoice has exactly one item, so this relies on
				// SingleTicket invoices holding exactly one.
				if (invoice.ContentType == InvoiceContentType.SingleTicket)
					exporter.Add("Ticket",F("select t.* from Ticket t where t.Id = {0}", invoice.Items.Single().TicketId));
			});
		}

		/// <summary>
		/// Sends the note with its related-note columns and the full ticket row reached through the
		/// note's TicketId.
		/// </summary>
		public void RegisterDeliveryNoteCustomerUpdated(DeliveryNote note)
		{
			Enqueue("DeliveryNoteCustomer_Updated", exporter =>
			{
				exporter
					.Add("DeliveryNote", F(@"select d.*, t.GlobalId, coalesce(r.Serie, '') as RelatedDeliveryNoteSerie, coalesce(r.Number, 0) as RelatedDeliveryNoteNumber 
						 from DeliveryNote d 
					        inner join Ticket t on d.TicketId = t.Id
					        left outer join DeliveryNote r on r.Id = d.RelatedDeliveryNoteId
					     where d.Id = {0}",note.Id))
					.Add("Ticket", F(@"select t.* from DeliveryNote dn inner join Ticket t on dn.Ticketid = t.id where dn.Id = {0}", note.Id));
			});
		}

		/// <summary>
		/// Goes further than the update case: besides note and ticket it resends offers, lines,
		/// addins and removed ingredients. Addins and ingredients carry their line's GlobalId.
		/// </summary>
		public void RegisterDeliveryNoteCustomerChanged(DeliveryNote note)
		{
			Enqueue("DeliveryNoteCustomer_Changed", exporter =>
			{
				exporter
					.Add("DeliveryNote", F(@"select d.*, t.GlobalId, coalesce(r.Serie, '') as RelatedDeliveryNoteSerie, coalesce(r.Number, 0) as RelatedDeliveryNoteNumber 
						 from DeliveryNote d 
					        inner join Ticket t on d.TicketId = t.Id
					        left outer join DeliveryNote r on r.Id = d.RelatedDeliveryNoteId
					     where d.Id = {0}", note.Id))
					.Add("Ticket", F("select t.* from DeliveryNote dn inner join Ticket t on dn.Ticketid = t.id where dn.Id = {0}", note.Id))
					.Add("AppliedTicketOffer", F("select * from AppliedTicketOffer where TicketId = {0}", note.Ticket.Id))
					.Add("TicketLine", F("select * from TicketLine where TicketId = {0}", note.Ticket.Id))
					.Add("TicketLineAddin", F("select a.*, l.GlobalId from TicketLineAddin a inner join TicketLine l on a.TicketLineId = l.Id where l.TicketId = {0}", note.Ticket.Id))
					.Add("TicketLineRemovedIngredient", F("select i.*, l.GlobalId from TicketLineRemovedIngredient i inner join TicketLine l on i.TicketLineId = l.Id where l.TicketId = {0}", note.TicketId));
			});
		}

		/// <summary>
		/// Same set of tables as the delivery note customer change, with the order row carrying its
		/// ticket's GlobalId.
		/// </summary>
		public void RegisterSalesOrderCustomerChanged(SalesOrder order)
		{
			Enqueue("SalesOrderCustomer_Changed", exporter => exporter
                .Add("SalesOrder", F("select o.*, t.GlobalId from SalesOrder o inner join Ticket t on o.TicketId = t.Id where o.Id = {0}", order.Id))
                .Add("AppliedTicketOffer", F("select * from AppliedTicketOffer where TicketId = {0}", order.Ticket.Id))
                .Add("Ticket", F("select t.* from SalesOrder o inner join Ticket t on o.TicketId = t.Id where o.Id = {0}", order.Id))
				.Add("TicketLine", F("select * from TicketLine where TicketId = {0}", order.Ticket.Id))
                .Add("TicketLineAddin", F("select a.*, l.GlobalId from TicketLineAddin a inner join TicketLine l on a.TicketLineId = l.Id where l.TicketId = {0}", order.Ticket.Id))
			    .Add("TicketLineRemovedIngredient", F("select i.*, l.GlobalId from TicketLineRemovedIngredient i inner join TicketLine l on i.TicketLineId = l.Id where l.TicketId = {0}", order.Ticket.Id)));
		}

		/// <summary>
		/// The right join keeps one row for the invoice even when it has no payments. Payment
		/// columns are then null but InvoiceSerie and InvoiceNumber are filled.
		/// </summary>
		public void RegisterInvoicePaymentChanged(Invoice invoice)
		{
			Enqueue("Invoice_PaymentChanged", exporter => exporter
                .Add("DocumentPayment", F(@"select p.*, i.Serie as InvoiceSerie, i.Number as InvoiceNumber 
						 from DocumentPayment p right join Invoice i on i.Id = p.InvoiceId
		                 where i.Id = {0}", invoice.Id))
                .Add("CardTransaction", F("select tx.* from CardTransaction tx where tx.Id in (select p.CardTransactionId from DocumentPayment p where p.InvoiceId = {0}) ", invoice.Id)));
		}

		/// <summary>
		/// Exports exactly the same tables as the payment change; only the message type differs.
		/// </summary>
		public void RegisterInvoiceTipAdded(Invoice invoice)
		{
			Enqueue("Invoice_TipsUpdated", exporter => exporter
                .Add("DocumentPayment", F(@"select p.*, i.Serie as InvoiceSerie, i.Number as InvoiceNumber 
						 from DocumentPayment p right join Invoice i on i.Id = p.InvoiceId
		                 where i.Id = {0}", invoice.Id))
                .Add("CardTransaction", F("select tx.* from CardTransaction tx where tx.Id in (select p.CardTransactionId from DocumentPayment p where p.InvoiceId = {0}) ", invoice.Id)));
		}

		/// <summary>
		/// Resends the Serie row by Id.
		/// </summary>
		public void RegisterSerieLatNumberExternallyUpdated(Serie serie)
		{
			Enqueue("Serie_LastNumberExternallyUpdated", exporter => exporter.Add("Serie", F("select * from Serie where Id = {0}", serie.Id)));
		}

		/// <summary>
		/// Literal row with serie and number only, built from the in-memory note rather than read
		/// from DeliveryNote.
		/// </summary>
		public void RegisterDeliveryNoteDeleted(DeliveryNote deliveryNote)
		{
			Enqueue("DeliveryNote_Deleted", exporter => exporter.Add("DeliveryNote", F("select '{0}' as Serie, {1} as Number", Quote(deliveryNote.SerialNumber.SerieName), deliveryNote.SerialNumber.Number)));
		}

		/// <summary>
		/// The appointment is looked up by GlobalId rather than local Id.
		/// </summary>
		public void RegisterAppointmentChanged(Appointment appointment)
		{
			Enqueue("Appointment_Changed", exporter => exporter.Add("Appointment", F("select * from Appointment a where a.GlobalId = '{0}'", appointment.GlobalId)));
		}

		/// <summary>
		/// Reads no table: only the GlobalId of the deleted appointment is sent.
		/// </summary>
		public void RegisterAppointmentDeleted(Appointment appointment)
		{
			Enqueue("Appointment_Deleted", exporter => exporter.Add("Appointment", F("select '{0}' as GlobalId", appointment.GlobalId)));
		}

		/// <summary>
		/// Exports the one WorkingPeriod row by Id.
		/// </summary>
		public void RegisterWorkingPeriodChanged(WorkingPeriod period)
		{
			Enqueue("WorkingPeriod_Changed", exporter => exporter.Add("WorkingPeriod", F("select * from WorkingPeriod where Id = {0}", period.Id)));
		}

		/// <summary>
		/// Processed carries ProcessedDate, while the matching Unprocessed message sends only Serie
		/// and Number.
		/// </summary>
		public void RegisterInvoiceProcessed(Invoice invoice)
		{
			Enqueue("Invoice_Processed", exporter => exporter.Add("Invoice", F("select i.Serie as Serie, i.Number as Number, i.ProcessedDate as ProcessedDate from Invoice i where i.Id = {0}", invoice.Id)));
		}

		/// <summary>
		/// Serie and Number alone identify the invoice to clear.
		/// </summary>
		public void RegisterInvoiceUnprocessed(Invoice invoice)
		{
			Enqueue("Invoice_Unprocessed", exporter => exporter.Add("Invoice", F("select i.Serie as Serie, i.Number as Number from Invoice i where i.Id = {0}", invoice.Id)));
		}

		/// <summary>
		/// Same processed pattern for sales orders.
		/// </summary>
		public void RegisterSalesOrderProcessed(SalesOrder order)
		{
			Enqueue("SalesOrder_Processed", exporter => exporter.Add("SalesOrder", F("select o.Serie as Serie, o.Number as Number, o.ProcessedDate as ProcessedDate from SalesOrder o where o.Id = {0}", order.Id)));
		}

		/// <summary>
		/// Serie and Number only, as for invoices.
		/// </summary>
		public void RegisterSalesOrderUnprocessed(SalesOrder order)
		{
			Enqueue("SalesOrder_Unprocessed", exporter => exporter.Add("SalesOrder", F("select o.Serie as Serie, o.Number as Number from SalesOrder o where o.Id = {0}", order.Id)));
		}

		/// <summary>
		/// Same processed pattern for delivery notes.
		/// </summary>
		public void RegisterDeliveryNoteProcessed(DeliveryNote note)
		{
			Enqueue("DeliveryNote_Processed", exporter => exporter.Add("DeliveryNote", F("select n.Serie as Serie, n.Number as Number, n.ProcessedDate as ProcessedDate from DeliveryNote n where n.Id = {0}", note.Id)));
		}

		/// <summary>
		/// Serie and Number only, as for invoices.
		/// </summary>
		public void RegisterDeliveryNoteUnprocessed(DeliveryNote note)
		{
			Enqueue("DeliveryNote_Unprocessed", exporter => exporter.Add("DeliveryNote", F("select n.Serie as Serie, n.Number as Number from DeliveryNote n where n.Id = {0}", note.Id)));
		}

		/// <summary>
		/// Sends just the order identity and its DeliveryStatus.
		/// </summary>
		public void RegisterSalesOrderDeliveryStatusChanged(SalesOrder salesOrder)
		{
			Enqueue("SalesOrderDeliveryStatus_Changed", exporter => exporter.Add("SalesOrder", F("select o.Serie as Serie, o.Number as Number, o.DeliveryStatus as DeliveryStatus from SalesOrder o where o.Id = {0}", salesOrder.Id)));
		}

		/// <summary>
		/// Same replace-the-snapshot pattern as occupancy stats: earlier rows of this type are
		/// deleted before the whole DeliveryPersonBalance table is queued again.
		/// </summary>
		public void RegisterDeliveryPersonBalanceChanged()
		{
			Enqueue("DeliveryPersonBalance_Changed", exporter =>
				{
					UnitOfWork.CurrentSession.CreateSQLQuery(F(@"delete from UploadMessage where [Type] = '{0}'", "DeliveryPersonBalance_Changed")).ExecuteUpdate();
					exporter.Add("DeliveryPersonBalance", @"select * from DeliveryPersonBalance");
				});
		}

		/// <summary>
		/// Sends the order identity with its DeliveryPersonId only.
		/// </summary>
		public void RegisterSalesOrderDeliveryPersonChanged(SalesOrder salesOrder)
		{
			Enqueue("DeliveryPerson_Changed", exporter => exporter.Add("SalesOrder", F("select o.Serie as Serie, o.Number as Number, o.DeliveryPersonId as DeliveryPersonId from SalesOrder o where o.Id = {0}", salesOrder.Id)));
		}

		/// <summary>
		/// Ids are joined with a comma and space; the IN list accepts this the same as plain
		/// commas.
		/// </summary>
		public void RegisterScaleSaleItemsUpdated(ScaleSaleItem[] items)
		{
			Enqueue("ScaleSaleItems_Updated", exporter =>
				{
					var itemIds = items.Select(i => i.Id.ToString()).ToArray();
					exporter.Add("ScaleSaleItem", F(@"select * from ScaleSaleItem where Id in ({0})", string.Join(", ", itemIds)));
				});
		}

		/// <summary>
		/// Exports the one Coupon row by Id.
		/// </summary>
		public void RegisterCouponUpdated(Coupon coupon)
		{
			Enqueue("Coupon_Updated", exporter => exporter.Add("Coupon", F("select * from Coupon where Id = {0}", coupon.Id)));
		}

		/// <summary>
		/// Only the delivery address columns are sent, keyed by Serie and Number.
		/// </summary>
		public void RegisterSalesOrderDeliveryAddressChangedEvent(SalesOrder order)
		{
			Enqueue("SalesOrderDeliveryAddress_Changed", exporter => exporter.Add("SalesOrder", F(@"
select o.Serie as Serie, 
	o.Number as Number, 
	o.DeliveryAddressStreet as DeliveryAddressStreet, 
	o.DeliveryAddressCity as DeliveryAddressCity, 
	o.DeliveryAddressZipCode as DeliveryAddressZipCode, 
	o.DeliveryAddressRegion as DeliveryAddressRegion
from SalesOrder o where o.Id = {0}", order.Id)));
		}
		
		/// <summary>
		/// Sends the ticket's GlobalId with TableCompanions and MinRequiredAmount, the columns that
		/// change with the table's companions.
		/// </summary>
		public void RegisterTicketTableCompanionsChangedEvent(Ticket ticket)
		{
			Enqueue("TableCompanion_Changed", exporter => exporter.Add("Ticket", F("select GlobalId, TableCompanions, MinRequiredAmount from Ticket where Id = {0}", ticket.Id)));
		}
	}
}
