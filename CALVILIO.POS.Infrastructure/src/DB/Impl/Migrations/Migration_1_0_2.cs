/*
 * Updates the schema to 1.0.2. It adds cancel and invoice tracking to Ticket and backfills them
 * from existing rows. It adds sales-report flags, an opener user and customer-display serial port
 * settings to Pos. It creates a PosCloseOut table with foreign keys to Pos and User, and on one
 * specific machine it also presets the display settings and renames a configuration file.
 * HasBeenApplied looks for Ticket.CancelDate, the first column Up adds.
 */
using System.IO;
using System.IO.Ports;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.System.Impl;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_1_0_2 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("Ticket", "CancelDate");
		}

		protected override void Up(IDBContext db)
		{
			UpdateTicketTable(db);
			UpdatePosTable(db);
			CreatePosCloseOutTable(db);
            // Must run after UpdatePosTable, because its update writes the Display* columns that
            // AddCustomerDisplayConfigurationColumns creates.
            ApplyConcord2010Changes(db);
		}

		static void UpdateTicketTable(IDBContext db)
		{
			AddCancelDateColumn(db);
			AddCancelUserIdColumn(db);
			AddInvoiceUserIdColumn(db);
		}

		static void UpdatePosTable(IDBContext db)
		{
			AddIncludeProductSalesColumn(db);
			AddIncludeUserSalesColumn(db);
			AddOpenerUserColumn(db);
			AddCustomerDisplayConfigurationColumns(db);
		}

        private static void ApplyConcord2010Changes(IDBContext db)
        {
            var environment = new SystemEnvironment();
            
            // Every other machine returns here without changes, so the display preset and the file
            // rename reach one installation only.
            if (environment.MachineName != "CONCORD2010") return;
        
            // The placeholders are filled with the enum values cast to int, matching how the
            // Display* columns store them; the update has no WHERE clause, so every Pos row gets
            // these settings.
            db.ExecuteNonQuery("\r\n\t\t\t\tupdate Pos set \r\n\t\t\t\t\tDisplayEnabled = 1,\r\n\t\t\t\t\tDisplayPortName = 'COM3',\r\n\t\t\t\t\tDisplayPortBaudRate = 9600,\r\n\t\t\t\t\tDisplayPortDataBits = 8,\r\n\t\t\t\t\tDisplayPortParity = {0},\r\n\t\t\t\t\tDisplayPortStopBits = {1},\r\n\t\t\t\t\tDisplayPortHandshake = {2}"
                .FormatWith((int)Parity.None, (int) StopBits.One, (int) Handshake.None));

            // Renames pos.castle.xml next to the application to pos.castle.old when it exists;
            // File.Move throws if a file with the .old name is already there.
            var castlePath = Path.Combine(environment.ApplicationLocation, "pos.castle.xml");
            if (File.Exists(castlePath))
            {
                File.Move(castlePath, Path.ChangeExtension(castlePath, ".old"));
            }
        }

        private static void CreatePosCloseOutTable(IDBContext db)
		{
			// The table is created before the foreign keys below, since each constraint needs its
			// column to exist; PosId then has to match a Pos row and both user columns have to
			// match User rows.
			db.ExecuteNonQuery(@"
 create table PosCloseOut (
       Id INT IDENTITY NOT NULL,
       PosId INT not null,
       BusinessDay DATETIME not null,
       OpenerUserId INT not null,
       OpenDate DATETIME not null,
       CloserUserId INT not null,
       CloseDate DATETIME not null,
       InitialAmount DECIMAL(12, 3) not null,
       ExpectedEndAmount DECIMAL(12, 3) not null,
       ActualEndAmount DECIMAL(12, 3) not null,
       Incident NVARCHAR(200) not null,
       BalanceReportPreview TEXT null,
       primary key (Id)
    )
");
			db.AddForeignKey("FK_PosCloseOut_PosId_Pos", "PosCloseOut", "PosId", "Pos");
			db.AddForeignKey("FK_PosCloseOut_OpenerUserId_User", "PosCloseOut", "OpenerUserId", "User");
			db.AddForeignKey("FK_PosCloseOut_CloserUserId_User", "PosCloseOut", "CloserUserId", "User");
		}

		static void AddCustomerDisplayConfigurationColumns(IDBContext db)
		{
			// Each display setting gets a not-null value so existing Pos rows stay valid: display
			// off, empty port name, 9600 baud, 8 data bits, no parity, one stop bit, no handshake.
			db.AddNotNullColumn("Pos", "DisplayEnabled", "bit", false);
			db.AddNotNullColumn("Pos", "DisplayPortName", "nvarchar(25)", "");
			db.AddNotNullColumn("Pos", "DisplayPortBaudRate", "int", 9600);
			db.AddNotNullColumn("Pos", "DisplayPortDataBits", "int", 8);
			db.AddNotNullColumn("Pos", "DisplayPortParity", "int", (int) Parity.None);
			db.AddNotNullColumn("Pos", "DisplayPortStopBits", "int", (int) StopBits.One);
			db.AddNotNullColumn("Pos", "DisplayPortHandshake", "int", (int)Handshake.None);
		}

		static void AddOpenerUserColumn(IDBContext db)
		{
			// Nullable, so Pos rows without an OpenDate can keep no opener.
			db.AddNullColumn("Pos", "OpenerUserId", "int");
			db.AddForeignKey("FK_Pos_OpenerUserId_User", "Pos", "OpenerUserId", "User");
            // Fills opened Pos rows with a user whose DeletionDate is null; with no ORDER BY, the
            // server picks which one, and if no such user exists the subquery gives null and the
            // column stays null.
            db.ExecuteNonQuery(@"
				update Pos set OpenerUserId = (
					select top 1 u.Id 
					from [User] u
					where u.DeletionDate is null)
				where OpenDate is not null and OpenerUserId is null");
		}

		static void AddCancelUserIdColumn(IDBContext db)
		{
			db.AddNullColumn("Ticket", "CancelUserId", "int");
			db.AddForeignKey("FK_Ticket_CancelUserId_User", "Ticket", "CancelUserId", "User");
			// Existing tickets with Status 2 take their OpenerUserId as CancelUserId; all other
			// tickets keep null.
			db.ExecuteNonQuery(@"update Ticket 
									set CancelUserId = OpenerUserId
								where Status = 2");
		}
		static void AddInvoiceUserIdColumn(IDBContext db)
		{
			db.AddNullColumn("Ticket", "InvoiceUserId", "int");
			db.AddForeignKey("FK_Ticket_InvoiceUserId_User", "Ticket", "InvoiceUserId", "User");
			// Existing tickets with Status 3 take their OpenerUserId as InvoiceUserId; all other
			// tickets keep null.
			db.ExecuteNonQuery(@"update Ticket 
									set InvoiceUserId = OpenerUserId
								where Status = 3");
		}

		static void AddCancelDateColumn(IDBContext db)
		{
			db.AddNullColumn("Ticket", "CancelDate", "datetime");
			// Status 2 tickets get one second after ClosingDate, or after CreationDate when
			// ClosingDate is null; for example, a ticket created at 10:00:00 and never closed gets
			// 10:00:01.
			db.ExecuteNonQuery(@"update Ticket 
									set CancelDate = dateadd(ss, 1, isnull(ClosingDate, CreationDate))
								where Status = 2");
		}

		static void AddIncludeProductSalesColumn(IDBContext db)
		{
			// Existing Pos rows start with both sales flags at 0.
			db.AddNotNullColumn("Pos", "IncludeProductSales", "bit", 0);
		}

		static void AddIncludeUserSalesColumn(IDBContext db)
		{
			db.AddNotNullColumn("Pos", "IncludeUserSales", "bit", 0);
		}
	}
}
