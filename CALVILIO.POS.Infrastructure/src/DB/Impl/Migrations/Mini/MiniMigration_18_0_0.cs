/*
 * Upgrades the database schema to 18.0.0 by running seven steps from Up on one IDBContext,
 * starting with the Appointment table that HasBeenApplied looks for. The steps add appointments,
 * offers with their discount and pack strategies, a barcode option on print templates and a user
 * on each ticket line. They also make Ticket.OpenerUserId required by editing Firebird's system
 * table. The last step reads every RDL template into memory, rewrites its header and footer with
 * TemplateContent.Update, and writes each row back with a parameterized command.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    public class MiniMigration_18_0_0 : MiniMigration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // The marker is the table created by the first step of Up.
            return db.ExistsTable("Appointment");
        }

        protected override void Up(IDBContext db)
        {
            CreateAppointmentTable(db);
            AddShowBarcodeToPrintTemplates(db);
            // This runs before AddUserIdToTicketLine, which falls back to Ticket.OpenerUserId for
            // lines that are on no invoice. Setting the flag leaves the stored values unchanged.
            MakeNotNullableOpenerUserIdOnTicketTable(db);
            AddUserIdToTicketLine(db);

            AddOfferTables(db);
            AddAppliedOfferToTicket(db);

            UpgradeRdlTemplatesTextBoxStyles(db);
        }

        /// <summary>
        /// OfferId is added without a foreign key to Offer.
        /// </summary>
        private void AddAppliedOfferToTicket(IDBContext db)
        {
            db.AddNullColumn("TicketLine", "OfferId", "INTEGER");
            // OfferCode uses the same length of 4 as Offer.Code.
            db.AddNullColumn("TicketLine", "OfferCode", "VARCHAR(4)");
        }

        private void AddOfferTables(IDBContext db)
        {
            // An offer runs between From and To, which are quoted because they are SQL keywords.
            // StrategyId has no foreign key, and StrategyType is stored beside it as text.
            db.ExecuteNonQuery(@"
  create table Offer (
        Id INTEGER not null,
       DeletionDate TIMESTAMP,
       Name VARCHAR(120) not null,
       Code VARCHAR(4) not null,
       ""From"" TIMESTAMP not null,
       ""To"" TIMESTAMP not null,
       StrategyType VARCHAR(255),
       StrategyId INTEGER,
       primary key (Id),
      unique (DeletionDate, Name))");
            db.ExecuteNonQuery("create generator sqOffer");

            // Rates use four decimal places, like the rates widened in 10.0.0, while quantities
            // keep three.
            db.ExecuteNonQuery(@"
 create table DiscountStrategy (
       Id INTEGER not null,
       DiscountRate DECIMAL(12, 4) not null,
	   RequiredQuantity DECIMAL(12, 3) not null,
       primary key (Id))");
            db.ExecuteNonQuery("create generator sqDiscountStrategy");

            // The composite key lets a product appear at most once per discount strategy. Only
            // DiscountStrategyId gets a foreign key below; ProductId gets none.
            db.ExecuteNonQuery(@"
   create table DiscountStrategyProduct (
       DiscountStrategyId INTEGER not null,
       ProductId INTEGER not null,
       primary key (DiscountStrategyId, ProductId))");

            db.ExecuteNonQuery(@"
 create table PackStrategy (
       Id INTEGER not null,
       RequiredSourceQuantity DECIMAL(12, 3) not null,
       MaxTargetQuantity DECIMAL(12, 3) not null,
       TargetDiscountRate DECIMAL(12, 4) not null,
       Type INTEGER not null,
       primary key (Id))");

            db.ExecuteNonQuery("create generator sqPackStrategy");

            // Source and target product lists are separate tables with the same shape. Each is
            // keyed by strategy and product and has no generator.
            db.ExecuteNonQuery(@"
create table PackStrategySourceProduct (
       PackStrategyId INTEGER not null,
       ProductId INTEGER not null,
       primary key (PackStrategyId, ProductId))");
            db.ExecuteNonQuery(@"
create table PackStrategyTargetProduct (
       PackStrategyId INTEGER not null,
       ProductId INTEGER not null,
       primary key (PackStrategyId, ProductId))");

            // Each product list is tied to its strategy only after all the strategy tables exist.
            db.AddForeignKey("FK_DiscountStrategyProduct_DiscountStrategyId_DiscountStrategy".ToFirebirdForeignKey(),
                "DiscountStrategyProduct", "DiscountStrategyId", "DiscountStrategy");

            db.AddForeignKey(
                "FK_PackStrategySourceProduct_PackStrategyId_PackStrategy".ToFirebirdForeignKey(),
                "PackStrategySourceProduct", "PackStrategyId", "PackStrategy");
            db.AddForeignKey(
                "FK_PackStrategyTargetProduct_PackStrategyId_PackStrategy".ToFirebirdForeignKey(),
                "PackStrategyTargetProduct", "PackStrategyId", "PackStrategy");


        }

        private void AddUserIdToTicketLine(IDBContext db)
        {
            // The column starts nullable so the two updates below can fill it before it is made
            // required. For example, a line on ticket 5 that appears on an invoice by user 3 gets
            // 3, and a line on an uninvoiced ticket opened by user 7 gets 7.
            db.AddNullColumn("TicketLine", "UserId", "INTEGER");
            // The user is filled from the first invoice found that contains the line's ticket.
            db.ExecuteNonQuery(@"update TicketLine l set UserId = (select first 1 UserId from Invoice i inner join InvoiceItem ii on ii.InvoiceId = i.Id where ii.TicketId = l.TicketId)");
            // Lines that are not on any invoice fall back to the ticket's opener user.
            db.ExecuteNonQuery(@"update TicketLine l set UserId = (select first 1 OpenerUserId from Ticket t where t.Id = l.TicketId) where UserId is null");

            // The null flag is set straight in the system tables, as for User.ProfileId; any line
            // still null after the two updates would break that rule.
            db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('UserId') AND lower(RDB$RELATION_NAME) = lower('TicketLine')");
        }

        private void MakeNotNullableOpenerUserIdOnTicketTable(IDBContext db)
        {
            // Sets the NOT NULL flag directly in the system table. Existing null values are not
            // filled here.
            db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('OpenerUserId') AND lower(RDB$RELATION_NAME) = lower('Ticket')");
        }

        private void AddShowBarcodeToPrintTemplates(IDBContext db)
        {
            // Existing templates get ShowBarcode set to false.
            db.AddNotNullColumn("PrintTemplate", "ShowBarcode", "SMALLINT", false);
        }

        private static void CreateAppointmentTable(IDBContext db)
        {
            // Besides CustomerId, which is nullable and has no foreign key, an appointment holds
            // the customer's details in its own columns. The opener POS and user are required,
            // while the closer ones stay null until set.
            db.ExecuteNonQuery(@"
 create table Appointment (
        Id INTEGER not null,
       ""Date"" TIMESTAMP not null,
       Status INTEGER not null,
       Notes BLOB SUB_TYPE 1,
       CustomerId INTEGER,
       CustomerCif VARCHAR(120),
       CustomerBusinessName VARCHAR(120),
       CustomerFiscalName VARCHAR(120),
       CustomerDiscountRate DECIMAL(12, 6),
       ApplySurcharge SMALLINT,
       CustomerStreet VARCHAR(120),
       CustomerCity VARCHAR(120),
       CustomerZipCode VARCHAR(120),
       CustomerRegion VARCHAR(120),
       OpenerPosId INTEGER not null,
       OpenerUserId INTEGER not null,
       CloserPosId INTEGER,
       CloserUserId INTEGER,
       primary key (Id)
    )
");
            db.ExecuteNonQuery("create generator sqAppointment");
            // The foreign keys link the opener and closer to Pos and to the quoted User table, and
            // sqAppointment supplies the Ids.
            db.AddForeignKey("FK_Appointment_CloserPosId_Pos".ToFirebirdForeignKey(),
                "Appointment", "CloserPosId", "Pos");
            db.AddForeignKey("FK_Appointment_OpenerPosId_Pos".ToFirebirdForeignKey(),
                "Appointment", "OpenerPosId", "Pos");
            db.AddForeignKey(
                "FK_Appointment_CloserUserId_User".ToFirebirdForeignKey(),
                "Appointment", "CloserUserId", @"""User""");
            db.AddForeignKey(
                "FK_Appointment_OpenerUserId_User".ToFirebirdForeignKey(),
                "Appointment", "OpenerUserId", @"""User""");
        }

        /// <summary>
        /// Reads all templates before writing, so no reader is open while the updates run. Each
        /// template's header and footer are rewritten by TemplateContent.Update.
        /// </summary>
        private void UpgradeRdlTemplatesTextBoxStyles(IDBContext db)
        {
            var contents = new List<Migration_18_0_0.TemplateContent>();
            // Every row is buffered before any write, and with no templates nothing is written.
            db.ExecuteReader("select PrintTemplateId, HeaderContent, FooterContent from RdlTemplate", reader =>
            {
                contents.Add(new Migration_18_0_0.TemplateContent
                {
                    Id = reader.GetInt32(0),
                    Header = reader.GetString(1),
                    Footer = reader.GetString(2)
                });
            });

            foreach (var content in contents)
            {
                content.Update();
                // Values are passed as parameters, so template text with quotes needs no escaping.
                db.WithCommand("update RdlTemplate set HeaderContent = @header, FooterContent = @footer where PrintTemplateId = @id",
                    cmd =>
                    {
                        // Each template is written by its own command, one update per row.
                        db.AddParameterWithValue(cmd, "@header", content.Header);
                        db.AddParameterWithValue(cmd, "@footer", content.Footer);
                        // @id takes the Int32 read from PrintTemplateId, so the where clause
                        // matches the row that was read.
                        db.AddParameterWithValue(cmd, "@id", content.Id);
                        cmd.ExecuteNonQuery();
                    });
            }
        }

    }
}
