/*
 * Adds customer document numbers, links between delivery notes and sales orders, a
 * served-acceptance time for ticket lines and a web sales order series for each eligible
 * workplace. HasBeenApplied looks for DeliveryNote.CustomerDocumentNumber, which Up adds in its
 * first step.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_850_0_0 : Migration
{
	protected override bool HasBeenApplied(IDBContext db)
	{
		return db.ExistsColumn("DeliveryNote", "CustomerDocumentNumber");
	}

	protected override void Up(IDBContext db)
	{
		AddCustomerDocumentNumberToSalesOrderAndDeliveryNote(db);
		AddDeliveryNoteRelatedSalesOrders(db);
		AddAcceptServedPreparation(db);
		AddWebSalesOrderSerie(db);
	}

	private void AddWebSalesOrderSerie(IDBContext db)
	{
        db.AddNullColumn("Workplace", "WebSalesOrderSerieId", "int");
        db.AddForeignKey("FK_Workplace_WebSalesOrderSerieId_Serie", "Workplace", "WebSalesOrderSerieId", "Serie");

        // Creates one series per workplace allowed to create documents in web admin, named from
        // the workplace id. For example, workplace 12 gets 'WP-12' with DocumentType 5 and
        // numbering from 0. The update below finds each series by that name, so it must run after
        // this insert.
        db.ExecuteNonQuery(@"INSERT INTO Serie (Name, DocumentType, LastNumber, IsForTraining)			
			SELECT 'WP-' + CAST(Id AS nvarchar(10)), 5, 0, 0
			FROM Workplace
			WHERE CanCreateDocumentsInWebAdmin = 1;
			");

        db.ExecuteNonQuery(@"UPDATE w
			SET w.WebSalesOrderSerieId = s.Id
			FROM Workplace w
			INNER JOIN Serie s ON s.Name = 'WP-' + CAST(w.Id AS nvarchar(10))
			WHERE w.CanCreateDocumentsInWebAdmin = 1;");
    }

	private void AddAcceptServedPreparation(IDBContext db)
	{
		// Existing displays get 30 minutes.
		db.AddNotNullColumn("KitchenDisplay", "AcceptServedPreparationTimeInMinutes", "int", "30");
		db.AddNullColumn("TicketLine", "ServedAcceptedAt", "datetime");
		// Lines served 30 or more minutes ago are marked accepted now. A null ServedAt makes
		// DATEDIFF null, so those rows stay unaccepted.
		db.ExecuteNonQuery(@"UPDATE TicketLine 
			SET ServedAcceptedAt = GETDATE() 
			WHERE DATEDIFF(minute, ServedAt, GETDATE()) >= 30");

		// Replaces the status index with one on Status and ServedAcceptedAt.
		db.ExecuteNonQuery(@"DROP INDEX ticketline.idx_ticket_line_status");
		db.CreateIndex("idx_ticket_line_status_served_accepted_at", "TicketLine", ["Status", "ServedAcceptedAt"]);
	}

	private void AddCustomerDocumentNumberToSalesOrderAndDeliveryNote(IDBContext db)
	{
		db.AddNotNullColumn("DeliveryNote", "CustomerDocumentNumber", "nvarchar(100)", "");
		db.AddNotNullColumn("SalesOrder", "CustomerDocumentNumber", "nvarchar(100)", "");
	}

	private void AddDeliveryNoteRelatedSalesOrders(IDBContext db)
	{
		db.ExecuteNonQuery(@"CREATE TABLE [DeliveryNoteRelatedSalesOrders](
	[DeliveryNoteId] [int] NOT NULL,
	[SalesOrderId] [int] NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[DeliveryNoteId] ASC,
	[SalesOrderId] ASC
)
)");
		db.AddForeignKey("FK_DeliveryNoteRelatedSalesOrders_DeliveryNoteId_DeliveryNote", "DeliveryNoteRelatedSalesOrders", "DeliveryNoteId", "DeliveryNote");
		db.AddForeignKey("FK_DeliveryNoteRelatedSalesOrders_SalesOrderId_SalesOrder", "DeliveryNoteRelatedSalesOrders", "SalesOrderId", "SalesOrder");
	}
}
