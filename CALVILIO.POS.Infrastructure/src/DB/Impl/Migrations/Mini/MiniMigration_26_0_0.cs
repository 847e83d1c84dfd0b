/*
 * Upgrades the POS's Firebird schema. It adds fixed-price strategies, custom permissions and named
 * discounts, and replaces reservations with numbered sales orders and drafts. It also adds
 * training series, trainee users and training session tables, and moves document payments onto
 * tickets and POS terminals. Up runs the steps in a fixed order because later steps depend on
 * earlier ones through foreign keys, copied data or columns they add. HasBeenApplied takes the
 * NamedDiscount table, which Up creates, as the sign that this migration has run.
 */
using CALVILIO.POS.Infrastructure.NHUtils;
using System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
	public class MiniMigration_26_0_0 : MiniMigration
	{
		/// <summary>
		/// Only NamedDiscount's existence is checked; none of the other tables or columns this
		/// migration adds are inspected.
		/// </summary>
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("NamedDiscount");
		}

		protected override void Up(IDBContext db)
		{
			AddFixedPriceStrategy(db);
			// CustomPermission must exist before the next two steps, because NamedDiscount and
			// ProfileCustomPermission both get foreign keys to it.
			AddCustomPermission(db);
			AddNamedDiscounts(db);
			AddCustomPermissionToUserProfile(db);
			AddAppliedDiscountToTicket(db);	
			RenameUseCashkeeperInPosTable(db);
			// Must run before RenameReservationToSalesOrder: it reads TicketId and PosId from
			// Reservation and drops DocumentPayment's foreign key and column pointing to
			// Reservation, which lets that table be dropped afterwards.
			AddPaymentsToTicket(db);
			RenameReservationToSalesOrder(db);
			// Runs after the SalesOrder table is created in the previous step, since it adds Serie
			// and Number columns to it.
			AddSalesOrderSerie(db);
			AddSalesOrderDraft(db);
			AddIndexToTicketLineProductSizeAndColor(db);
			// Adds the Serie.IsForTraining column, so the 'P' series inserted two steps earlier
			// receives the default 0 for that column here.
			AddLearningSeries(db);
			AddTraineeUsers(db);
			MakeShowUserInPosNotNull(db);

			// Comes last; its tables reference Pos, and TrainingDocument and TrainingPayment
			// reference TrainingSession.
			AddTrainingSessions(db);
		}

		private void AddTrainingSessions(IDBContext db)
		{
			db.ExecuteNonQuery(@"
create table TrainingSession (
        Id INTEGER not null,
       PosId INTEGER not null,
       BusinessDay TIMESTAMP not null,
       OpenDate TIMESTAMP not null,
       CloseDate TIMESTAMP not null,
       Preview BLOB SUB_TYPE 1,
       primary key (Id)
    )
");

			// No primary key: documents are tied to a session only through TrainingSessionId, so
			// several rows may share one session.
			db.ExecuteNonQuery(@"
 create table TrainingDocument (
       TrainingSessionId INTEGER not null,
       documentType INTEGER not null,
       BaseAmount DECIMAL(18,5) not null,
       TaxAmount DECIMAL(18,5) not null,
       SurchargeAmount DECIMAL(18,5) not null,
       TotalAmount DECIMAL(18,5) not null,
       Quantity INTEGER not null
    )
");

			db.ExecuteNonQuery(@"
create table TrainingPayment (
       TrainingSessionId INTEGER not null,
       Description VARCHAR(255) not null,
       Amount DECIMAL(18,5) not null,
	   IsIncludedInBalance SMALLINT not null
    )
");


			// Only TrainingSession gets a generator, matching the fact that the two child tables
			// have no Id column.
			db.ExecuteNonQuery(@"create generator sqTrainingSession");

			// Foreign keys are added once all three tables exist, because each one references a
			// table created above or the existing Pos table.
			db.AddForeignKey(("FK_TrainingSession_PosId_Pos").ToFirebirdForeignKey(), "TrainingSession", "PosId", "Pos");
			db.AddForeignKey(("FK_TrainingDocument_TrainingSessionId_TrainingSession").ToFirebirdForeignKey(), "TrainingDocument", "TrainingSessionId", "TrainingSession");
			db.AddForeignKey(("FK_TrainingPayment_TrainingSessionId_TrainingSession").ToFirebirdForeignKey(), "TrainingPayment", "TrainingSessionId", "TrainingSession");
		}

		/// <summary>
		/// Repeats one pattern for six training series with document types 0 to 5. It inserts a
		/// Serie row with IsForTraining = 1 and LastNumber 0, adds a nullable Settings column,
		/// fills it by looking the series up by name, adds the foreign key, and then marks the
		/// column NOT NULL. For example, 'LT' with type 0 ends up in TrainingBasicInvoiceSerieId.
		/// </summary>
		private void AddLearningSeries(IDBContext db)
		{
			// Every series that already exists gets 0 here, so only the rows inserted below are
			// training series.
			db.AddNotNullColumn("Serie", "IsForTraining", "SMALLINT", 0);
			// The Id comes from the sqSerie sequence, read through rdb$database because that
			// system table always has exactly one row.
			db.ExecuteNonQuery("insert into Serie(Id, Name, DocumentType, LastNumber, IsForTraining) values ((select next value for sqSerie from rdb$database), 'LT', 0, 0, 1)");
			// Added as nullable first, because existing Settings rows have no value until the
			// update on the next line fills them.
			db.AddNullColumn("Settings", "TrainingBasicInvoiceSerieId", "INTEGER");
			// The scalar subquery expects a single Serie named 'LT', which the insert above
			// supplies.
			db.ExecuteNonQuery("update Settings set TrainingBasicInvoiceSerieId = (select Id from Serie where Name = 'LT')");
			db.AddForeignKey("FK_SystemSettings_TrainingBasicInvoiceSerieId_Serie".ToFirebirdForeignKey(), "Settings", "TrainingBasicInvoiceSerieId", "Serie");
			// Setting RDB$NULL_FLAG in Firebird's system table turns the column NOT NULL. This is
			// done only after every Settings row has been filled. Comparing with lower() on both
			// sides lets the lookup match the upper-case names Firebird stores for unquoted
			// identifiers.
			db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('TrainingBasicInvoiceSerieId') AND lower(RDB$RELATION_NAME) = lower('Settings')");

			// Same pattern as above: 'LF', document type 1, goes into
			// TrainingStandardInvoiceSerieId.
			db.ExecuteNonQuery("insert into Serie(Id, Name, DocumentType, LastNumber, IsForTraining) values ((select next value for sqSerie from rdb$database), 'LF', 1, 0, 1)");
			db.AddNullColumn("Settings", "TrainingStandardInvoiceSerieId", "INTEGER");
			db.ExecuteNonQuery("update Settings set TrainingStandardInvoiceSerieId = (select Id from Serie where Name = 'LF')");
			db.AddForeignKey("FK_SystemSettings_TrainingStandardInvoiceSerieId_Serie".ToFirebirdForeignKey(), "Settings", "TrainingStandardInvoiceSerieId", "Serie");
			db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('TrainingStandardInvoiceSerieId') AND lower(RDB$RELATION_NAME) = lower('Settings')");

			db.ExecuteNonQuery("insert into Serie(Id, Name, DocumentType, LastNumber, IsForTraining) values ((select next value for sqSerie from rdb$database), 'LA', 2, 0, 1)");
			db.AddNullColumn("Settings", "TrainingDeliveryNoteSerieId", "INTEGER");
			db.ExecuteNonQuery("update Settings set TrainingDeliveryNoteSerieId = (select Id from Serie where Name = 'LA')");
			db.AddForeignKey("FK_SystemSettings_TrainingDeliveryNoteSerieId_Serie".ToFirebirdForeignKey(), "Settings", "TrainingDeliveryNoteSerieId", "Serie");
			db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('TrainingDeliveryNoteSerieId') AND lower(RDB$RELATION_NAME) = lower('Settings')");

			db.ExecuteNonQuery("insert into Serie(Id, Name, DocumentType, LastNumber, IsForTraining) values ((select next value for sqSerie from rdb$database), 'LTD', 3, 0, 1)");
			db.AddNullColumn("Settings", "TrainingBasicRefundSerieId", "INTEGER");
			db.ExecuteNonQuery("update Settings set TrainingBasicRefundSerieId = (select Id from Serie where Name = 'LTD')");
			db.AddForeignKey("FK_SystemSettings_TrainingBasicRefundSerieId_Serie".ToFirebirdForeignKey(), "Settings", "TrainingBasicRefundSerieId", "Serie");
			db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('TrainingBasicRefundSerieId') AND lower(RDB$RELATION_NAME) = lower('Settings')");

			// 'LFD', document type 4, feeds TrainingStandardRefundSerieId. The last block, 'LP'
			// with type 5, mirrors the ordinary sales-order series 'P'.
			db.ExecuteNonQuery("insert into Serie(Id, Name, DocumentType, LastNumber, IsForTraining) values ((select next value for sqSerie from rdb$database), 'LFD', 4, 0, 1)");
			db.AddNullColumn("Settings", "TrainingStandardRefundSerieId", "INTEGER");
			db.ExecuteNonQuery("update Settings set TrainingStandardRefundSerieId = (select Id from Serie where Name = 'LFD')");
			db.AddForeignKey("FK_SystemSettings_TrainingStandardRefundSerieId_Serie".ToFirebirdForeignKey(), "Settings", "TrainingStandardRefundSerieId", "Serie");
			db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('TrainingStandardRefundSerieId') AND lower(RDB$RELATION_NAME) = lower('Settings')");

			db.ExecuteNonQuery("insert into Serie(Id, Name, DocumentType, LastNumber, IsForTraining) values ((select next value for sqSerie from rdb$database), 'LP', 5, 0, 1)");
			db.AddNullColumn("Settings", "TrainingSalesOrderSerieId", "INTEGER");
			db.ExecuteNonQuery("update Settings set TrainingSalesOrderSerieId = (select Id from Serie where Name = 'LP')");
			db.AddForeignKey("FK_SystemSettings_TrainingSalesOrderSerieId_Serie".ToFirebirdForeignKey(), "Settings", "TrainingSalesOrderSerieId", "Serie");
			db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('TrainingSalesOrderSerieId') AND lower(RDB$RELATION_NAME) = lower('Settings')");
		}

		private void AddTraineeUsers(IDBContext db)
		{
			// User is quoted because it is a reserved word in Firebird. Existing users receive
			// false, so none of them becomes a trainee.
			db.AddNotNullColumn("\"User\"", "IsTrainee", "smallint", false);
		}

		private void MakeShowUserInPosNotNull(IDBContext db)
		{
			db.AlterColumnType("\"User\"", "ShowInPos", "smallint not null");
		}

		private void AddIndexToTicketLineProductSizeAndColor(IDBContext db)
		{
			// A composite index on (ProductId, SizeId, ColorId) also serves lookups that filter on
			// ProductId alone or on ProductId and SizeId.
			db.ExecuteNonQuery("create index idx_ticketline_productsizecolor on TicketLine(ProductId, SizeId, ColorId)");
		}

		private void AddSalesOrderDraft(IDBContext db)
		{
			// Drafts carry their own Serie text and Number. The unique constraint added below
			// stops two drafts from sharing the same pair.
			db.ExecuteNonQuery(@"
create table SalesOrderDraft (
       Id INTEGER NOT NULL,
	   Serie VARCHAR(10) NOT NULL,
	   Number INTEGER NOT NULL,
       DeliveryDate TIMESTAMP,
       TicketId INT not null,
	   Notes VARCHAR(512) not null,
       primary key (Id)
    )
");
			db.ExecuteNonQuery(@"create generator sqSalesOrderDraft");
			db.AddForeignKey(("FK_SalesOrderDraft_TicketId_Ticket").ToFirebirdForeignKey(), "SalesOrderDraft", "TicketId", "Ticket");
			db.ExecuteNonQuery("ALTER TABLE SalesOrderDraft ADD CONSTRAINT UQ_DRAFT_SERIAL_NUMBER UNIQUE (Serie, Number)");
		}

		private void AddSalesOrderSerie(IDBContext db)
		{
			// Creates the ordinary sales-order series 'P' with document type 5 and LastNumber 0.
			// MiniMigration_27_0_0 later raises LastNumber to the highest SalesOrder Number.
			db.ExecuteNonQuery("insert into Serie(Id,  Name, LastNumber, DocumentType) values ((select next value for sqSerie from rdb$database),'P', 0, 5)");
			// Same nullable-fill-then-NOT-NULL sequence as the training series: add the column,
			// fill it from the 'P' row, add the key, then set RDB$NULL_FLAG.
			db.AddNullColumn("Settings", "SalesOrderSerieId", "INTEGER");
			db.ExecuteNonQuery("update Settings set SalesOrderSerieId = (select Id from Serie where Name = 'P')");
			db.AddForeignKey("FK_SystemSettings_SalesOrderSerieId_Serie".ToFirebirdForeignKey(), "Settings", "SalesOrderSerieId", "Serie");
			db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('SalesOrderSerieId') AND lower(RDB$RELATION_NAME) = lower('Settings')");

			// Any existing rows get Serie 'P' as their default value.
			db.AddNotNullColumn("SalesOrder", "Serie", "VARCHAR(10)", "P");
			// Number starts at 0 and is then copied from Id, so each existing row gets a distinct
			// Number before the unique (Serie, Number) constraint is added. For example, orders
			// with Id 4 and 9 become P/4 and P/9.
			db.AddNotNullColumn("SalesOrder", "Number", "int", 0);
			db.ExecuteNonQuery("update SalesOrder set Number = Id");
			db.ExecuteNonQuery("ALTER TABLE SalesOrder ADD CONSTRAINT UQ_SALES_ORDER_SERIAL_NUMBER UNIQUE (Serie, Number)");
		}

		private void RenameReservationToSalesOrder(IDBContext db)
		{
			// A new table rather than a rename of Reservation. Besides the order header and a
			// snapshot of customer fields, it holds ten tax brackets, each with net, gross, tax,
			// rate, surcharge and surcharge rate.
			db.ExecuteNonQuery(@"
create table SalesOrder (
       Id INTEGER not null,
       BusinessDay TIMESTAMP not null,
       FrozenDate TIMESTAMP,
	   ""Date"" TIMESTAMP not null,
	   PrintCount INTEGER not null,
       UserId INTEGER not null,
       PosId INTEGER not null,
       DeliveryDate TIMESTAMP,
       TicketId INTEGER not null,
	   Notes VARCHAR(512) not null,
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
       Net DECIMAL(12, 3) not null,
       Gross DECIMAL(12, 3) not null,
       Tax DECIMAL(12, 3) not null,
       Surcharge DECIMAL(12, 3) not null,
       Tax1Net DECIMAL(12, 3) not null,
       Tax1Gross DECIMAL(12, 3) not null,
       Tax1Tax DECIMAL(12, 3) not null,
       Tax1Rate DECIMAL(12, 4) not null,
       Tax1Surcharge DECIMAL(12, 3) not null,
       Tax1SurchargeRate DECIMAL(12, 4) not null,
       Tax2Net DECIMAL(12, 3) not null,
       Tax2Gross DECIMAL(12, 3) not null,
       Tax2Tax DECIMAL(12, 3) not null,
       Tax2Rate DECIMAL(12, 4) not null,
       Tax2Surcharge DECIMAL(12, 3) not null,
       Tax2SurchargeRate DECIMAL(12, 4) not null,
       Tax3Net DECIMAL(12, 3) not null,
       Tax3Gross DECIMAL(12, 3) not null,
       Tax3Tax DECIMAL(12, 3) not null,
       Tax3Rate DECIMAL(12, 4) not null,
       Tax3Surcharge DECIMAL(12, 3) not null,
       Tax3SurchargeRate DECIMAL(12, 4) not null,
       Tax4Net DECIMAL(12, 3) not null,
       Tax4Gross DECIMAL(12, 3) not null,
       Tax4Tax DECIMAL(12, 3) not null,
       Tax4Rate DECIMAL(12, 4) not null,
       Tax4Surcharge DECIMAL(12, 3) not null,
       Tax4SurchargeRate DECIMAL(12, 4) not null,
       Tax5Net DECIMAL(12, 3) not null,
       Tax5Gross DECIMAL(12, 3) not null,
       Tax5Tax DECIMAL(12, 3) not null,
       Tax5Rate DECIMAL(12, 4) not null,
       Tax5Surcharge DECIMAL(12, 3) not null,
       Tax5SurchargeRate DECIMAL(12, 4) not null,
       Tax6Net DECIMAL(12, 3) not null,
       Tax6Gross DECIMAL(12, 3) not null,
       Tax6Tax DECIMAL(12, 3) not null,
       Tax6Rate DECIMAL(12, 4) not null,
       Tax6Surcharge DECIMAL(12, 3) not null,
       Tax6SurchargeRate DECIMAL(12, 4) not null,
       Tax7Net DECIMAL(12, 3) not null,
       Tax7Gross DECIMAL(12, 3) not null,
       Tax7Tax DECIMAL(12, 3) not null,
       Tax7Rate DECIMAL(12, 4) not null,
       Tax7Surcharge DECIMAL(12, 3) not null,
       Tax7SurchargeRate DECIMAL(12, 4) not null,
       Tax8Net DECIMAL(12, 3) not null,
       Tax8Gross DECIMAL(12, 3) not null,
       Tax8Tax DECIMAL(12, 3) not null,
       Tax8Rate DECIMAL(12, 4) not null,
       Tax8Surcharge DECIMAL(12, 3) not null,
       Tax8SurchargeRate DECIMAL(12, 4) not null,
       Tax9Net DECIMAL(12, 3) not null,
       Tax9Gross DECIMAL(12, 3) not null,
       Tax9Tax DECIMAL(12, 3) not null,
       Tax9Rate DECIMAL(12, 4) not null,
       Tax9Surcharge DECIMAL(12, 3) not null,
       Tax9SurchargeRate DECIMAL(12, 4) not null,
       Tax10Net DECIMAL(12, 3) not null,
       Tax10Gross DECIMAL(12, 3) not null,
       Tax10Tax DECIMAL(12, 3) not null,
       Tax10Rate DECIMAL(12, 4) not null,
       Tax10Surcharge DECIMAL(12, 3) not null,
       Tax10SurchargeRate DECIMAL(12, 4) not null,
       primary key (Id))");

			db.ExecuteNonQuery("create generator sqSalesOrder");
			db.AddForeignKey(("FK_SalesOrder_PosId_Pos").ToFirebirdForeignKey(), "SalesOrder", "PosId", "Pos");
			db.AddForeignKey(("FK_SalesOrder_TicketId_Ticket").ToFirebirdForeignKey(), "SalesOrder", "TicketId", "Ticket");
			db.AddForeignKey(("FK_SalesOrder_UserId_User").ToFirebirdForeignKey(), "SalesOrder", "UserId", "\"User\"");

			// Reservation rows are deleted, not copied into SalesOrder, and then the table is
			// dropped. This works because AddPaymentsToTicket has already removed
			// DocumentPayment's reference to it.
			db.ExecuteNonQuery("delete from Reservation");
			db.ExecuteNonQuery("drop table Reservation");

			// Cancellations tagged 'R' are re-tagged 'S' so they match the new SalesOrder item
			// type.
			db.ExecuteNonQuery("update Cancellation set ItemType = 'S' where ItemType = 'R'");
		}

		private void AddPaymentsToTicket(IDBContext db)
		{
			// A payment linked to both a reservation and an invoice is split in two. The copy
			// inserted here keeps only the invoice, and the update below clears the invoice from
			// the original. For example, a row with ReservationId 7 and InvoiceId 3 becomes
			// (ReservationId null, InvoiceId 3) and (7, null).
			db.ExecuteNonQuery(@"
insert into DocumentPayment(MethodId, ""Date"", Amount, ChangeAmount, ExtraInformation, ReservationId, InvoiceId)
select MethodId, ""Date"", Amount, ChangeAmount, ExtraInformation, null, InvoiceId
from DocumentPayment
where ReservationId is not null and InvoiceId is not null
");

			db.ExecuteNonQuery(@"
update DocumentPayment set InvoiceId = null 
where ReservationId is not null and InvoiceId is not null
");

			db.RenameColumn("DocumentPayment", "Amount", "PaidAmount");
			// MethodId becomes NOT NULL; the type text passed here includes the constraint.
			db.AlterColumnType("DocumentPayment", "MethodId", "INTEGER not null");
			db.AddNullColumn("DocumentPayment", "TicketId", "INTEGER");
			db.AddNotNullColumn("DocumentPayment", "IsPrepayment", "SMALLINT", 0);
			
			// Reservation payments move to the reservation's ticket. This must happen while
			// ReservationId and the Reservation table still exist.
			db.ExecuteNonQuery(@"
update DocumentPayment set TicketId = (select TicketId from Reservation where Id = DocumentPayment.ReservationId)
where ReservationId is not null");

			db.AddForeignKey(("FK_DocumentPayment_TicketId_Ticket").ToFirebirdForeignKey(), "DocumentPayment", "TicketId", "Ticket");

			// Only the former reservation payments have a TicketId at this point, so exactly those
			// rows are marked as prepayments.
			db.ExecuteNonQuery(@"
update DocumentPayment set IsPrepayment = 1
where TicketId is not null");

			db.AddNullColumn("DocumentPayment", "PosId", "int");

			// Because of the split above, each row carries at most one of ReservationId or
			// InvoiceId. The two updates therefore fill PosId from whichever document the row
			// belongs to.
			db.ExecuteNonQuery(@"
update DocumentPayment set PosId = (select PosId from Reservation where Id = DocumentPayment.ReservationId)
where ReservationId is not null");

			db.ExecuteNonQuery(@"
update DocumentPayment set PosId = (select PosId from Invoice where Id = DocumentPayment.InvoiceId)
where InvoiceId is not null");

			db.AddForeignKey(("FK_DocumentPayment_PosId_Pos").ToFirebirdForeignKey(), "DocumentPayment", "PosId", "Pos");
			
			// PosId is made NOT NULL only after both updates have filled it.
			db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('PosId') AND lower(RDB$RELATION_NAME) = lower('DocumentPayment')");

			// The foreign key constraint is dropped before the column it uses is removed.
			db.DropConstraint("DocumentPayment", "FK_DocumentPayment_ReservationId_Reservation".ToFirebirdForeignKey());
			db.RemoveColumn("DocumentPayment", "ReservationId");
			
			db.AddNullColumn("Ticket", "PaymentsFrozenDate", "TIMESTAMP");
			// Tickets referenced by a cancellation or an invoice item copy FrozenDate into
			// PaymentsFrozenDate; all other tickets keep null.
			db.ExecuteNonQuery(@"
update Ticket set PaymentsFrozenDate = FrozenDate
where
	exists (select TicketId from Cancellation c where c.TicketId = Ticket.Id)
	or exists (select TicketId from InvoiceItem ii where ii.TicketId = Ticket.Id)");
		}

		private void RenameUseCashkeeperInPosTable(IDBContext db)
		{
			db.RenameColumn("Pos", "UseCashKeeper", "UseCashControl");
		}

		private void AddAppliedDiscountToTicket(IDBContext db)
		{
			db.AddNullColumn("Ticket", "DiscountId", "INTEGER");
			// DiscountCode uses VARCHAR(4), the same length as NamedDiscount.Code, and it is added
			// on both tickets and ticket lines.
			db.AddNullColumn("Ticket", "DiscountCode", "VARCHAR(4)");
			
			db.AddNullColumn("TicketLine", "DiscountId", "INTEGER");
			db.AddNullColumn("TicketLine", "DiscountCode", "VARCHAR(4)");
		}

		private void AddCustomPermissionToUserProfile(IDBContext db)
		{
			// The composite primary key stops the same permission from being granted twice to one
			// profile.
			db.ExecuteNonQuery(@"
create table ProfileCustomPermission (
       ProfileId INTEGER not null,
       PermissionId INTEGER not null,
       primary key (ProfileId, PermissionId)
    )");

			db.AddForeignKey(("FK_ProfileCustomPermission_PermissionId_CustomPermission").ToFirebirdForeignKey(), "ProfileCustomPermission", "PermissionId", "CustomPermission");
			db.AddForeignKey(("FK_ProfileCustomPermission_ProfileId_UserProfile").ToFirebirdForeignKey(), "ProfileCustomPermission", "ProfileId", "UserProfile");
		}

		private void AddCustomPermission(IDBContext db)
		{
			db.ExecuteNonQuery(@"
 create table CustomPermission (
       Id INTEGER not null,
       Name VARCHAR(120) not null,
       ApplicationType INTEGER not null,
       primary key (Id),
       unique (Name)
    )");
            
            db.ExecuteNonQuery("create generator sqCustomPermission");
            // The generator is set to 1000000, so the first value drawn from it is 1000001.
            db.ExecuteNonQuery("SET GENERATOR sqCustomPermission TO 1000000");
		}

		private void AddNamedDiscounts(IDBContext db)
		{
			// Name is unique. StyleImageId holds 16 raw bytes stored with the OCTETS character
			// set, so no text conversion is applied to them.
			db.ExecuteNonQuery(@"
create table NamedDiscount (
       Id INTEGER not null,
       Type SMALLINT not null,
       Name VARCHAR(120) not null,
	   Code VARCHAR(4) not null,
       Rate DECIMAL(12, 4) not null,
       PermissionId INTEGER not null,
	   StyleText VARCHAR(100) not null,
       StyleBackColor VARCHAR(10) not null,
       StyleImageId CHAR(16) CHARACTER SET OCTETS not null,
       primary key (Id),
       unique (Name)
    )");


            db.ExecuteNonQuery("create generator sqNamedDiscount");
			db.AddForeignKey(("FK_NamedDiscount_PermissionId_CustomPermission").ToFirebirdForeignKey(), "NamedDiscount", "PermissionId", "CustomPermission");
		}

		private void AddFixedPriceStrategy(IDBContext db)
		{
			db.ExecuteNonQuery(@"
 create table FixedPriceStrategy (
       Id INTEGER not null,
       RequiredQuantity DECIMAL(12, 3) not null,
       primary key (Id)
    )");


			db.ExecuteNonQuery("create generator sqFixedPriceStrategy");


			db.ExecuteNonQuery(@"
create table FixedPriceStrategyProduct (
       FixedPriceStrategyId INTEGER not null,
       ProductId INTEGER not null,
       primary key (FixedPriceStrategyId, ProductId)
    )");


			// Price may be null, while each strategy has at most one row per price list because of
			// the composite primary key.
			db.ExecuteNonQuery(@"
 create table FixedPricesByPriceList (
       FixedPriceStrategyId INTEGER not null,
       Price DECIMAL(12, 3),
       PriceListId INTEGER not null,
       primary key (FixedPriceStrategyId, PriceListId)
    )");
			
			// The foreign keys are added after all three tables exist, because both reference
			// FixedPriceStrategy.
			db.AddForeignKey(("FK_FixedPriceStrategyProduct_FixedPriceStrategyId_FixedPriceStrategy").ToFirebirdForeignKey(), "FixedPriceStrategyProduct", "FixedPriceStrategyId", "FixedPriceStrategy");
			db.AddForeignKey(("FK_FixedPricesByPriceList_FixedPriceStrategyId_FixedPriceStrategy").ToFirebirdForeignKey(), "FixedPricesByPriceList", "FixedPriceStrategyId", "FixedPriceStrategy");
		}
	}

}
