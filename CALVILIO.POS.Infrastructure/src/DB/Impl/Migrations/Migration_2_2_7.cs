/*
 * Adds cancel and invoice bookkeeping to tickets, close-out records per Pos, customer display
 * settings on Pos and a line-notes flag on custom templates, backfilling older rows where it can.
 * Up runs the ticket changes first, then the Pos changes, the PosCloseOut table and the templates.
 * The last step is a machine-specific one that writes the display columns, so it must stay after
 * UpdatePosTable. HasBeenApplied checks Ticket.CancelDate, the first column added by the first
 * step.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.System.Impl;
using System.IO.Ports;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_2_2_7 : Migration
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
            UpdateCustomTemplateTable(db);
            ApplyConcord2010Changes(db);
        }

        private static void UpdateCustomTemplateTable(IDBContext db)
        {
            db.AddNotNullColumn("CustomTemplate", "ShowTicketLineNotes", "bit", true);
        }

        private static void CreatePosCloseOutTable(IDBContext db)
        {
            // Every close-out row names the Pos, the users who opened and closed it, and both
            // timestamps. Only BalanceReportPreview may be NULL, and the amount columns keep three
            // decimals. The three foreign keys below can only be added once this table exists.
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

        /// <summary>
        /// Does nothing unless the machine name equals one specific value. On that machine it turns
        /// on the customer display for type 0 Pos rows and moves the settings file aside.
        /// </summary>
        private static void ApplyConcord2010Changes(IDBContext db)
        {
            var systemEnv = new SystemEnvironment();
            if (systemEnv.MachineName != "CONCORD2010")
            {
                return;
            }

            // FormatWith fills {0} to {2} with the integer values of Parity.None and StopBits.One
            // and a handshake of 0, so these columns hold System.IO.Ports enum numbers.
            db.ExecuteNonQuery(@"
				update Pos set 
					DisplayEnabled = 1,
					DisplayPortName = 'COM3',
					DisplayPortBaudRate = 9600,
					DisplayPortDataBits = 8,
					DisplayPortParity = {0},
					DisplayPortStopBits = {1},
					DisplayPortHandshake = {2}
				where type = 0".FormatWith((int)Parity.None, (int)StopBits.One, 0));

            var castleXmlSettingsPath = global::System.IO.Path.Combine(systemEnv.ApplicationLocation, "pos.castle.xml");
            if (global::System.IO.File.Exists(castleXmlSettingsPath))
            {
                // ChangeExtension replaces only the last extension, so pos.castle.xml becomes
                // pos.castle.old. File.Move throws if a file with that name already exists.
                global::System.IO.File.Move(castleXmlSettingsPath, global::System.IO.Path.ChangeExtension(castleXmlSettingsPath, ".old"));
            }
        }

        private static void UpdatePosTable(IDBContext db)
        {
            AddIncludeProductSalesColumn(db);
            AddIncludeUserSalesColumn(db);
            AddOpenerUserColumn(db);
            AddCustomerDisplayConfigurationColumns(db);
        }

        private static void AddCustomerDisplayConfigurationColumns(IDBContext db)
        {
            db.AddNullColumn("Pos", "DisplayEnabled", "bit");
            db.AddNullColumn("Pos", "DisplayPortName", "nvarchar(25)");
            db.AddNullColumn("Pos", "DisplayPortBaudRate", "int");
            db.AddNullColumn("Pos", "DisplayPortDataBits", "int");
            db.AddNullColumn("Pos", "DisplayPortParity", "int");
            db.AddNullColumn("Pos", "DisplayPortStopBits", "int");
            db.AddNullColumn("Pos", "DisplayPortHandshake", "int");

            // Pos rows of type 0 get the display switched off, an empty port name, 9600 baud, 8
            // data bits, parity 0, 1 stop bit and handshake 0. Other types keep NULL.
            db.ExecuteNonQuery(
@"update pos 
									set DisplayEnabled = 0, 
									DisplayPortName = '', 
									DisplayPortBaudRate = 9600, 
									DisplayPortDataBits = 8,
									DisplayPortParity = 0,
									DisplayPortStopBits = 1,
									DisplayPortHandshake = 0
								where type = 0");
        }

        private static void AddOpenerUserColumn(IDBContext db)
        {
            db.AddNullColumn("Pos", "OpenerUserId", "int");
            db.AddForeignKey("FK_Pos_OpenerUserId_User", "Pos", "OpenerUserId", "User");

            // Only Pos rows with an OpenDate and no opener are filled, using one user whose
            // DeletionDate is NULL. With no ORDER BY, the server picks which user, and if no such
            // user exists the column stays NULL.
            db.ExecuteNonQuery(@"
update Pos set OpenerUserId = (
	select top 1 u.Id 
	from [User] u
	where u.DeletionDate is null
	)
where OpenDate is not null and OpenerUserId is null");
        }

        private static void UpdateTicketTable(IDBContext db)
        {
            AddCancelDateColumn(db);
            AddCancelUserIdColumn(db);
            AddInvoiceUserIdColumn(db);
        }

        private static void AddCancelUserIdColumn(IDBContext db)
        {
            db.AddNullColumn("Ticket", "CancelUserId", "int");
            db.AddForeignKey("FK_Ticket_CancelUserId_User", "Ticket", "CancelUserId", "User");
			// Tickets with Status 2 take their opener as the cancelling user.
			db.ExecuteNonQuery(@"update Ticket 
									set CancelUserId = OpenerUserId
								where Status = 2");
        }

        private static void AddInvoiceUserIdColumn(IDBContext db)
        {
            db.AddNullColumn("Ticket", "InvoiceUserId", "int");
            db.AddForeignKey("FK_Ticket_InvoiceUserId_User", "Ticket", "InvoiceUserId", "User");
			// Tickets with Status 3 take their opener as the invoicing user.
			db.ExecuteNonQuery(@"update Ticket 
									set InvoiceUserId = OpenerUserId
								where Status = 3");
        }

        private static void AddCancelDateColumn(IDBContext db)
        {
			db.AddNullColumn("Ticket", "CancelDate", "datetime");
			// For Status 2 tickets, the cancel time is one second after ClosingDate, or after
			// CreationDate when ClosingDate is NULL. For example, a NULL ClosingDate and a
			// CreationDate of 10:00:00 give 10:00:01.
			db.ExecuteNonQuery(@"update Ticket 
									set CancelDate = dateadd(ss, 1, isnull(ClosingDate, CreationDate))
								where Status = 2");
        }

        private static void AddIncludeProductSalesColumn(IDBContext db)
        {
            db.AddNullColumn("Pos", "IncludeProductSales", "bit");
            // Only type 0 Pos rows are set to 0, and other rows keep NULL; IncludeUserSales below
            // follows the same pattern.
            db.ExecuteNonQuery(@"update Pos set IncludeProductSales = 0 where type = 0");
        }

        private static void AddIncludeUserSalesColumn(IDBContext db)
        {
            db.AddNullColumn("Pos", "IncludeUserSales", "bit");
            db.ExecuteNonQuery(@"update Pos set IncludeUserSales = 0 where type = 0");
        }
    }
}
