/*
 * Brings the database schema to the 12.0.0 layout by running six steps in a fixed order from Up,
 * each working on the same IDBContext. HasBeenApplied tests the column that the first step
 * creates, so a database that already holds it counts as applied. Most steps create tables,
 * generators and foreign keys. AddIncludeFamilySalesInBalanceReportOption and AddChangeToPayments
 * also copy existing values into the new columns before the old columns change.
 */
using CALVILIO.POS.Domain;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    public class MiniMigration_12_0_0 : MiniMigration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // The marker column is added by the first step of Up.
            return db.ExistsColumn("Pos", "IncludeFamilySales");
        }

        protected override void Up(IDBContext db)
        {
            AddIncludeFamilySalesInBalanceReportOption(db);
            AddSystemSettings(db);
            AddChangeToPayments(db);
            AddRefundVoucher(db);
            AddReservation(db);
            AddMessageNotification(db);
        }

        private void AddMessageNotification(IDBContext db)
        {
            // MessageNotification has no foreign keys. Guid is a 16-byte binary column, Content is
            // a binary blob, and every column is required.
            db.ExecuteNonQuery(@"
create table MessageNotification (
       Id INTEGER not null,
       Email VARCHAR(120) not null,
       Password VARCHAR(30) not null,
       FiscalName VARCHAR(120) not null,
       ResellerCode VARCHAR(40) not null,
       Application VARCHAR(120) not null,
       Version VARCHAR(8) not null,
       Guid CHAR(16) CHARACTER SET OCTETS not null,
       Subject VARCHAR(200) not null,
       CreationDate TIMESTAMP not null,
       Content BLOB SUB_TYPE 0 not null,
       Type INTEGER not null,
       Format INTEGER not null,
       primary key (Id)
    )
");
            db.ExecuteNonQuery("create generator sqMessageNotification");
        }

        private void AddReservation(IDBContext db)
        {
            db.ExecuteNonQuery(@"
create table Reservation (
       Id INTEGER not null,
       IsCompleted SMALLINT not null,
	   BusinessDay TIMESTAMP not null,
       CreationDate TIMESTAMP not null,
	   DeliveryDate TIMESTAMP,
       CreationUserId INTEGER not null,
       CreationPosId INTEGER not null,
       CompletionDate TIMESTAMP,
       CompletionUserId INTEGER,
       CompletionPosId INTEGER,
       TicketId INTEGER not null,
	   Notes VARCHAR(512) not null,	
       primary key (Id)
    )
");
            // Payments have no Id of their own. Each one is identified by its reservation and its
            // position in ReservationIndex, so one reservation can hold several ordered payments,
            // and no generator is created for them.
            db.ExecuteNonQuery(@"
 create table ReservationPayment (
        ReservationId INTEGER not null,
       MethodId INTEGER,
       PaidAmount DECIMAL(12, 3) not null,
       ChangeAmount DECIMAL(12, 3) not null,
       ReservationIndex INTEGER not null,
       primary key (ReservationId, ReservationIndex)
    )
");

            // Foreign keys are added only after both tables exist, because ReservationPayment's
            // key points at Reservation. The user table name is passed with its quotes.
            db.AddForeignKey("FK_Reservation_CreationUserId_User".ToFirebirdForeignKey(), 
                "Reservation", "CreationUserId", @"""User""");
            db.AddForeignKey("FK_Reservation_CreationPosId_Pos".ToFirebirdForeignKey(), 
                "Reservation", "CreationPosId", "Pos");

            db.AddForeignKey("FK_Reservation_CompletionUserId_User".ToFirebirdForeignKey(),
                "Reservation", "CompletionUserId", @"""User""");
            db.AddForeignKey("FK_Reservation_CompletionPosId_Pos".ToFirebirdForeignKey(),
                "Reservation", "CompletionPosId", "Pos");

            db.AddForeignKey("FK_Reservation_TicketId_Ticket".ToFirebirdForeignKey(),
                "Reservation", "TicketId", "Ticket");

            db.AddForeignKey("FK_ReservationPayment_MethodId_PaymentMethod".ToFirebirdForeignKey(),
                "ReservationPayment", "MethodId", "PaymentMethod");

            db.AddForeignKey("FK_ReservationPayment_ReservationId_Reservation".ToFirebirdForeignKey(),
                "ReservationPayment", "ReservationId", "Reservation");

            db.ExecuteNonQuery("create generator sqReservation");

            // Existing tickets start with a prepaid amount of 0.
            db.AddNotNullColumn("Ticket", "PrepaidAmount", "DECIMAL(12,3)", 0);
        }

        private void AddRefundVoucher(IDBContext db)
        {
            // Existing payment methods become non-voucher methods that remain valid for refunds.
            db.AddNotNullColumn("PaymentMethod", "IsRefundVoucher", "SMALLINT", false);
            db.AddNotNullColumn("PaymentMethod", "IsValidForRefund", "SMALLINT", true);
        }

        /// <summary>
        /// The change amount moves from Ticket onto payments, but only payments with method 1
        /// receive it; all other payments keep 0.
        /// </summary>
        private void AddChangeToPayments(IDBContext db)
        {
            // The column is created as required with a default of 0, so payments not made with
            // method 1 already hold a value before the copy below.
            db.AddNotNullColumn("TicketPayment", "ChangeAmount", "DECIMAL(12, 3)", 0);
            // Each method-1 payment gets the whole change of its ticket. For example, a ticket
            // with change 5 that was paid in two method-1 payments gets 5 on both rows.
            db.ExecuteNonQuery(@"
update TicketPayment tp 
set ChangeAmount = (select t.ChangeAmount from Ticket t where t.Id = tp.TicketId) 
where tp.MethodId = 1");

            // Ticket.ChangeAmount is read by the update above, so it can only be dropped after it.
            db.RemoveColumn("Ticket", "ChangeAmount");

            // After the rename, TicketPayment has the same PaidAmount and ChangeAmount pair that
            // ReservationPayment uses.
            db.RenameColumn("TicketPayment", "Amount", "PaidAmount");
        }

        /// <summary>
        /// The column is left nullable and seeded from IncludeProductSales, so the report keeps its
        /// earlier behaviour.
        /// </summary>
        private void AddIncludeFamilySalesInBalanceReportOption(IDBContext db)
        {
            db.AddNullColumn("Pos", "IncludeFamilySales", "SMALLINT");
            // Each POS copies its own IncludeProductSales value, so a 1 there gives 1 here and a
            // null stays null.
            db.ExecuteNonQuery("update Pos set IncludeFamilySales = IncludeProductSales");
        }

        private void AddSystemSettings(IDBContext db)
        {
            // No generator is created for Settings, and Name may be null.
            db.ExecuteNonQuery(@"
  create table Settings (
        Id INTEGER not null,
       Name VARCHAR(100),
       primary key (Id)
    )");
            // Each setting holds one value per key. The quoted Value and Key identifiers are
            // case-sensitive in Firebird, so queries must quote them the same way.
            db.ExecuteNonQuery(@"
 create table SettingsValue (
        SettingsId INTEGER not null,
       ""Value"" VARCHAR(255),
       ""Key"" VARCHAR(255) not null,
       primary key (SettingsId, ""Key"")
    )
");
            db.AddForeignKey("FK_SettingsValue_SettingsId_Settings".ToFirebirdForeignKey(),
                "SettingsValue", "SettingsId", "Settings");
        }

    }
}
