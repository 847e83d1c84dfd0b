/*
 * Moves the ticket and invoice number series out of columns on Pos into a new Serie table, then
 * links Pos to that table through two foreign keys. Up must run its steps in order. The series are
 * read from Pos before the old columns are dropped. They are inserted in a fixed order so the new
 * identity ids match the hard-coded ids used later. OpenDate is also added and filled from
 * BusinessDay.
 */
using System;
using CALVILIO.POS.Common.Localization;

using CALVILIO.Common.Extensions;
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	internal class Migration_1_5_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("Serie");
		}

		protected override void Up(IDBContext db)
		{
			// Copying must happen before RemoveOldSerieColumnsFromPosTable, which deletes the
			// columns being read here.
			CreateSerieTable(db);
			CopyCurrentSeriesToSerieTable(db);
			RemoveOldSerieColumnsFromPosTable(db);
			AddNewSerieColumnsToPosTable(db);
			UpdatePosTableWithOpenDate(db);
		}

		private static void CreateSerieTable(IDBContext db)
		{
			db.ExecuteNonQuery(@"create table Serie (
					Id INT IDENTITY NOT NULL,
					Type NVARCHAR(255) not null,
					Name NVARCHAR(120) not null,
					LastNumber INT not null,
					primary key (Id),
					unique (Name)
				)");
		}

		private static void CopyCurrentSeriesToSerieTable(IDBContext db)
		{
			var posData = db.GetDataTable("select * from Pos");
			// An empty Pos table stops the migration with a localized error, because there would
			// be no series to carry over.
			if (posData.Rows.Count == 0)
				throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_MIGRATION_1_5_0_CANNOT_BE_APPLIED));

			// Only the first Pos row is read; series values in any other rows are not copied.
			var currentPosRow = posData.Rows[0];
            // Quotes are doubled because FormatWith places the names directly inside SQL string
            // literals.
            var currentTicketSerieName = Convert.ToString(currentPosRow["TicketSettingsSerieName"]).Replace("'", "''");
            var currentTicketSerieLastNumber = Convert.ToInt32(currentPosRow["TicketSettingsSerieLastNumber"]);
			var currentInvoiceSerieName = Convert.ToString(currentPosRow["InvoiceSettingsSerieName"]).Replace("'", "''");
            var currentInvoiceSerieLastNumber = Convert.ToInt32(currentPosRow["InvoiceSettingsSerieLastNumber"]);

            // On the freshly created identity table, the Ticket series is inserted first and gets
            // Id 1, and the Invoice series gets Id 2. AddNewSerieColumnsToPosTable depends on
            // exactly these ids.
            db.ExecuteNonQuery(@"insert into Serie (Type, Name, LastNumber) values('{0}', '{1}', {2})".FormatWith("Ticket", currentTicketSerieName, currentTicketSerieLastNumber));
            db.ExecuteNonQuery(@"insert into Serie (Type, Name, LastNumber) values('{0}', '{1}', {2})".FormatWith("Invoice", currentInvoiceSerieName, currentInvoiceSerieLastNumber));
		}

		private static void RemoveOldSerieColumnsFromPosTable(IDBContext db)
		{
			db.RemoveColumn("Pos", "TicketSettingsSerieName");
			db.RemoveColumn("Pos", "TicketSettingsSerieLastNumber");
			db.RemoveColumn("Pos", "InvoiceSettingsSerieName");
			db.RemoveColumn("Pos", "InvoiceSettingsSerieLastNumber");
		}

        private static void AddNewSerieColumnsToPosTable(IDBContext db)
        {
            // The columns start nullable so they can be added to rows that already exist. They are
            // filled and then made NOT NULL.
            db.ExecuteNonQuery("alter table Pos add TicketSerieId int null");
            db.ExecuteNonQuery("alter table Pos add InvoiceSerieId int null");
            
			// Every Pos row is pointed at ids 1 and 2 from the inserts above, whatever its former
			// series was.
			db.ExecuteNonQuery("update Pos set TicketSerieId = 1, InvoiceSerieId = 2");

            db.ExecuteNonQuery("alter table Pos alter column TicketSerieId int not null");
            db.ExecuteNonQuery("alter table Pos alter column InvoiceSerieId int not null");

            db.ExecuteNonQuery(@"alter table Pos 
				add constraint FK_Pos_TicketSerieId_Serie foreign key (TicketSerieId) references Serie");
			db.ExecuteNonQuery(@"alter table Pos 
				add constraint FK_Pos_InvoiceSerieId_Serie foreign key (InvoiceSerieId) references Serie");
		}

        private static void UpdatePosTableWithOpenDate(IDBContext db)
        {
            db.ExecuteNonQuery("alter table Pos add OpenDate datetime null");
            // OpenDate takes a copy of BusinessDay, so a NULL BusinessDay gives a NULL OpenDate.
            db.ExecuteNonQuery("update Pos set OpenDate = BusinessDay");
        }
	}
}
